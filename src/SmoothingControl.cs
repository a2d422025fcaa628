/*
 * A small tool window that asks for a moving-average width in samples and, when Apply is pressed,
 * raises Smoothing with that width as the only parameter; the form itself changes no data, so a
 * subscriber does the smoothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyvaRex.Data.Format;

namespace CyvaRex.DataViewer
{
    public class SmoothingControl : Form
    {
        public delegate void SmoothingHandler(DataSmoothing SmoothingOperation, double[] parameters);
        /// <summary>
        /// Starting with an empty handler lets Apply raise Smoothing with no null check, even when
        /// nobody has subscribed.
        /// </summary>
        public event SmoothingHandler Smoothing = (SmoothingOperation, parameters) => { };

        public SmoothingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The width box only allows 1 to 1000 and starts at 5, and its decimal value is converted
        /// to a double for the parameter array.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            // A moving average over the width in samples.
            Smoothing(DataSmoothing.MovingAverage, new double[] { (double)numericUpDownWidth.Value });
        }

        #region Form layout

        private IContainer components = null;

        private System.Windows.Forms.Label labelWidth;
        private NumericUpDown numericUpDownWidth;
        private Button buttonApply;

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
            this.labelWidth = new System.Windows.Forms.Label();
            this.numericUpDownWidth = new NumericUpDown();
            this.buttonApply = new Button();
            ((ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new Point(12, 15);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new Size(118, 13);
            this.labelWidth.TabIndex = 0;
            this.labelWidth.Text = "Moving average (samples)";
            // 
            // numericUpDownWidth
            // 
            this.numericUpDownWidth.Location = new Point(170, 13);
            this.numericUpDownWidth.Maximum = 1000;
            this.numericUpDownWidth.Minimum = 1;
            this.numericUpDownWidth.Name = "numericUpDownWidth";
            this.numericUpDownWidth.Size = new Size(60, 20);
            this.numericUpDownWidth.TabIndex = 1;
            this.numericUpDownWidth.Value = 5;
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new Point(155, 45);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new Size(75, 23);
            this.buttonApply.TabIndex = 2;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
            // 
            // SmoothingControl
            // 
            this.AcceptButton = this.buttonApply;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(244, 80);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.numericUpDownWidth);
            this.Controls.Add(this.buttonApply);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "SmoothingControl";
            this.Text = "Smoothing";
            ((ISupportInitialize)(this.numericUpDownWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
