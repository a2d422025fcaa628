/*
 * A fixed-size About dialog that shows the viewer's name and the running assembly's version. Its
 * one button closes it and is also the button the Enter key presses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CyvaRex.DataViewer
{
    public class AboutDataViewer : Form
    {
        public AboutDataViewer()
        {
            InitializeComponent();
            // Replaces the designer placeholder "Version" with the version of the executing
            // assembly, read each time the dialog is built.
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Form layout

        private IContainer components = null;

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelVersion;
        private Button buttonClose;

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
            this.labelName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.labelName.Location = new Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(100, 20);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Data Viewer";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new Point(14, 42);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(60, 13);
            this.labelVersion.TabIndex = 1;
            this.labelVersion.Text = "Version";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new Point(157, 70);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // AboutDataViewer
            // 
            this.AcceptButton = this.buttonClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(244, 105);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutDataViewer";
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
