/*
 * Checks the data file readers against the sample files in the test data folder: that each reader
 * accepts only its own format, what a read fills in, and the SCoF statistics. Near counts doubles
 * within 1e-9 as equal, so computed sequences can be compared element by element.
 */
using System.Linq;
using CyvaRex.Data.Format;
using Xunit;

namespace CyvaRex.DataViewer.Tests
{
    public class DataFileTests
    {
        private static DataFile Read(DataFile reader, string file)
        {
            reader.ReadFile(Ui.Data(file));
            return reader;
        }

        [Fact]
        public void EachReaderAcceptsOnlyItsOwnFormatLine()
        {
            // Readers and files are paired by index. The plain DataFile at index 4 and the unknown
            // file match nothing, so only the first four entries on the diagonal expect true.
            DataFile[] readers = { new Kato(), new Scratch3(), new Scratch4(), new Scratch5(), new DataFile() };
            string[] files = { "kato.csv", "scratch3.txt", "scratch4.csv", "scratch5.sdf", "unknown.csv" };
            for (int r = 0; r < readers.Length; r++)
                for (int f = 0; f < files.Length; f++)
                    Assert.Equal(r == f && r < 4, readers[r].CheckFormat(Ui.Data(files[f])));
        }

        [Fact]
        public void ScratchStartsAtTheFirstLoadedSample()
        {
            DataFile kato = Read(new Kato(), "kato.csv");
            Assert.True(kato.DataLoaded);
            Assert.Equal(Ui.Data("kato.csv"), kato.DiskPath);
            Assert.Equal(TestType.Linear, kato.Parameters.Type);
            Assert.Equal(new[] { 1.0, 10, 1 }, new[] { kato.Parameters.VelocityMmPerS, kato.Parameters.PointsPerMm, kato.Parameters.Mark.LengthMm });
            Assert.True(kato.ScratchFound);
            Assert.Equal(new[] { -0.2, -0.1, 0, 0.1, 0.2, 0.3, 0.4 }, kato.Data.Select(s => s.Raw.Virtual.LateralPositionMm), new Near());
            // tangential load without normal load gives a SCoF of 0
            Assert.Equal(new[] { 0, 0, 0.5, 0.4, 0.5, 0.5, 0.4 }, kato.Data.Select(s => s.Raw.Virtual.SCoF), new Near());

            DataFile unloaded = Read(new Scratch3(), "scratch3.txt");
            Assert.False(unloaded.ScratchFound);
            Assert.Equal(new[] { 0, 0.1, 0.2 }, unloaded.Data.Select(s => s.Raw.Virtual.LateralPositionMm), new Near());
            Assert.Equal(TestType.NonLinear, Read(new Scratch5(), "scratch5.sdf").Parameters.Type);
        }

        [Fact]
        public void StatisticsCoverLoadedSamplesAndVisibilityNeedsFullContrast()
        {
            DataFile kato = Read(new Kato(), "kato.csv");
            double mean = kato.CalculateScofMean();
            // The mean covers only the five loaded samples, 0.5, 0.4, 0.5, 0.5 and 0.4, which
            // gives 2.3 / 5 = 0.46. Their squared deviations sum to 0.012, and 0.012 / 5 = 0.0024,
            // whose square root is 0.04899.
            Assert.Equal(0.46, mean, 9);
            Assert.Equal(0.0489898, kato.CalculateScofStdDev(mean), 6);
            Assert.Equal(3, kato.NormalLoadAtVisibility);

            DataFile unloaded = Read(new Scratch3(), "scratch3.txt");
            // A file with no loaded sample gives 0 for both statistics and a null load at
            // visibility, not an error.
            Assert.Equal(0, unloaded.CalculateScofMean());
            Assert.Equal(0, unloaded.CalculateScofStdDev(0));
            Assert.Null(unloaded.NormalLoadAtVisibility);
        }
    }

    class Near : System.Collections.Generic.IEqualityComparer<double>
    {
        public bool Equals(double a, double b)
        {
            return System.Math.Abs(a - b) < 1e-9;
        }

        public int GetHashCode(double d)
        {
            // A constant hash sends every comparison to Equals, because values that are near each
            // other would otherwise hash apart.
            return 0;
        }
    }
}
