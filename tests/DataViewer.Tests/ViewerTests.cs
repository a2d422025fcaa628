/*
 * Checks the stand-alone viewer's main window: its state at start, opening files in each format or
 * by drag and drop, the statistics and series shown for one mark, comparing several marks one
 * series at a time, the cursor readout, closing marks, and CSV export. Files come from the test
 * data folder, and Answer handles the dialogs and message boxes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZedGraph;
using Xunit;

namespace CyvaRex.DataViewer.Tests
{
    public class ViewerTests
    {
        [Fact]
        public void StartShowsEmptyWindowWithLoadsChecked()
        {
            using (DataViewer v = Ui.Viewer())
            {
                Assert.True(Ui.Get<ToolStripMenuItem>(v, "aboutToolStripMenuItem").Available);
                // At start only the two load boxes are checked, so depth and the other series stay
                // hidden until their boxes are ticked.
                Assert.Equal(new[] { "Normal Load", "Tangential Load" }, v.CheckBoxStatus.Where(c => c.Value.AssociatedCheckBox.Checked).Select(c => c.Key));
                Assert.False(Ui.Get<ToolStripMenuItem>(v, "smoothingToolStripMenuItem").Enabled);
                Assert.Empty(Ui.Marks(v));
            }
            using (DataViewer embedded = new DataViewer())
            {
                // The parameterless constructor makes the embedded viewer, which hides About.
                Assert.False(Ui.Get<ToolStripMenuItem>(embedded, "aboutToolStripMenuItem").Available);
            }
            // A missing project path makes the constructor throw, rather than opening an empty
            // window.
            Assert.Throws<FileNotFoundException>(() => new DataViewer(Ui.Data("missing.sp5"), false));
        }

        [Fact]
        public void OpenDataFilesListsEachFormatAndPlotsTheCurrent()
        {
            using (DataViewer v = Ui.Viewer("kato.csv", "scratch3.txt", "scratch4.csv", "scratch5.sdf"))
            {
                Assert.Equal(new[] { "kato", "scratch3", "scratch4", "scratch5" }, Ui.Marks(v));
                // The last file opened becomes the current mark.
                Assert.Equal("scratch5", v.CurrentMark);
                Assert.Equal(6, v.ChartLines.Count);
                // mm from the scratch start for a linear test whose scratch was found, else records
                Assert.Equal(-0.2, v.ChartLineData["kato"]["Normal Load"][0].X, 9);
                Assert.Equal(2, v.ChartLineData["scratch3"]["Normal Load"][2].X);
                Assert.Equal(2, v.ChartLineData["scratch5"]["Normal Load"][2].X);

                // Opening a file whose mark is already listed adds no second entry.
                v.OpenScratchDataFile(Ui.Data("kato.csv"));
                Assert.Equal(4, Ui.Marks(v).Length);
            }
        }

        [Fact]
        public void UnknownFormatGetsTheErrorMessageAndChangesNothing()
        {
            using (DataViewer v = Ui.Viewer())
            using (Answer answer = new Answer())
            {
                v.OpenScratchDataFile(Ui.Data("unknown.csv"));
                v.OpenScratchDataFile(Ui.Data("kato.csv"));
                v.OpenScratchDataFile(Ui.Data("unknown.csv"));

                // Only the two unknown files raise the error box, and the failed opens leave kato
                // listed and current.
                Assert.Equal(new[] { "Error opening file", "Error opening file" }, answer.Captions);
                Assert.Equal(new[] { "kato" }, Ui.Marks(v));
                Assert.Equal("kato", v.CurrentMark);
            }
        }

        [Fact]
        public void DroppedFilesAreOpened()
        {
            using (DataViewer v = Ui.Viewer())
            {
                DataObject files = new DataObject(DataFormats.FileDrop, new[] { Ui.Data("kato.csv"), Ui.Data("scratch4.csv") });
                Ui.Call(v, "DataViewer_DragDrop", v, new DragEventArgs(files, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                Assert.Equal(new[] { "kato", "scratch4" }, Ui.Marks(v));
            }
        }

        [Fact]
        public void SelectedMarkShowsItsStatisticsAndTheBoxesShowSeries()
        {
            using (DataViewer v = Ui.Viewer("kato.csv", "scratch3.txt"))
            {
                Ui.Select(v, "kato");
                Assert.Equal("kato", Ui.Get<ZedGraphControl>(v, "zedGraphDataChart").GraphPane.Title.Text);
                // Shown to three decimals: the 0.46 mean and 0.049 deviation of the loaded
                // samples, and 3 as the normal load at visibility.
                Assert.Equal("0.460", Ui.Text(v, "scofMean"));
                Assert.Equal("0.049", Ui.Text(v, "scofStdDev"));
                Assert.Equal("3.000", Ui.Text(v, "labelNormalLoadAtVisibility"));
                Assert.True(Ui.Get<ToolStripMenuItem>(v, "smoothingToolStripMenuItem").Enabled);

                CheckBox depth = Ui.Get<CheckBox>(v, "checkBoxDepth");
                Assert.False(v.ChartLines["Depth"].IsVisible);
                // Ui.Click toggles the box and then raises Click, so each click flips the
                // visibility of the Depth line.
                Ui.Click(depth);
                Assert.True(v.ChartLines["Depth"].IsVisible);
                Ui.Click(depth);
                Assert.False(v.ChartLines["Depth"].IsVisible);
            }
        }

        [Fact]
        public void SelectedMarksAreComparedOneSeriesAtATime()
        {
            using (DataViewer v = Ui.Viewer("kato.csv", "scratch4.csv"))
            {
                Ui.Select(v, "kato", "scratch4");
                // In comparison mode each chart line is a mark, keyed by its name, rather than a
                // series.
                Assert.Equal(DataViewMode.CompareFiles, v.ViewMode);
                Assert.Equal(new[] { "kato", "scratch4" }, v.ChartLines.Keys);
                Assert.Equal(4, v.ChartLines["scratch4"].Points[2].Y);

                // In comparison the boxes act as a single choice: checking tangential load
                // unchecks normal load, so each line replots tangential load.
                Ui.Click(Ui.Get<CheckBox>(v, "checkBoxTangentialLoad"));
                Assert.Equal(new[] { "Tangential Load" }, v.CheckBoxStatus.Where(c => c.Value.AssociatedCheckBox.Checked).Select(c => c.Key));
                Assert.Equal(3, v.ChartLines["scratch4"].Points[3].Y);

                v.SetLineElement(0.1);
                ListView list = Ui.Get<ListView>(v, "listViewMarks");
                // The cursor at 0.1 mm writes each mark's value of the plotted series into the
                // list's second column: 0.80 for kato and 1.00 for scratch4.
                Assert.Equal(new[] { "0.80", "1.00" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            }
        }

        [Fact]
        public void CursorOverOneMarkShowsItsValuesAndLine()
        {
            using (DataViewer v = Ui.Viewer("kato.csv"))
            {
                v.SetLineElement(0.1);

                string[] labels = { "distanceMm", "dataPoint", "normalLoadRead", "tangentialLoadRead", "depthRead", "lateralPositionRead", "scofRead", "contrastRead" };
                // At 0.1 mm the cursor reads kato's record 3, where the tangential load 0.80 over
                // the normal load 2.00 gives the SCoF of 0.40. A single vertical line object marks
                // x = 0.1.
                Assert.Equal(new[] { "0.10", "3", "2.00", "0.80", "4", "0.30", "0.40", "0.50" }, labels.Select(l => Ui.Text(v, l)));
                LineObj line = Ui.Get<ZedGraphControl>(v, "zedGraphDataChart").GraphPane.GraphObjList.OfType<LineObj>().Single();
                Assert.Equal(0.1, line.Location.X);
            }
        }

        [Fact]
        public void CloseBackspaceAndCloseAllEmptyTheViewer()
        {
            using (DataViewer v = Ui.Viewer("kato.csv", "scratch4.csv"))
            {
                Ui.Select(v, "scratch4");
                Ui.Menu(v, "closeToolStripMenuItem");
                Assert.Equal(new[] { "kato" }, Ui.Marks(v));

                Ui.Select(v, "kato");
                // Backspace in the mark list closes the selected mark just as Close does. With the
                // last mark gone, the chart is empty and lookup is disabled.
                Ui.Call(v, "ListViewMarks_KeyPress", v, new KeyPressEventArgs('\b'));
                Assert.Empty(Ui.Marks(v));
                Assert.Empty(Ui.Get<ZedGraphControl>(v, "zedGraphDataChart").GraphPane.CurveList);
                Assert.False(Ui.Get<ToolStripMenuItem>(v, "lookupToolStripMenuItem").Enabled);

                v.OpenScratchDataFile(Ui.Data("kato.csv"));
                v.OpenScratchDataFile(Ui.Data("scratch4.csv"));
                Ui.Menu(v, "closeAllToolStripMenuItem1");
                Assert.Empty(Ui.Marks(v));
                Assert.Empty(Ui.Get<ZedGraphControl>(v, "zedGraphDataChart").GraphPane.CurveList);
            }
        }

        [Fact]
        public void ExportWritesTheCurrentMarkAsCsv()
        {
            string csv = Ui.Temp(".csv");
            using (DataViewer v = Ui.Viewer("scratch4.csv", "kato.csv"))
            using (new Answer(csv))
            {
                Ui.Menu(v, "cSVToolStripMenuItem");
            }
            string[] lines = File.ReadAllLines(csv);
            // Kato is exported because it was opened last and so is the current mark.
            Assert.Equal("Record,X (mm),Normal Load (N),Tangential Load (N),Lateral Position (mm),Depth (um),SCoF,Contrast", lines[0]);
            // One header line, then kato's seven samples.
            Assert.Equal(8, lines.Length);
            // The fourth line is record 3 at 0.1 mm, written without the two fixed decimals the
            // screen uses, so a load of 2 appears as 2.
            Assert.Equal("3,0.1,2,0.8,0.3,4,0.4,0.5", lines[4]);

            // With no mark left, after Close or Close All, there is nothing to export.
            using (DataViewer v = Ui.Viewer("kato.csv"))
            using (Answer answer = new Answer(Ui.Temp(".csv")))
            {
                Ui.Call(v, "ListViewMarks_KeyPress", v, new KeyPressEventArgs('\b'));
                Ui.Menu(v, "cSVToolStripMenuItem");
                v.OpenScratchDataFile(Ui.Data("kato.csv"));
                Ui.Menu(v, "closeAllToolStripMenuItem1");
                Ui.Menu(v, "cSVToolStripMenuItem");
                // No caption means that no save dialog opened, after Close or after Close All.
                Assert.Empty(answer.Captions);
            }
        }
    }
}
