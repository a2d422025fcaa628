/*
 * Drives the viewer's tool windows through their menu items: smoothing, range lookup, test
 * information, about and image acquisition. Each window is found as the last open form of its
 * type, its private controls are set directly, and the results are read back from the viewer's
 * chart data and project.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using CyvaRex.Data.Format;
using Xunit;

namespace CyvaRex.DataViewer.Tests
{
    public class ToolTests
    {
        [Fact]
        public void SmoothingReplotsAMovingAverageAndSmoothsFurther()
        {
            using (DataViewer v = Ui.Viewer("kato.csv"))
            {
                Ui.Menu(v, "smoothingToolStripMenuItem");
                SmoothingControl smoothing = Ui.Window<SmoothingControl>();
                Ui.Get<NumericUpDown>(smoothing, "numericUpDownWidth").Value = 3;
                Button apply = Ui.Get<Button>(smoothing, "buttonApply");

                // With a width of 3, each point averages itself and its neighbours over kato's
                // loads 0, 0, 1, 2, 3, 4, 5. Point 1 is (0 + 0 + 1) / 3. At the ends the window is
                // cut short, so point 0 is (0 + 0) / 2 and the last point is (4 + 5) / 2 = 4.5.
                apply.PerformClick();
                Assert.Equal(new[] { 0, 1 / 3.0, 1, 2, 3, 4, 4.5 }, v.ChartLineData["kato"]["Normal Load"].Select(p => p.Y), new Near());
                // SCoF is smoothed too: point 3 averages 0.5, 0.4 and 0.5 to give 1.4 / 3.
                Assert.Equal(2.8 / 6, v.ChartLines["SCoF"].Points[3].Y, 9);
                // A second Apply works on the already smoothed values, so point 0 becomes (0 +
                // 1/3) / 2.
                apply.PerformClick();
                Assert.Equal(1 / 6.0, v.ChartLines["Normal Load"].Points[0].Y, 9);
                smoothing.Close();
            }
        }

        [Fact]
        public void LookupAveragesTheRangeAndRejectsBadEntries()
        {
            using (DataViewer v = Ui.Viewer("kato.csv"))
            {
                Ui.Menu(v, "lookupToolStripMenuItem");
                LookupMean lookup = Ui.Window<LookupMean>();
                TextBox from = Ui.Get<TextBox>(lookup, "textBoxFrom"), to = Ui.Get<TextBox>(lookup, "textBoxTo"), result = Ui.Get<TextBox>(lookup, "textBoxResult");
                Button mean = Ui.Get<Button>(lookup, "buttonCalculate");

                from.Text = "0";
                to.Text = "0.2";
                // From 0 to 0.2 mm takes the samples at 0, 0.1 and 0.2, both ends included. Their
                // normal loads 1, 2 and 3 average 2.00, and their tangential loads 0.5, 0.8 and
                // 1.5 average 0.93.
                mean.PerformClick();
                // Line endings are made CRLF before comparing, whichever newline the box uses.
                Assert.StartsWith("Data points: 3\r\nNormal Load: 2.00\r\nTangential Load: 0.93", result.Text.Replace("\n", "\r\n").Replace("\r\r", "\r"));

                to.Text = "x";
                mean.PerformClick();
                Assert.Equal("Enter a number in From and in To.", result.Text);
                to.Text = "";
                mean.PerformClick();
                Assert.Equal("Enter a number in From and in To.", result.Text);
                from.Text = "5";
                to.Text = "6";
                mean.PerformClick();
                // Text that is not a number and empty text both get the same prompt, while a range
                // past the data gets its own message instead of zero means.
                Assert.Equal("No data points lie between From and To.", result.Text);
                lookup.Close();
            }
        }

        [Fact]
        public void TestInformationAndAboutShowTheirFacts()
        {
            using (DataViewer v = Ui.Viewer("kato.csv"))
            {
                Ui.Menu(v, "testInformationToolStripMenuItem");
                string information = Ui.Get<TextBox>(Ui.Window<TestInformation>(), "textBoxInformation").Text;
                Assert.Contains("Data points: 7", information);
                Assert.Contains("Scratch found: Yes", information);
                Ui.Window<TestInformation>().Close();

                Ui.Menu(v, "aboutToolStripMenuItem");
                AboutDataViewer about = Ui.Window<AboutDataViewer>();
                Assert.Equal("Version 1.0.0.0", Ui.Get<Label>(about, "labelVersion").Text);
                Ui.Get<Button>(about, "buttonClose").PerformClick();
                Assert.True(about.IsDisposed);
            }
        }

        [Fact]
        public void DraggedRegionBecomesTheMarkImage()
        {
            string picture = Ui.Temp(".png");
            new Bitmap(400, 100).Save(picture, ImageFormat.Png);
            using (DataViewer v = Ui.Viewer("kato.csv"))
            {
                Ui.Menu(v, "addImageToolStripMenuItem");
                AcquireImage window = Ui.Window<AcquireImage>();
                using (new Answer(picture))
                {
                    Ui.Get<Button>(window, "buttonOpenImage").PerformClick();
                }
                // A dots-per-mm entry of 0 is not kept; the mark gets the default density that is
                // asserted below.
                Ui.Get<TextBox>(window, "textBoxDpmm").Text = "0";
                Ui.Call(window, "pictureBoxSourceImage_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 300, 50, 0));
                // The drag runs right to left, and Start and End keep the press and release points
                // in that order.
                Ui.Call(window, "pictureBoxSourceImage_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 100, 50, 0));

                TestProject project = Ui.Get<TestProject>(v, "Project");
                MarkParameters mark = project.Samples["_ANON"]["kato"].Parameters.Mark;
                Assert.Equal(new Size(400, 100), project.MarkSampleImages["kato"].Size);
                Assert.Equal(11.8110236, mark.SourceImageDpmm);
                Assert.Equal(new Point(300, 50), mark.Start);
                Assert.Equal(new Point(100, 50), mark.End);
                // 2 mm on either side, 4 mm high, at the default 11.81 dots per mm
                Assert.Equal(new Size(248, 48), mark.AnalysisRegion.Size);
                Assert.Same(mark.AnalysisRegion, Ui.Get<PictureBox>(v, "pictureBoxMarkImage").Image);
                window.Close();
            }
        }

        [Fact]
        public void ImageWindowFollowsTheChosenMark()
        {
            string picture = Ui.Temp(".png");
            new Bitmap(40, 10).Save(picture, ImageFormat.Png);
            using (DataViewer v = Ui.Viewer("kato.csv", "scratch4.csv"))
            {
                Ui.Select(v, "kato");
                using (new Answer(picture))
                {
                    Ui.Menu(v, "imageToolStripMenuItem");
                }
                AcquireImage window = Ui.Window<AcquireImage>();
                PictureBox shown = Ui.Get<PictureBox>(window, "pictureBoxSourceImage");
                Image kato = Ui.Get<TestProject>(v, "Project").MarkSampleImages["kato"];
                Assert.Same(kato, shown.Image);

                Ui.Select(v, "scratch4");
                // Choosing a mark that has no image clears the picture, and choosing kato again
                // brings back the same image object.
                Assert.Null(shown.Image);
                Ui.Select(v, "kato");
                Assert.Same(kato, shown.Image);
                window.Close();

                Ui.Menu(v, "closeAllToolStripMenuItem1");
                int windows = Application.OpenForms.Count;
                using (new Answer(picture))
                {
                    Ui.Menu(v, "imageToolStripMenuItem");
                }
                // With no mark left, the image menu opens no window, so the number of open forms
                // stays the same.
                Assert.Equal(windows, Application.OpenForms.Count);
            }
        }
    }
}
