/*
 * Exercises the hooks that an embedding program uses on the viewer: a loader delegate for project
 * files, opening a data file object, a veto on closing, and the cursor and mark-chosen events.
 * Load acts as that loader and returns the same two read files, keyed by mark name, whatever
 * project name it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CyvaRex.Data.Format;
using Xunit;

namespace CyvaRex.DataViewer.Tests
{
    /// <summary>The tests do the embedding program's part.</summary>
    public class EmbeddingTests
    {
        private static Dictionary<string, DataFile> Load(string FileName)
        {
            Kato kato = new Kato();
            kato.ReadFile(Ui.Data("kato.csv"));
            Scratch4 scratch4 = new Scratch4();
            scratch4.ReadFile(Ui.Data("scratch4.csv"));
            // Scratch4 is inserted first, yet the tests expect the list to read kato, scratch4
            // with kato current, so the list order does not follow dictionary order.
            return new Dictionary<string, DataFile> { { "scratch4", scratch4 }, { "kato", kato } };
        }

        [Fact]
        public void MarksOfTheEmbeddingLoaderAreListedAndTheFirstPlotted()
        {
            using (DataViewer v = Ui.Viewer("scratch5.sdf"))
            {
                v.ScratchProjectOpened = Load;
                v.OpenScratchProject("project");
                Assert.Equal(new[] { "kato", "scratch4" }, Ui.Marks(v));
                Assert.Equal("kato", v.CurrentMark);
                Assert.Equal(6, v.ChartLines.Count);
            }
            using (DataViewer v = Ui.Viewer())
            {
                v.ScratchProjectOpened = Load;
                v.OpenVisualAnalysisProject("project");
                Assert.Equal(new[] { "kato", "scratch4" }, Ui.Marks(v));
            }
            using (DataViewer v = Ui.Viewer())
            {
                // The file object carries only its path. The seven plotted normal-load points show
                // that the file is read from that path when it is opened.
                v.OpenScratchDataFile(new Kato { DiskPath = Ui.Data("kato.csv") });
                Assert.Equal(new[] { "kato" }, Ui.Marks(v));
                Assert.Equal(7, v.ChartLineData["kato"]["Normal Load"].Count);
            }
        }

        [Fact]
        public void ExitEndsTheApplicationUnlessTheEmbeddingProgramVetoes()
        {
            // Application.Exit leaves Mono's Windows Forms quitting, so it runs in a domain of its own.
            AppDomain domain = AppDomain.CreateDomain("exit", null, AppDomain.CurrentDomain.SetupInformation);
            // The callback stores its results as domain data, which is how the booleans get back
            // across the domain boundary before the domain is unloaded.
            domain.DoCallBack(Exit);
            bool[] open = (bool[])domain.GetData("open");
            AppDomain.Unload(domain);

            // The vetoing viewer and the other form both stay open. Once a viewer allows closing,
            // Exit disposes it and the other form as well, so the whole application ends.
            Assert.Equal(new[] { false, true, false, false }, open);
        }

        private static void Exit()
        {
            bool[] open = new bool[4];
            Form other = new Form();
            other.Show();
            DataViewer vetoing = Ui.Viewer();
            vetoing.CloseViewerForm = () => false;
            Ui.Menu(vetoing, "exitToolStripMenuItem");
            open[0] = !vetoing.IsDisposed;
            open[1] = !other.IsDisposed;

            DataViewer allowing = Ui.Viewer();
            allowing.CloseViewerForm = () => true;
            Ui.Menu(allowing, "exitToolStripMenuItem");
            open[2] = !allowing.IsDisposed;
            open[3] = !other.IsDisposed;
            AppDomain.CurrentDomain.SetData("open", open);
        }

        [Fact]
        public void CursorAndSelectionsAreReported()
        {
            using (DataViewer v = Ui.Viewer("kato.csv", "scratch4.csv"))
            {
                List<int> positions = new List<int>();
                v.ChartPositionChanged += p => positions.Add(p);
                List<DataFile> chosen = new List<DataFile>();
                v.MarkChosen += (exists, same, image, df) => chosen.Add(df);

                Ui.Select(v, "kato");
                v.SetLineElement(0.1);
                // A cursor position before the data is still reported, as a negative value, rather
                // than being clamped.
                v.SetLineElement(-1);
                Assert.Equal(new[] { 3, -7 }, positions);

                Ui.Select(v, "scratch4");
                // Close All raises MarkChosen once more, with an empty file that has no name, so
                // listeners also see the cleared state.
                Ui.Menu(v, "closeAllToolStripMenuItem1");
                Assert.Equal(new[] { "kato", "scratch4" }, chosen.Take(2).Select(df => df.Parameters.Name));
                Assert.Empty(chosen.Last().Data);
                Assert.Null(chosen.Last().Parameters.Name);
            }
        }
    }
}
