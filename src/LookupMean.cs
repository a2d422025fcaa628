/*
 * A small tool window that averages every series of one mark over a From–To range that the user
 * types. The axis unit is fixed when the window is built, and X maps each sample onto that unit.
 * The Mean button, also pressed by Enter, filters the mark's samples by X and writes the count and
 * the means into the read-only result box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CyvaRex.Data.Format;
using CyvaRex.Data.Sensors;

namespace CyvaRex.DataViewer
{
    /// <summary>
    /// The mean of each series over a range of the mark. The range is in mm when the mark is
    /// plotted against mm, otherwise in record numbers, as SetChartLineData chooses.
    /// </summary>
    public class LookupMean : Form
    {
        private DataFile Mark;
        /// <summary>
        /// Set once in the constructor, where it also chooses the unit label, so the label and the
        /// filter always agree.
        /// </summary>
        private bool XInMm;

        public LookupMean(DataFile df, string markName)
        {
            InitializeComponent();
            Mark = df;
            // A non-linear mark, or one where no sample has a normal load above 0, is measured by
            // record number.
            XInMm = df.ScratchFound && df.Parameters.Type == TestType.Linear;
            this.Text = "Lookup Data Point - " + markName;
            labelUnit.Text = XInMm ? "mm" : "record";
        }

        private double X(SensorSet samp)
        {
            return XInMm ? samp.Raw.Virtual.LateralPositionMm : samp.Raw.Virtual.Record;
        }

        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            double from, to;
            // Parsed with the current culture, unlike the invariant-culture parsing used for the
            // data files.
            if (!double.TryParse(textBoxFrom.Text, out from) || !double.TryParse(textBoxTo.Text, out to))
            {
                textBoxResult.Text = "Enter a number in From and in To.";
                return;
            }

            // Bounds are inclusive and are not reordered. From 1, To 2 keeps samples with 1 ≤ X ≤
            // 2, while From 2, To 1 keeps none and shows the message below.
            List<SensorSet> range = Mark.Data.Where(s => X(s) >= from && X(s) <= to).ToList();
            if (range.Count == 0)
            {
                textBoxResult.Text = "No data points lie between From and To.";
                return;
            }

            // SCoF is averaged over every sample in the range, so zero-load samples, whose SCoF is
            // 0, pull the mean down, unlike CalculateScofMean.
            textBoxResult.Text = String.Join(Environment.NewLine,
                String.Format("Data points: {0}", range.Count),
                String.Format("Normal Load: {0:0.00}", range.Average(s => s.Scaled.NormalLoad)),
                String.Format("Tangential Load: {0:0.00}", range.Average(s => s.Scaled.TangentionalLoad)),
                String.Format("Depth: {0:0}", range.Average(s => s.Scaled.Depth)),
                String.Format("Lateral Position: {0:0.00}", range.Average(s => s.Scaled.LateralPosition)),
                String.Format("SCoF: {0:0.000}", range.Average(s => s.Raw.Virtual.SCoF)),
                String.Format("Contrast: {0:0.00}", range.Average(s => s.Raw.Virtual.Contrast)));
        }

        #region Form layout

        private IContainer components = null;

        private System.Windows.Forms.Label labelFrom;
        private TextBox textBoxFrom;
        private System.Windows.Forms.Label labelTo;
        private TextBox textBoxTo;
        private System.Windows.Forms.Label labelUnit;
        private Button buttonCalculate;
        private TextBox textBoxResult;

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
            this.labelFrom = new System.Windows.Forms.Label();
            this.textBoxFrom = new TextBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.textBoxTo = new TextBox();
            this.labelUnit = new System.Windows.Forms.Label();
            this.buttonCalculate = new Button();
            this.textBoxResult = new TextBox();
            this.SuspendLayout();
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new Point(12, 15);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new Size(30, 13);
            this.labelFrom.TabIndex = 0;
            this.labelFrom.Text = "From";
            // 
            // textBoxFrom
            // 
            this.textBoxFrom.Location = new Point(50, 12);
            this.textBoxFrom.Name = "textBoxFrom";
            this.textBoxFrom.Size = new Size(60, 20);
            this.textBoxFrom.TabIndex = 1;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new Point(120, 15);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new Size(20, 13);
            this.labelTo.TabIndex = 2;
            this.labelTo.Text = "To";
            // 
            // textBoxTo
            // 
            this.textBoxTo.Location = new Point(146, 12);
            this.textBoxTo.Name = "textBoxTo";
            this.textBoxTo.Size = new Size(60, 20);
            this.textBoxTo.TabIndex = 3;
            // 
            // labelUnit
            // 
            this.labelUnit.AutoSize = true;
            this.labelUnit.Location = new Point(212, 15);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new Size(23, 13);
            this.labelUnit.TabIndex = 4;
            this.labelUnit.Text = "mm";
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Location = new Point(12, 40);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new Size(75, 23);
            this.buttonCalculate.TabIndex = 5;
            this.buttonCalculate.Text = "Mean";
            this.buttonCalculate.UseVisualStyleBackColor = true;
            this.buttonCalculate.Click += new EventHandler(this.buttonCalculate_Click);
            // 
            // textBoxResult
            // 
            this.textBoxResult.Location = new Point(12, 70);
            this.textBoxResult.Multiline = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.Size = new Size(250, 110);
            this.textBoxResult.TabIndex = 6;
            // 
            // LookupMean
            // 
            this.AcceptButton = this.buttonCalculate;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(274, 192);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.textBoxFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.textBoxTo);
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.buttonCalculate);
            this.Controls.Add(this.textBoxResult);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "LookupMean";
            this.Text = "Lookup Data Point";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
