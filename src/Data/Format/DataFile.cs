using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using CyvaRex.Data.Sensors;

namespace CyvaRex.Data.Format
{
    /// <summary>
    /// One mark: its parameters and samples. The readers of the data-file formats derive from it;
    /// all of them share the parser and the rules below.
    /// </summary>
    [Serializable]
    public class DataFile
    {
        private readonly string Format;
        private readonly char Separator;

        public Parameters Parameters { get; } = new Parameters();
        public List<SensorSet> Data { get; private set; } = new List<SensorSet>();
        /// <summary>Whether any sample has a normal load above 0.</summary>
        public bool ScratchFound { get; private set; }
        public bool DataLoaded { get; set; }
        public string DiskPath { get; set; }

        public DataFile()
        {
        }

        /// <summary>
        /// format is the first line of the reader's files; separator splits the other lines.
        /// </summary>
        protected DataFile(string format, char separator)
        {
            Format = format;
            Separator = separator;
        }

        public virtual bool CheckFormat(string FileName)
        {
            return Format != null && File.ReadLines(FileName).FirstOrDefault()?.Trim() == Format;
        }

        /// <summary>
        /// After the format line come "name, value" header lines; the line beginning "Record"
        /// titles the columns Record, NormalLoad, TangentialLoad, LateralPosition, Depth, Contrast,
        /// and a line a sample follows.
        /// </summary>
        public virtual void ReadFile(string FileName)
        {
            List<double[]> rows = new List<double[]>();
            bool inData = false;
            foreach (string line in File.ReadLines(FileName).Skip(1).Where(l => l.Trim().Length > 0))
            {
                string[] fields = line.Split(Separator).Select(f => f.Trim()).ToArray();
                if (inData)
                {
                    rows.Add(fields.Take(6).Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToArray());
                }
                else if (fields[0] == "Record")
                {
                    inData = true;
                }
                else if (fields[0] == "Type")
                {
                    Parameters.Type = (TestType)Enum.Parse(typeof(TestType), fields[1]);
                }
                else if (fields[0] == "VelocityMmPerS")
                {
                    Parameters.VelocityMmPerS = double.Parse(fields[1], CultureInfo.InvariantCulture);
                }
                else if (fields[0] == "PointsPerMm")
                {
                    Parameters.PointsPerMm = double.Parse(fields[1], CultureInfo.InvariantCulture);
                }
                else if (fields[0] == "LengthMm")
                {
                    Parameters.Mark.LengthMm = double.Parse(fields[1], CultureInfo.InvariantCulture);
                }
            }
            SetData(rows);
            DiskPath = FileName;
        }

        /// <summary>
        /// Takes rows of Record, NormalLoad, TangentialLoad, LateralPosition, Depth, Contrast. The
        /// scratch starts at the first sample with a normal load above 0, and LateralPositionMm is
        /// measured from it (from the first sample when there is none).
        /// </summary>
        internal void SetData(IEnumerable<double[]> rows)
        {
            Data = rows.Select(r => new SensorSet
            {
                Scaled = { NormalLoad = r[1], TangentionalLoad = r[2], LateralPosition = r[3], Depth = r[4] },
                Raw = { Virtual = { Record = (int)r[0], Contrast = r[5] } }
            }).ToList();

            int start = Data.FindIndex(s => s.Scaled.NormalLoad > 0);
            ScratchFound = start >= 0;
            foreach (SensorSet s in Data)
                s.Raw.Virtual.LateralPositionMm = s.Scaled.LateralPosition - Data[Math.Max(start, 0)].Scaled.LateralPosition;
            CalculateScof();
            DataLoaded = true;
        }

        private void CalculateScof()
        {
            foreach (SensorSet s in Data)
                s.Raw.Virtual.SCoF = s.Scaled.NormalLoad == 0 ? 0 : s.Scaled.TangentionalLoad / s.Scaled.NormalLoad;
        }

        /// <summary>
        /// Centred moving average of (int)parameters[0] samples over the normal and tangential
        /// loads, depth and contrast; fewer samples are averaged at the ends.
        /// </summary>
        public void Smooth(DataSmoothing SmoothingOperation, double[] parameters)
        {
            int width = (int)parameters[0];
            double[][] source = Data.Select(s => new[] { s.Scaled.NormalLoad, s.Scaled.TangentionalLoad, s.Scaled.Depth, s.Raw.Virtual.Contrast }).ToArray();
            for (int i = 0; i < Data.Count; i++)
            {
                int from = Math.Max(0, i - (width - 1) / 2);
                ArraySegment<double[]> window = new ArraySegment<double[]>(source, from, Math.Min(Data.Count - 1, i + width / 2) - from + 1);
                Data[i].Scaled.NormalLoad = window.Average(v => v[0]);
                Data[i].Scaled.TangentionalLoad = window.Average(v => v[1]);
                Data[i].Scaled.Depth = window.Average(v => v[2]);
                Data[i].Raw.Virtual.Contrast = window.Average(v => v[3]);
            }
            CalculateScof();
        }

        public void DumpCsv(string FileName)
        {
            List<string> lines = new List<string>() { "Record,X (mm),Normal Load (N),Tangential Load (N),Lateral Position (mm),Depth (um),SCoF,Contrast" };
            foreach (SensorSet s in Data)
            {
                double[] values = { s.Raw.Virtual.Record, s.Raw.Virtual.LateralPositionMm, s.Scaled.NormalLoad, s.Scaled.TangentionalLoad,
                    s.Scaled.LateralPosition, s.Scaled.Depth, s.Raw.Virtual.SCoF, s.Raw.Virtual.Contrast };
                lines.Add(String.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture))));
            }
            File.WriteAllLines(FileName, lines);
        }

        /// <summary>
        /// Mean SCoF of the samples with a normal load above 0; 0 when there are none.
        /// </summary>
        public double CalculateScofMean()
        {
            List<double> scof = LoadedScof();
            return scof.Count > 0 ? scof.Average() : 0;
        }

        public double CalculateScofStdDev(double mean)
        {
            List<double> scof = LoadedScof();
            return scof.Count > 0 ? Math.Sqrt(scof.Average(v => (v - mean) * (v - mean))) : 0;
        }

        private List<double> LoadedScof()
        {
            return Data.Where(s => s.Scaled.NormalLoad > 0).Select(s => s.Raw.Virtual.SCoF).ToList();
        }

        /// <summary>
        /// The normal load of the first sample whose contrast reaches 1, where all incident light
        /// is reflected; null when none does.
        /// </summary>
        public double? NormalLoadAtVisibility
        {
            get { return Data.FirstOrDefault(s => s.Raw.Virtual.Contrast >= 1)?.Scaled.NormalLoad; }
        }

        public Image AnalyzedRegion
        {
            get { return Parameters.Mark.AnalysisRegion; }
        }
    }
}
