using System;
using System.Drawing;

namespace CyvaRex.Data.Format
{
    /// <summary>
    /// A linear test is plotted against mm; the others against the record number.
    /// </summary>
    public enum TestType
    {
        Linear,
        NonLinear
    }

    public enum DataSmoothing
    {
        MovingAverage
    }

    [Serializable]
    public class Parameters
    {
        public string Name { get; set; }
        public TestType Type { get; set; }
        public double VelocityMmPerS { get; set; }
        public double PointsPerMm { get; set; }
        public MarkParameters Mark { get; } = new MarkParameters();
    }

    [Serializable]
    public class MarkParameters
    {
        public double LengthMm { get; set; }
        /// <summary>Dots per mm of the mark's source image.</summary>
        public double SourceImageDpmm { get; set; }
        /// <summary>The region of the source image that shows the mark.</summary>
        public Image AnalysisRegion { get; set; }
        public Point Start { get; set; }
        public Point End { get; set; }
    }
}
