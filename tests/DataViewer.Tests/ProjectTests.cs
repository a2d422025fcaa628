/*
 * Saves a project through the real menus, reopens it and checks what it kept, then checks that
 * non-project files are rejected by both the project opener and the legacy serializer, and how
 * images and visual analysis projects are attached to marks. Answer types each path into the file
 * dialogs that the menu items open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CyvaRex.Data.Format;
using Xunit;

namespace CyvaRex.DataViewer.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void SavedProjectReopensWithMarksDataAndImages()
        {
            string project = Ui.Temp(".sp5");
            using (DataViewer v = Ui.Viewer("kato.csv", "scratch4.csv"))
            {
                Ui.Select(v, "kato");
                // The source image comes in through the private acquisition handler, while
                // SetMarkImage sets the analyzed region and the mark points separately; both have
                // to survive the save.
                Ui.Call(v, "Ai_SourceImageAcquired", "kato", new Bitmap(60, 20));
                v.SetMarkImage("kato", new Bitmap(30, 8), 10, new Point(50, 10), new Point(20, 10));
                using (new Answer(project))
                {
                    Ui.Menu(v, "saveAsToolStripMenuItem");
                }
                Ui.Menu(v, "closeAllToolStripMenuItem1");

                using (new Answer(project))
                {
                    Ui.Menu(v, "scratchProjectFileToolStripMenuItem");
                }
                Assert.Equal(new[] { "kato", "scratch4" }, Ui.Marks(v));
                Assert.Equal("kato", v.CurrentMark);
                Assert.Contains(project, v.Text);
                TestProject reopened = Ui.Get<TestProject>(v, "Project");
                // Marks that were opened without a group are stored under the _ANON key of the
                // project's samples.
                DataFile kato = reopened.Samples["_ANON"]["kato"];
                Assert.Equal(new[] { 0, 0, 1, 2, 3, 4, 5.0 }, kato.Data.Select(s => s.Scaled.NormalLoad));
                Assert.Equal(new Size(30, 8), kato.AnalyzedRegion.Size);
                Assert.Equal(new Point(20, 10), kato.Parameters.Mark.End);
                Assert.Equal(new Size(60, 20), reopened.MarkSampleImages["kato"].Size);
                // The reopened region is shown as the very same image object, not a copy.
                Assert.Same(kato.AnalyzedRegion, Ui.Get<PictureBox>(v, "pictureBoxMarkImage").Image);

                // with a project open, Close closes all of it
                Ui.Select(v, "scratch4");
                // Compare the viewer tests, where Close with no project open removes only the
                // selected mark.
                Ui.Menu(v, "closeToolStripMenuItem");
                Assert.Empty(Ui.Marks(v));
            }
            // A project path given to the constructor opens that project at start.
            using (DataViewer started = new DataViewer(project, false))
            {
                Assert.Equal(new[] { "kato", "scratch4" }, Ui.Marks(started));
            }
        }

        [Fact]
        public void OpeningAFileThatIsNoProjectFails()
        {
            using (DataViewer v = Ui.Viewer())
            {
                Assert.ThrowsAny<Exception>(() => v.OpenScratchProjectFile(Ui.Data("kato.csv")));
            }
        }

        [Fact]
        public void IsSameValueNeedsTheSameImageUnderTwoNames()
        {
            Image shared = new Bitmap(2, 2);
            // IsSameValue compares the images by reference: a and b share one bitmap, while c has
            // a distinct bitmap of the same size. A null name or an absent name gives false, not
            // an exception.
            MarkSampleImage images = new MarkSampleImage { { "a", shared }, { "b", shared }, { "c", new Bitmap(2, 2) } };

            Assert.True(images.IsSameValue("a", "b"));
            Assert.False(images.IsSameValue("a", "c"));
            Assert.False(images.IsSameValue(null, "a"));
            Assert.False(images.IsSameValue("a", "absent"));
        }

        [Fact]
        public void VisualAnalysisProjectAddsItsScratchesAndKeepsOpenMarks()
        {
            using (DataViewer v = Ui.Viewer("kato.csv"))
            {
                using (new Answer(Ui.Data("two.vsp")))
                {
                    Ui.Menu(v, "visualAnalysisProjectToolStripMenuItem");
                }
                // The mark that was already open stays listed with its seven points, next to the
                // scratch that the project adds.
                Assert.Equal(new[] { "A1", "kato" }, Ui.Marks(v));
                Assert.Equal(7, v.ChartLineData["kato"]["Normal Load"].Count);
                // A1's x steps by 0.5 mm, which is the inverse of the 2 points per mm the
                // converter reads for it.
                Assert.Equal(new[] { -0.5, 0, 0.5 }, v.ChartLineData["A1"]["Normal Load"].Select(p => p.X));
            }
        }

        [Fact]
        public void ConverterMakesALoadedLinearMarkOfEachScratch()
        {
            VSA.ScratchProject project = new VSA.ScratchProjectSerializer().DeSerializeObject(Ui.Data("two.vsp"));
            Dictionary<string, ScratchLegacy> marks = CyvaRex.Data.Format.Converter.LegacyVsaToScratchLegacy.ConvertData(project);

            ScratchLegacy a1 = marks["A1"];
            Assert.Equal(new[] { "A1", "kato" }, marks.Keys);
            Assert.True(a1.DataLoaded && a1.ScratchFound);
            Assert.Equal(TestType.Linear, a1.Parameters.Type);
            Assert.Equal(new[] { 1.0, 2, 1 }, new[] { a1.Parameters.VelocityMmPerS, a1.Parameters.PointsPerMm, a1.Parameters.Mark.LengthMm });
            Assert.Equal(new[] { 0, 0.5, 0.25 }, a1.Data.Select(s => s.Raw.Virtual.SCoF));
            Assert.Equal(new[] { 0, 5, 9.0 }, a1.Data.Select(s => s.Scaled.Depth));
            // Records are carried over from the samples, so the third sample keeps record 2.
            Assert.Equal(2, a1.Data[2].Raw.Virtual.Record);

            // A CSV file is not XML, and XmlSerializer reports that as an
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new VSA.ScratchProjectSerializer().DeSerializeObject(Ui.Data("kato.csv")));
        }
    }
}
