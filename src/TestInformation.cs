/*
 * Shows a fixed, read-only tool window that lists the facts of one loaded data file under a mark
 * name: its path, test type, velocity, points per mm, mark length, number of data points and
 * whether a scratch was found.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyvaRex.Data.Format;

namespace CyvaRex.DataViewer
{
    public class TestInformation : Form
    {
        public TestInformation(DataFile df, string markName)
        {
            InitializeComponent();
            this.Text = "Test Information - " + markName;
            // Each fact goes on its own line, and every value is read once, while the window is
            // built, so later changes to the file do not show here.
            textBoxInformation.Text = String.Join(Environment.NewLine,
                "Mark: " + markName,
                "File: " + df.DiskPath,
                "Test type: " + df.Parameters.Type,
                "Velocity (mm/s): " + df.Parameters.VelocityMmPerS,
                "Points per mm: " + df.Parameters.PointsPerMm,
                "Mark length (mm): " + df.Parameters.Mark.LengthMm,
                "Data points: " + df.Data.Count,
                "Scratch found: " + (df.ScratchFound ? "Yes" : "No"));
        }

        #region Form layout

        private IContainer components = null;

        private TextBox textBoxInformation;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxInformation = new TextBox();
            this.SuspendLayout();
            // 
            // textBoxInformation
            // 
            this.textBoxInformation.Dock = DockStyle.Fill;
            this.textBoxInformation.Multiline = true;
            this.textBoxInformation.Name = "textBoxInformation";
            this.textBoxInformation.ReadOnly = true;
            this.textBoxInformation.TabIndex = 0;
            // 
            // TestInformation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(360, 130);
            this.Controls.Add(this.textBoxInformation);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "TestInformation";
            this.Text = "Test Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
