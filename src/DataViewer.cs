/*
 * Windows Forms viewer that loads scratch-test data files or serialized test projects into an
 * in-memory TestProject and plots their sensor series with ZedGraph. Every mark is stored under
 * the single sample group "_ANON". Opening a file registers a DataFile under its file name.
 * SetChartLineData then builds six point lists per mark into ChartLineData, and SelectMark or
 * SelectMarks turns those lists into curves held in ChartLines. Moving the mouse over the chart
 * maps its X value back to a record index, fills the readout labels or per-mark list cells, and
 * draws a comparator line on the chart and a yellow marker on the mark image. Most chart rebuilds
 * are driven by the list view's SelectedIndexChanged handler after SetMarkList repopulates the
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyvaRex.Data.Format;
using CyvaRex.Data.Sensors;
using ZedGraph;

namespace CyvaRex.DataViewer
{
    /// <summary>
    /// A form that owns the test project, the chart curves and the selection state. Hosts can plug
    /// into it through the public delegates and events.
    /// </summary>
    public class DataViewer : Form
    {
        /// <summary>
        /// Raised on every chart mouse move with the record index under the cursor, even when that
        /// index falls outside the mark's data.
        /// </summary>
        public delegate void ChartPositionChangedHandler(int dataPosition);
        /// <summary>
        /// Initialised with an empty lambda so the event can be raised without a null check.
        /// </summary>
        public event ChartPositionChangedHandler ChartPositionChanged = (dataPosition) => { };
        /// <summary>
        /// Tells listeners which mark is now shown, whether it has a source image, and whether that
        /// image is the same one used by the previous mark.
        /// </summary>
        public delegate void MarkChosenHandler(bool imageExists, bool sameImageAsAssociation, Image markImage, DataFile df);
        /// <summary>
        /// Also starts with an empty handler. The add-image dialog subscribes here while it is
        /// open.
        /// </summary>
        public event MarkChosenHandler MarkChosen = (imageExists, sameImageAsAssociation, img, df) => { };


        /// <summary>
        /// Maps each series name to its check box and its compare-mode colour. These keys must
        /// match the inner keys of ChartLineData and the case labels in SetLineElement.
        /// </summary>
        public Dictionary<String, CheckBoxSelections> CheckBoxStatus;

        /// <summary>
        /// SingleFile shows all six series of one mark. CompareFiles shows one series across
        /// several selected marks.
        /// </summary>
        public DataViewMode ViewMode = DataViewMode.SingleFile;
        /// <summary>
        /// When true, SetLineElement redraws the vertical comparator line on each mouse move. When
        /// false, it removes the line.
        /// </summary>
        private bool ShowComparator = true;

        /// <summary>
        /// Set by a host. Returning false vetoes the application exit in
        /// exitToolStripMenuItem_Click.
        /// </summary>
        public CloseViewerFormDelegate CloseViewerForm;
        public OpenScratchProjectDelegate ScratchProjectOpened;
        public OpenVisualAnalysisProjectDelegate VisualAnalysisProjectOpened;

        private Image ActiveScratchImage;
        private int ScratchEndPixel;
        private int ScratchStartPixel;

        /// <summary>
        /// The comparator LineObj currently in the pane's GraphObjList, kept so it can be removed
        /// before the next one is added.
        /// </summary>
        private LineObj ComparatorLine;
        /// <summary>
        /// The last cursor X in chart units. DrawMarkComparator reads it when the picture box
        /// repaints.
        /// </summary>
        private double ComparatorXPosition;

        /// <summary>
        /// True after a .sp5 project was opened or saved. It switches Close from closing one mark
        /// to closing everything and adds the path to the window title.
        /// </summary>
        bool FromProjectFile = false;
        string ProjectFileName = null;

        /// <summary>
        /// The data model. Its Samples["_ANON"] dictionary holds every open mark, and the instance
        /// is also used as a lock object.
        /// </summary>
        TestProject Project;
        /// <summary>
        /// Parser instances are recreated on each OpenScratchDataFile(string) call, so every
        /// registered mark is a distinct object.
        /// </summary>
        private Kato KatoFile;
        private Scratch3 Scratch3File;
        private Scratch4 Scratch4File;
        private Scratch5 Scratch5File;

        /// <summary>
        /// FileName, when given, is treated as a test project file. IsEmbedded hides the About
        /// menu.
        /// </summary>
        public DataViewer(string FileName = null, bool IsEmbedded = true)
        {
            // Must come first, because the CheckBoxStatus entries below hold references to the
            // designer-created check boxes.
            InitializeComponent();

            CheckBoxStatus = new Dictionary<String, CheckBoxSelections>()
            {
                { "Normal Load", new CheckBoxSelections("Normal Load", checkBoxNormalLoad, System.Drawing.Color.DarkSlateBlue) },
                { "Tangential Load", new CheckBoxSelections("Tangential Load", checkBoxTangentialLoad, System.Drawing.Color.DarkRed) },
                { "Depth", new CheckBoxSelections("Depth", checkBoxDepth, System.Drawing.Color.ForestGreen) },
                { "Lateral Position", new CheckBoxSelections("Lateral Position", checkBoxLateralPosition, System.Drawing.Color.FromArgb(100, 100, 100)) },
                { "SCoF", new CheckBoxSelections("SCoF", checkBoxSCoF, System.Drawing.Color.Purple) },
                { "Contrast", new CheckBoxSelections("Contrast", checkBoxContrast, System.Drawing.Color.Teal) }
            };

            // A placeholder, needed because InitializeChart locks on Project before it replaces it
            // with the anonymous project. Locking on null would throw.
            Project = new TestProject();

            InitializeChart();
            ConfigureGraph();

            // Setting Checked in code does not raise Click, so these defaults do not run
            // ConfigureVisibleLines. Only normal and tangential load start visible.
            checkBoxDepth.Checked = false;
            checkBoxLateralPosition.Checked = false;
            checkBoxNormalLoad.Checked = true;
            checkBoxTangentialLoad.Checked = true;
            checkBoxSCoF.Checked = false;
            checkBoxContrast.Checked = false;

            pictureBoxMarkImage.Paint += PictureBoxMarkImage_Paint;

            // The constructor path loads a whole project, not a single data file.
            if (FileName != null)
            {
                OpenScratchProjectFile(FileName);
            }

            aboutToolStripMenuItem.Visible = !IsEmbedded;

            this.AllowDrop = true;
            this.DragEnter += DataViewer_DragEnter;
            this.DragDrop += DataViewer_DragDrop;

            // Backspace and Escape act as a close-mark shortcut in the mark list.
            listViewMarks.KeyPress += ListViewMarks_KeyPress;
        }

        private void ListViewMarks_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the first selected item is closed, and CloseFile does nothing without a
            // selection.
            if (e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Escape)
            {
                if (listViewMarks.SelectedItems.Count > 0)
                    CloseFile(listViewMarks.SelectedItems[0].Text);
            }
        }

        /// <summary>
        /// Each dropped path goes through format detection separately, and each call repopulates
        /// the mark list.
        /// </summary>
        private void DataViewer_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            foreach (var file in files)
                OpenScratchDataFile(file);
        }

        /// <summary>
        /// Only file drops get the Copy effect. Any other data keeps None, so the drop is refused.
        /// </summary>
        private void DataViewer_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void PictureBoxMarkImage_Paint(object sender, PaintEventArgs e)
        {
            DrawMarkComparator(e.Graphics);
        }

        private void Viewer_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The current content is closed only after the user confirms a file. Cancelling leaves
        /// everything open.
        /// </summary>
        private void scratchProjectFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "Test Project Files (*.sp5)|*.sp5";
            f.Title = "Open a Test Project";

            if (DialogResult.OK == f.ShowDialog())
            {
                CloseProject();
                OpenScratchProjectFile(f.FileName);
            }
        }

        /// <summary>
        /// With a project loaded, Close discards every mark. Otherwise it closes just the current
        /// mark.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FromProjectFile)
            {
                CloseProject();
            }
            else
            {
                CloseFile(CurrentMark);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool mayClose = true;
            if (CloseViewerForm != null)
            {
                // Any host delegate can veto, and &= keeps a veto once given.
                mayClose &= CloseViewerForm();
            }

            // allow calling company to veto
            if (mayClose)
                // no veto so terminate 
                Application.Exit();
            else
                Close();
        }

        /// <summary>
        /// Multiselect is on, and each chosen file is opened and detected on its own.
        /// </summary>
        private void scratchDataFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "Scratch Files (*.txt, *.csv, *.xls, *.sdf)|*.txt;*.csv;*.xls;*.sdf;";
            f.Title = "Open a Scratch Data File";
            f.Multiselect = true;

            if (DialogResult.OK == f.ShowDialog())
            {
                foreach (string file in f.FileNames)
                    OpenScratchDataFile(file);
            }
        }

        /// <summary>
        /// One selected item shows that mark in full. Several switch to compare mode, starting with
        /// the Normal Load series. Zero selected items, which occurs while the list is being
        /// cleared, leave the chart as it is.
        /// </summary>
        private void listViewMarks_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewMarks.SelectedItems.Count == 1)
            {
                ViewMode = DataViewMode.SingleFile;
                SelectMark(listViewMarks.SelectedItems[0].Text);
            }
            else if (listViewMarks.SelectedItems.Count > 1)
            {
                ViewMode = DataViewMode.CompareFiles;
                List<string> marks = new List<string>();
                foreach (var s in listViewMarks.SelectedItems)
                    marks.Add(((ListViewItem)s).Text);
                SelectMarks("Normal Load", marks.ToArray());
            }
        }

        /// <summary>
        /// In single mode this toggles the series' visibility. In compare mode it makes the series
        /// the only one plotted.
        /// </summary>
        private void checkBoxNormalLoad_Click(object sender, EventArgs e)
        {
            ConfigureVisibleLines("Normal Load");
            
        }

        private void checkBoxTangentialLoad_Click(object sender, EventArgs e)
        {
            ConfigureVisibleLines("Tangential Load");
        }

        private void checkBoxDepth_Click(object sender, EventArgs e)
        {
            ConfigureVisibleLines("Depth");
        }

        private void checkBoxLateralPosition_Click(object sender, EventArgs e)
        {
            ConfigureVisibleLines("Lateral Position");
        }

        private void checkBoxSCoF_Click(object sender, EventArgs e)
        {
            ConfigureVisibleLines("SCoF");
        }

        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveCurrentScratchAsCsv();
        }

        /// <summary>
        /// Reachable only while a mark is selected, because EnableMarkActions enables this menu
        /// item only then.
        /// </summary>
        private void testInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var ti = new TestInformation(Project.Samples["_ANON"][CurrentMark], CurrentMark);
            ti.Show();
        }

        /// <summary>
        /// Opens the smoothing dialog. Only its parameters are forwarded, because SmoothData
        /// chooses the moving-average operation itself.
        /// </summary>
        private void smoothingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SmoothingControl sc = new SmoothingControl();
            sc.Smoothing += Sc_Smoothing;
            sc.Show();
        }

        private void Sc_Smoothing(DataSmoothing SmoothingOperation, double[] parameters)
        {
            SmoothData(parameters);
        }

        private void lookupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LookupMean lm = new LookupMean(Project.Samples["_ANON"][CurrentMark], CurrentMark);
            lm.Show();
        }

        /// <summary>
        /// Any source image already stored for the mark is passed in so the dialog can reuse it.
        /// </summary>
        private void addImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Image im = Project.MarkSampleImages.ContainsKey(CurrentMark) ? Project.MarkSampleImages[CurrentMark] : null;
            AcquireImage ai = new AcquireImage(Project.Samples["_ANON"][CurrentMark], im);
            ai.MarkRegionSelected += Ai_MarkRegionSelected;
            ai.SourceImageAcquired += Ai_SourceImageAcquired;
            // Subscribing lets the open dialog follow mark changes. The FormClosed handler
            // unsubscribes so a closed dialog is no longer invoked.
            MarkChosen += ai.MarkChosen;
            ai.FormClosed += (s, a) => MarkChosen -= ai.MarkChosen;
            ai.Show();
        }

        /// <summary>
        /// The image is stored under CurrentMark, not under MarkName; a mismatch is only logged.
        /// The mark's source dpmm is reset to the same default that SetMarkImage and
        /// OpenScratchProjectFile use.
        /// </summary>
        private void Ai_SourceImageAcquired(string MarkName, Image Img)
        {
            if (MarkName != CurrentMark) Console.WriteLine("sai: " + MarkName + " != " + CurrentMark);
            Project.MarkSampleImages[CurrentMark] = Img;
            Project.Samples["_ANON"][CurrentMark].Parameters.Mark.SourceImageDpmm = 11.8110236;
        }

        /// <summary>
        /// Forwards the chosen region to SetMarkImage, which also writes to CurrentMark.
        /// </summary>
        private void Ai_MarkRegionSelected(string MarkName, Image Img, float Dpmm, Point start, Point end)
        {
            if (MarkName != CurrentMark) Console.WriteLine("mrs: " + MarkName + " != " + CurrentMark);
            SetMarkImage(MarkName, Img, Dpmm, start, end);
        }

        /// <summary>
        /// Saves the whole project, not only the selected mark, and requires a selection before
        /// offering the dialog.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MarkSelected)
            {
                SaveFileDialog sf = new SaveFileDialog();
                sf.Title = "Save Marks As Project";
                sf.Filter = "Test Project File (*.sp5)|*.sp5";
                if (DialogResult.OK == sf.ShowDialog())
                {
                    SaveCurrentScratchAs(sf.FileName);
                }
            }
        }

        private void visualAnalysisProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "Tribometrics Files (*.vsp)|*.vsp;";
            f.Title = "Open a Tribometrics File";
            f.Multiselect = false;

            if (DialogResult.OK == f.ShowDialog())
            {
                // Reads a .vsp file and converts it into a dictionary of ScratchLegacy marks keyed
                // by mark name.
                var ssi = new VSA.ScratchProjectSerializer();
                var sp = ssi.DeSerializeObject(f.FileName);
                
                Dictionary<string, ScratchLegacy> marks = CyvaRex.Data.Format.Converter.LegacyVsaToScratchLegacy.ConvertData(sp);

                foreach (var kvp in marks)
                {
                    // The data overload below indexes the key directly and swaps in the converted
                    // data only when the entry reports DataLoaded false. A new key therefore gets
                    // an empty ScratchLegacy first.
                    if (!Project.Samples["_ANON"].ContainsKey(kvp.Key))
                        Project.Samples["_ANON"].Add(kvp.Key, new ScratchLegacy());
                    _OpenScratchDataFile(kvp.Key, kvp.Value);
                }
                // Rebuilding the list selects an item, which redraws the chart through the
                // selection handler.
                SetMarkList();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var AboutBox = new AboutDataViewer();
            AboutBox.Show();
        }

        private void imageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Select Mark Image is enabled only while one mark is selected.
            if (addImageToolStripMenuItem.Enabled)
            {
                OpenFileDialog f = new OpenFileDialog();
                f.Filter = "Image Files (*.bmp, *.jpg, *.png, *.tif)|*.bmp;*.jpg;*.jpeg;*.png;*.tif;*.tiff";
                f.Title = "Open a Sample Image";

                if (DialogResult.OK == f.ShowDialog())
                {
                    // The loaded file becomes the mark's source image, and the add-image handler
                    // then opens the region dialog on it.
                    Ai_SourceImageAcquired(CurrentMark, Image.FromFile(f.FileName));
                    addImageToolStripMenuItem_Click(sender, e);
                }
            }
        }

        private void closeAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CloseProject();
        }

        private void checkBoxContrast_Click(object sender, EventArgs e)
        {
            ConfigureVisibleLines("Contrast");
        }
        #region Property Setters/Getters

        /// <summary>
        /// Backing fields. Code that must not change MarkSelected writes _CurrentMark directly.
        /// </summary>
        private string _CurrentMark = null;
        private bool _MarkSelected = false;

        /// <summary>
        /// Assigning a mark sets MarkSelected to true, and null sets it to false. Code that must
        /// leave MarkSelected alone writes _CurrentMark directly.
        /// </summary>
        public string CurrentMark { get { lock (Project) { return _CurrentMark; } }
            set {
                lock (Project)
                {
                    _CurrentMark = value;
                    _MarkSelected = value != null;
                }
            } }

        /// <summary>
        /// Read without a lock. SelectMark writes _MarkSelected directly to test a name before
        /// committing to it.
        /// </summary>
        public bool MarkSelected { get { return _MarkSelected; } }

        #endregion

        /// <summary>
        /// Builds an empty project with the single group "_ANON". Every Samples lookup in this
        /// class uses that key, so the group must exist before any file is opened.
        /// </summary>
        private void InitAnonymousProject()
        {
            Project = new TestProject()
            {
                MarkSampleImages = new MarkSampleImage(),
                Samples = new Dictionary<string, Dictionary<string, DataFile>>()
                {
                    { "_ANON", new Dictionary<string, DataFile>() }
                },
                TestSystems = new List<string>()
                {
                    "_ANON"
                }
            };
        }

        /// <summary>
        /// Resets the project and both chart dictionaries, then hooks chart mouse moves to the
        /// cursor readout.
        /// </summary>
        public void InitializeChart()
        {
            lock (Project)
            {
                InitAnonymousProject();
                ChartLineData = new Dictionary<string, Dictionary<string, PointPairList>>();
                ChartLines = new Dictionary<string, LineItem>();

                zedGraphDataChart.MouseMove += ZedGraphDataChart_MouseMove;
            }
        }

        /// <summary>
        /// The guard keeps a mouse move over an empty chart from indexing a missing mark.
        /// </summary>
        private void ZedGraphDataChart_MouseMove(object sender, MouseEventArgs e)
        {
            // show data at cursor location
            if (CurrentMark != null && Project.Samples["_ANON"] != null && Project.Samples["_ANON"].Count > 0)
            {
                // ReverseTransform converts the pixel X into a value on the X axis, in mm or in
                // record numbers depending on the mark.
                SetLineElement(zedGraphDataChart.GraphPane.XAxis.Scale.ReverseTransform(e.Location.X));
                zedGraphDataChart.Refresh();
            }
        }

        /// <summary>
        /// Inverts the X mapping used by SetChartLineData. The result may be negative or past the
        /// end of the data, and callers check the range.
        /// </summary>
        public int FindDataPointFromX(double XPosition, string markName)
        {
            if (Project.Samples["_ANON"][markName].Parameters.Type != TestType.Linear)
            {
                // For non-linear tests the X axis already holds record numbers, so the value is
                // only truncated.
                return (int)XPosition;
            }
            else
            {
                // For linear tests the distance is measured from the lateral position of the first
                // record. For example, with a first record at 2.0 mm, a cursor at 7.25 mm and 20
                // points per mm, the index is (int)(5.25 × 20 + 0.5) = 105.
                double normalizedXPosition = XPosition - Project.Samples["_ANON"][markName].Data[0].Raw.Virtual.LateralPositionMm;
                double pointsPerMm = 0;
                // When the velocity is not positive, PointsPerMm is not used and a fixed 10 points
                // per mm is applied.
                if (Project.Samples["_ANON"][markName].Parameters.VelocityMmPerS > 0)
                {
                    pointsPerMm = Project.Samples["_ANON"][markName].Parameters.PointsPerMm;
                }
                else if (Project.Samples["_ANON"][markName].Parameters.Type == TestType.Linear)
                {
                    pointsPerMm = 10;
                }
                else
                {
                    pointsPerMm = 1.0;
                }
                // Adding 0.5 before the int cast rounds non-negative positions to the nearest
                // record.
                int position = (int)((normalizedXPosition * pointsPerMm) + 0.5);
                return position;
            }

        }

        /// <summary>
        /// Called from the chart mouse-move handler with the cursor's X value. It updates the
        /// readouts, raises ChartPositionChanged, and redraws both comparator markers.
        /// </summary>
        public void SetLineElement(double XPosition)
        {
            //Store X position for later drawing defer
            ComparatorXPosition = XPosition;

            // find position in scratch
            int dataPointPosition = FindDataPointFromX(XPosition, CurrentMark);
            ChartPositionChanged(dataPointPosition);

            distanceMm.Text = String.Format("{0:0.00}", XPosition);
            dataPoint.Text = String.Format("{0:0}", dataPointPosition);

            // An index outside the data leaves the previous readouts in place, but the comparator
            // line is still moved below.
            if (dataPointPosition >= 0 && dataPointPosition < Project.Samples["_ANON"][CurrentMark].Data.Count)
            {
                // Single mode fills the side-panel labels for the current mark. Depth is shown
                // without decimals.
                if (ViewMode == DataViewMode.SingleFile)
                {
                    normalLoadRead.Text = String.Format("{0:0.00}", Project.Samples["_ANON"][CurrentMark].Data[dataPointPosition].Scaled.NormalLoad);
                    tangentialLoadRead.Text = String.Format("{0:0.00}", Project.Samples["_ANON"][CurrentMark].Data[dataPointPosition].Scaled.TangentionalLoad);
                    lateralPositionRead.Text = String.Format("{0:0.00}", Project.Samples["_ANON"][CurrentMark].Data[dataPointPosition].Scaled.LateralPosition);
                    depthRead.Text = String.Format("{0:0}", Project.Samples["_ANON"][CurrentMark].Data[dataPointPosition].Scaled.Depth);
                    scofRead.Text = String.Format("{0:0.00}", Project.Samples["_ANON"][CurrentMark].Data[dataPointPosition].Raw.Virtual.SCoF);

                    contrastRead.Text = String.Format("{0:0.00}", Project.Samples["_ANON"][CurrentMark].Data[dataPointPosition].Raw.Virtual.Contrast);

                }
                else if (ViewMode == DataViewMode.CompareFiles)
                {
                    // In compare mode the side labels are blanked, and values go into the Value
                    // column of each selected mark instead.
                    normalLoadRead.Text = "";
                    tangentialLoadRead.Text = "";
                    lateralPositionRead.Text = "";
                    depthRead.Text = "";
                    scofRead.Text = "";
                    contrastRead.Text = "";

                    // Single requires exactly one checked box. In compare mode
                    // CheckBoxLikeRadioButtons guarantees this.
                    var onlyCheckBoxChecked = CheckBoxStatus.Single(v => v.Value.AssociatedCheckBox.Checked);
                    foreach (ListViewItem lvi in listViewMarks.SelectedItems)
                    {
                        // Each mark gets its own index, because marks can differ in start position
                        // and sampling density.
                        dataPointPosition = FindDataPointFromX(XPosition, lvi.Text);
                        if (dataPointPosition >= 0 && dataPointPosition < Project.Samples["_ANON"][lvi.Text].Data.Count)
                        {
                            switch (onlyCheckBoxChecked.Key)
                            {
                                case "Normal Load":
                                    // SubItems[1] is the Value column. SetMarkList and
                                    // OpenScratchProjectFile create each item with two empty
                                    // subitems so this index exists.
                                    listViewMarks.Items[lvi.Index].SubItems[1].Text = String.Format("{0:0.00}", Project.Samples["_ANON"][lvi.Text].Data[dataPointPosition].Scaled.NormalLoad);
                                    break;
                                case "Tangential Load":
                                    listViewMarks.Items[lvi.Index].SubItems[1].Text = String.Format("{0:0.00}", Project.Samples["_ANON"][lvi.Text].Data[dataPointPosition].Scaled.TangentionalLoad);
                                    break;
                                case "Depth":
                                    listViewMarks.Items[lvi.Index].SubItems[1].Text = String.Format("{0:0.00}", Project.Samples["_ANON"][lvi.Text].Data[dataPointPosition].Scaled.Depth);
                                    break;
                                case "Lateral Position":
                                    listViewMarks.Items[lvi.Index].SubItems[1].Text = String.Format("{0:0.00}", Project.Samples["_ANON"][lvi.Text].Data[dataPointPosition].Scaled.LateralPosition);
                                    break;
                                case "SCoF":
                                    listViewMarks.Items[lvi.Index].SubItems[1].Text = String.Format("{0:0.00}", Project.Samples["_ANON"][lvi.Text].Data[dataPointPosition].Raw.Virtual.SCoF);
                                    break;
                                case "Contrast":
                                    listViewMarks.Items[lvi.Index].SubItems[1].Text = String.Format("{0:0.00}", Project.Samples["_ANON"][lvi.Text].Data[dataPointPosition].Raw.Virtual.Contrast);
                                    break;
                                default:
                                    // unknown
                                    break;
                            }
                        }
                    }
                    listViewMarks.Refresh();
                }
            }

            if (ShowComparator)
            {
                if (zedGraphDataChart != null && zedGraphDataChart.GraphPane != null)
                {
                    // The old line is removed before the new one is added, so at most one
                    // comparator stays on the pane.
                    if (ComparatorLine != null)
                    {
                        zedGraphDataChart.GraphPane.GraphObjList.Remove(ComparatorLine);
                        ComparatorLine = null;
                    }
                    // The line spans the Y scale as it is now. After a rescale it only fits again
                    // on the next mouse move.
                    ComparatorLine = new LineObj(XPosition, zedGraphDataChart.GraphPane.YAxis.Scale.Min, XPosition, zedGraphDataChart.GraphPane.YAxis.Scale.Max);
                    zedGraphDataChart.GraphPane.GraphObjList.Add(ComparatorLine);

                    zedGraphDataChart.Refresh();

                    // Repainting the picture box runs DrawMarkComparator with the
                    // ComparatorXPosition stored above.
                    pictureBoxMarkImage.Refresh();
                }
            }
            else
            {
                if (zedGraphDataChart.GraphPane != null)
                {
                    if (ComparatorLine != null)
                    {
                        if (zedGraphDataChart.GraphPane.GraphObjList.Contains(ComparatorLine))
                        {
                            zedGraphDataChart.GraphPane.GraphObjList.Remove(ComparatorLine);
                            zedGraphDataChart.Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the selected analysis region and its start and end points on the current mark. A
        /// zero Dpmm falls back to the default dpmm used elsewhere in this class.
        /// </summary>
        public void SetMarkImage(String MarkName, Image img, float Dpmm, Point start, Point end)
        {
            // propogate to outward
            if (MarkName != CurrentMark) Console.WriteLine("smi: " + MarkName + " != " + CurrentMark);
            Project.Samples["_ANON"][CurrentMark].Parameters.Mark.SourceImageDpmm = Dpmm == 0 ? 11.8110236 : Dpmm;
            Project.Samples["_ANON"][CurrentMark].Parameters.Mark.AnalysisRegion = img;
            Project.Samples["_ANON"][CurrentMark].Parameters.Mark.Start = start;
            Project.Samples["_ANON"][CurrentMark].Parameters.Mark.End = end;
            // RotateFlip changes the image object in place, so the Image stored as AnalysisRegion
            // above is rotated too.
            img.RotateFlip(RotateFlipType.Rotate180FlipNone);
            pictureBoxMarkImage.Image = img;
            pictureBoxMarkImage.Refresh();
        }

        /// <summary>
        /// Draws the chart cursor position onto the mark image in the picture box's Paint handler.
        /// </summary>
        public void DrawMarkComparator(Graphics graphics)
        {
            try
            {
                int pixel = 0;
                lock (Project)
                {
                    if (Project.Samples["_ANON"] != null && CurrentMark != null && Project.Samples["_ANON"].Count > 0)
                    {
                        // The dpmm factors cancel, giving (2 + X) × width / (4 + LengthMm), which
                        // maps −2 mm to pixel 0 and LengthMm + 2 mm to the right edge. For
                        // example, a length of 20 mm, a width of 855 and X = 10 give 12 × 855 / 24
                        // = 427.5, drawn at 427.
                        pixel = (int)((2 + ComparatorXPosition) * Project.Samples["_ANON"][CurrentMark].Parameters.Mark.SourceImageDpmm *
                            (pictureBoxMarkImage.Size.Width / (Project.Samples["_ANON"][CurrentMark].Parameters.Mark.SourceImageDpmm * (4 + Project.Samples["_ANON"][CurrentMark].Parameters.Mark.LengthMm))));
                        // Positions outside the image, including those from record-number axes,
                        // are skipped.
                        if (pixel >= 0 && pixel <= pictureBoxMarkImage.ClientSize.Width)
                            using (Pen pen = new Pen(Color.Yellow, 1.5f))
                                graphics.DrawLine(pen, new Point(pixel, 0), new Point(pixel, pictureBoxMarkImage.ClientSize.Height));
                    }
                }
            } catch(Exception) { Console.WriteLine(""); }

        }

        /// <summary>
        /// Rebuilds the six point lists for one mark. It must run after the mark's data is loaded
        /// or smoothed and before SelectMark or SelectMarks plot it.
        /// </summary>
        public void SetChartLineData(string fname)
        {
            // The old entry is removed first so the Add at the end cannot fail on a duplicate key.
            if (ChartLineData.ContainsKey(fname))
                ChartLineData.Remove(fname);

            Dictionary<string, PointPairList> dat = new Dictionary<string, PointPairList>();
            dat.Add("Tangential Load", new PointPairList());
            dat.Add("Normal Load", new PointPairList());
            dat.Add("Lateral Position", new PointPairList());
            dat.Add("Depth", new PointPairList());
            dat.Add("SCoF", new PointPairList());
            dat.Add("Contrast", new PointPairList());

            // X is the lateral position in mm for a linear test whose scratch was found, otherwise
            // the record number, as SelectMark scales the axis. The same choice applies to every
            // series below.
            bool xInMm = Project.Samples["_ANON"][fname].ScratchFound && Project.Samples["_ANON"][fname].Parameters.Type == TestType.Linear;
            // Adds one point per record to each series. SCoF and Contrast come from the raw
            // virtual channels, the rest from scaled values.
            foreach (SensorSet samp in Project.Samples["_ANON"][fname].Data)
            {
                dat["Tangential Load"].Add(new PointPair(xInMm ? samp.Raw.Virtual.LateralPositionMm : samp.Raw.Virtual.Record, samp.Scaled.TangentionalLoad));
                dat["Normal Load"].Add(new PointPair(xInMm ? samp.Raw.Virtual.LateralPositionMm : samp.Raw.Virtual.Record, samp.Scaled.NormalLoad));
                dat["Lateral Position"].Add(new PointPair(xInMm ? samp.Raw.Virtual.LateralPositionMm : samp.Raw.Virtual.Record, samp.Scaled.LateralPosition));
                dat["Depth"].Add(new PointPair(xInMm ? samp.Raw.Virtual.LateralPositionMm : samp.Raw.Virtual.Record, samp.Scaled.Depth));
                dat["SCoF"].Add(new PointPair(xInMm ? samp.Raw.Virtual.LateralPositionMm : samp.Raw.Virtual.Record, samp.Raw.Virtual.SCoF));
                dat["Contrast"].Add(new PointPair(xInMm ? samp.Raw.Virtual.LateralPositionMm : samp.Raw.Virtual.Record, samp.Raw.Virtual.Contrast));
            }

            ChartLineData.Add(fname, dat);
        }

        /// <summary>
        /// Removes a mark from the project and the list under the project lock. SelectMark(null)
        /// then shows the first remaining mark or clears the chart, and the title is updated. The
        /// mark's ChartLineData entry remains until SetChartLineData replaces it on reopen.
        /// </summary>
        private void _CloseFile(string FileName)
        {
            lock (Project)
            {
                if (Project.Samples["_ANON"].ContainsKey(FileName))
                    Project.Samples["_ANON"].Remove(FileName);
                if (listViewMarks.FindItemWithText(FileName) != null)
                    listViewMarks.Items.RemoveAt(listViewMarks.FindItemWithText(FileName).Index);
                SelectMark(null);
                listViewMarks.Refresh();
                SetMarkContextualInformation();
            }
        }

        private void CloseProject()
        {
            // The keys are copied into a list first, because _CloseFile removes entries and the
            // dictionary cannot be changed while it is being enumerated.
            var keyList =  Project.Samples["_ANON"].Select(d => d.Key).ToList();
            foreach (var markToClose in keyList)
            {
                _CloseFile(markToClose);
            }
            pictureBoxMarkImage.Image = null;
            // The end state is a fresh anonymous project with no project file attached.
            Project = new TestProject();
            InitAnonymousProject();
            FromProjectFile = false;
            ProjectFileName = null;
            CurrentMark = null;
            // An empty DataFile tells listeners that no mark is shown any more.
            MarkChosen(false, false, null, new DataFile());
        }

        /// <summary>
        /// Runs only while the list has a selection. The name passed in need not be the selected
        /// item.
        /// </summary>
        private void CloseFile(string FileName)
        {
            if (listViewMarks.SelectedItems.Count > 0)
            {
                _CloseFile(FileName);
                
            }
        }

        /// <summary>
        /// The group must be non-empty and must already hold scratchName, or the indexer throws
        /// KeyNotFoundException. The given data replaces the entry only when the existing one
        /// reports DataLoaded false.
        /// </summary>
        public void _OpenScratchDataFile(string scratchName, DataFile scratchData)
        {
            if (Project.Samples["_ANON"] != null && Project.Samples["_ANON"].Count > 0)
            {
                if (!Project.Samples["_ANON"][scratchName].DataLoaded)
                    Project.Samples["_ANON"][scratchName] = scratchData;
                Project.Samples["_ANON"][scratchName].Parameters.Name = scratchName;

                SetChartLineData(scratchName);
                // Because MarkSelected is not touched, the chart is not rebuilt here. The
                // following SetMarkList selects the mark in the list, and the selection handler
                // draws it.
                _CurrentMark = scratchName; // set without side-effect
                SetMarkContextualInformation();

            }
        }
        /// <summary>
        /// The mark key is SampleName followed by the file name without folder or extension; for
        /// example, "S1_" and "C:\data\mark07.csv" give "S1_mark07". The entry must already exist,
        /// added by format detection, and is parsed only if it has no data yet.
        /// </summary>
        public void _OpenScratchDataFile(string FileName, string SampleName = "")
        {
            // make a "sample name" object to group Marks together from one sample
            string scratchName = SampleName + Path.GetFileNameWithoutExtension(FileName);
            // An empty group means format detection registered nothing for this file, so the user
            // gets the format warning.
            if (Project.Samples["_ANON"] != null && Project.Samples["_ANON"].Count > 0)
            {
                if (!Project.Samples["_ANON"][scratchName].DataLoaded)
                    Project.Samples["_ANON"][scratchName].ReadFile(FileName);
                Project.Samples["_ANON"][scratchName].Parameters.Name = scratchName;

                SetChartLineData(scratchName);
                _CurrentMark = scratchName; // set without side-effect
                SetMarkContextualInformation();

            }
            else
                MessageBox.Show("The file format could not be recognized.  The file was not opened", "Error opening file", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The whole path is passed on, so a mark not yet loaded is read from its own folder;
        /// _OpenScratchDataFile strips the folder and extension again to get the key scratchName.
        /// </summary>
        public void OpenScratchDataFile(DataFile sdf, string SampleName = "")
        {
            // The key is built the same way as in _OpenScratchDataFile so that the entry added
            // below is the one read there.
            string scratchName = SampleName + Path.GetFileNameWithoutExtension(sdf.DiskPath);
            CloseFile(scratchName);
            // Add throws ArgumentException if a mark of this name is still present, which happens
            // when CloseFile skipped it because nothing was selected.
            Project.Samples["_ANON"].Add(scratchName, sdf);
            _OpenScratchDataFile(sdf.DiskPath, SampleName);

            SetMarkList();

        }

        public void OpenScratchProjectFile(string FileName)
        {
            // Replaces the whole model with the deserialized project, so earlier marks are dropped
            // rather than merged.
            Project = TestProject.Deserialize(FileName);

            listViewMarks.Items.Clear();
            foreach (var samp in Project.Samples["_ANON"])
            {
                var lvi = new ListViewItem(samp.Key);
                lvi.SubItems.Add("");
                lvi.SubItems.Add("");

                listViewMarks.Items.Add(lvi);

                // Chart data is built for every mark up front, because SelectMark and SelectMarks
                // only read ChartLineData.
                SetChartLineData(samp.Key);
                
                if (Project.Samples["_ANON"][samp.Key].Parameters.Mark.SourceImageDpmm == 0)
                {
                    Project.Samples["_ANON"][samp.Key].Parameters.Mark.SourceImageDpmm = 11.8110236; //300dpi per image / mm in inch
                }
            }
            listViewMarks.Refresh();


            FromProjectFile = true;
            ProjectFileName = FileName;
            SetMarkContextualInformation();
            // With marks present this shows the first list item, which is the alphabetically first
            // mark.
            SelectMark(null);
        }

        /// <summary>
        /// Gives a title such as "Data Viewer - C:\p.sp5: mark07", or "[None]" in place of the path
        /// when no project file is attached. The status bar repeats it.
        /// </summary>
        public void SetMarkContextualInformation()
        {
            this.Text = "Data Viewer - " + (FromProjectFile ? ProjectFileName : "[None]") + ": " + CurrentMark;
            toolStripStatusLabelCurrentMark.Text = this.Text;
        }

        /// <summary>
        /// Detects the file's format, registers a matching parser object under the file name, reads
        /// the file, and refreshes the mark list.
        /// </summary>
        public void OpenScratchDataFile(string FileName)
        {
            lock (Project)
            {
                try
                {
                    KatoFile = new Kato();
                    Scratch3File = new Scratch3();
                    Scratch4File = new Scratch4();
                    Scratch5File = new Scratch5();

                    string scratchName = Path.GetFileNameWithoutExtension(FileName);
                    // Any mark already open under the same name is closed first, so reopening a
                    // file replaces it.
                    _CloseFile(scratchName);
                    // The first parser whose CheckFormat accepts the file wins, tried in the order
                    // Kato, Scratch3, Scratch4, Scratch5. If none accepts it, nothing is added.
                    if (KatoFile.CheckFormat(FileName))
                        Project.Samples["_ANON"].Add(scratchName, KatoFile);
                    else if (Scratch3File.CheckFormat(FileName))
                        Project.Samples["_ANON"].Add(scratchName, Scratch3File);
                    else if (Scratch4File.CheckFormat(FileName))
                        Project.Samples["_ANON"].Add(scratchName, Scratch4File);
                    else if (Scratch5File.CheckFormat(FileName))
                        Project.Samples["_ANON"].Add(scratchName, Scratch5File);
                    
                    _OpenScratchDataFile(FileName);
                }
                catch (Exception)
                {
                    // Any exception from detection, reading or chart building ends here as one
                    // generic message.
                    MessageBox.Show("There was an error opening the file.", "Error opening file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Runs after a failure too, so the list always reflects the group's current content.
            SetMarkList();
        }

        /// <summary>
        /// Smooths the current mark's data in place, rebuilds its point lists, and re-selects the
        /// mark so the curves are rebuilt from the new lists.
        /// </summary>
        private void SmoothData(double[] parameters)
        {
            Project.Samples["_ANON"][CurrentMark].Smooth(DataSmoothing.MovingAverage, parameters);
            SetChartLineData(CurrentMark);
            SelectMark(CurrentMark);
        }

        /// <summary>
        /// Rebuilds the list from the group and re-selects MarkName, defaulting to the current
        /// mark, or the first item if that name is absent. Selecting an item raises
        /// SelectedIndexChanged, which redraws the chart.
        /// </summary>
        private void SetMarkList(string MarkName = null)
        {
            if (MarkName == null)
                MarkName = CurrentMark;
            lock (Project.Samples["_ANON"])
            {
                listViewMarks.Items.Clear();
                if (Project.Samples["_ANON"] != null && Project.Samples["_ANON"].Count > 0)
                {
                    foreach (var df in Project.Samples["_ANON"])
                    {
                        ListViewItem lvi = new ListViewItem(df.Key);
                        lvi.SubItems.Add("");
                        lvi.SubItems.Add("");

                        listViewMarks.Items.Add(lvi);
                    }
                    listViewMarks.Refresh();
                    if (MarkName == null || listViewMarks.FindItemWithText(MarkName) == null)
                    {
                        listViewMarks.Focus();
                        listViewMarks.Items[0].Selected = true;
                    }
                    else
                    {
                        listViewMarks.Focus();
                        listViewMarks.Items[listViewMarks.FindItemWithText(MarkName).Index].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Compare mode plots one series only, so the chosen box is checked and all others are
        /// cleared. A null choice only switches back to single mode and leaves the boxes as they
        /// are.
        /// </summary>
        private void CheckBoxLikeRadioButtons(string lineSelected)
        {
            if (lineSelected == null)
            {
                ViewMode = DataViewMode.SingleFile;
            }
            else
            {
                foreach (KeyValuePair<String, CheckBoxSelections> kvp in CheckBoxStatus)
                {
                    kvp.Value.AssociatedCheckBox.Checked = false;
                }
                CheckBoxStatus[lineSelected].AssociatedCheckBox.Checked = true;
            }
        }

        /// <summary>
        /// Returns the lowest Y among points whose X lies from 0 to the current mark's LengthMm.
        /// Double.MaxValue means no point qualified.
        /// </summary>
        private double FindMin(LineItem line)
        {
            double min = Double.MaxValue;
            for (int i = 0; i < line.Points.Count; i++)
            {
                if (line.Points[i].Y < min && line.Points[i].X >= 0 && line.Points[i].X <= Project.Samples["_ANON"][CurrentMark].Parameters.Mark.LengthMm)
                {
                    min = line.Points[i].Y;
                }
            }
            return min;
        }

        /// <summary>
        /// Returns the highest Y in the same X window as FindMin. Double.MinValue means no point
        /// qualified.
        /// </summary>
        private double FindMax(LineItem line)
        {
            double max = Double.MinValue;
            for (int i = 0; i < line.Points.Count; i++)
            {
                if (line.Points[i].Y > max && line.Points[i].X >= 0 && line.Points[i].X <= Project.Samples["_ANON"][CurrentMark].Parameters.Mark.LengthMm)
                {
                    max = line.Points[i].Y;
                }
            }
            return max;
        }

        /// <summary>
        /// SelectMark calls this with no argument to apply check-box visibility. The check-box
        /// handlers pass their series name.
        /// </summary>
        private void ConfigureVisibleLines(string lineSelected = null)
        {
            if(ViewMode == DataViewMode.SingleFile)
            {
                // The Value column is blanked so compare-mode readings do not linger in single
                // mode.
                foreach(ListViewItem lvi in listViewMarks.Items)
                    lvi.SubItems[1].Text = "";
                // ChartLines holds the six named series only after SelectMark. The count check
                // skips the toggles while it holds fewer entries.
                if (ChartLines.Count > 4)
                {
                    ChartLines["Tangential Load"].IsVisible = checkBoxTangentialLoad.Checked;
                    ChartLines["Normal Load"].IsVisible = checkBoxNormalLoad.Checked;
                    ChartLines["Lateral Position"].IsVisible = checkBoxLateralPosition.Checked;
                    ChartLines["Depth"].IsVisible = checkBoxDepth.Checked;
                    ChartLines["SCoF"].IsVisible = checkBoxSCoF.Checked;
                    ChartLines["Contrast"].IsVisible = checkBoxContrast.Checked;
                }

            }
            else if(ViewMode == DataViewMode.CompareFiles)
            {
                // The clicked series becomes the only checked one, and the compare chart is
                // rebuilt for all selected marks.
                CheckBoxLikeRadioButtons(lineSelected);
                var list = new List<string>();
                foreach(var s in listViewMarks.SelectedItems)
                    list.Add(((ListViewItem)s).Text);
                SelectMarks(lineSelected, list.ToArray());
            }
            zedGraphDataChart.GraphPane.AxisChange();
            zedGraphDataChart.Refresh();
        }

        /// <summary>
        /// Writes only the current mark's data to CSV, and only while a mark is selected.
        /// </summary>
        private void SaveCurrentScratchAsCsv()
        {
            if (MarkSelected)
            {
                SaveFileDialog sf = new SaveFileDialog();
                sf.Title = "Save Raw Data as CSV";
                sf.Filter = "Scratch Files (*.csv)|*.csv";
                if (DialogResult.OK == sf.ShowDialog())
                {
                    Project.Samples["_ANON"][CurrentMark].DumpCsv(sf.FileName);
                }
            }
        }

        /// <summary>
        /// Serializes the whole project. From then on the window title shows this path and Close
        /// closes everything.
        /// </summary>
        private void SaveCurrentScratchAs(string FileName)
        {
            Project.Serialize(FileName);
            ProjectFileName = FileName;
            FromProjectFile = true;
        }

        /// <summary>
        /// Enables the four Tools entries that act on one mark. They are disabled in compare mode
        /// and when no mark is selected.
        /// </summary>
        private void EnableMarkActions(bool Enabled)
        {
            smoothingToolStripMenuItem.Enabled = Enabled;
            lookupToolStripMenuItem.Enabled = Enabled;
            testInformationToolStripMenuItem.Enabled = Enabled;
            addImageToolStripMenuItem.Enabled = Enabled;
        }

        /// <summary>
        /// Plots one series, named by lineType, for several marks. A null lineType returns to
        /// single mode, and a null mark array shows the first list item instead.
        /// </summary>
        private void SelectMarks(string lineType, string[] Marks)
        {
            if (lineType == null)
            {
                ViewMode = DataViewMode.SingleFile;
            }
            else
            {
                if (Marks == null)
                {
                    if (Project.Samples["_ANON"].Count > 0 && listViewMarks.Items.Count > 0)
                        SelectMark(listViewMarks.Items[0].Text);
                }
                else
                {
                    EnableMarkActions(false);

                    ChartLines.Clear();
                    zedGraphDataChart.GraphPane.CurveList.Clear();
                    zedGraphDataChart.GraphPane.AxisChange();
                    zedGraphDataChart.Refresh();

                    zedGraphDataChart.GraphPane.Title.IsVisible = true;
                    zedGraphDataChart.GraphPane.Title.Text = String.Join(", ", Marks);

                    zedGraphDataChart.GraphPane.CurveList.Clear();
                    ChartLines.Clear();

                    CheckBoxLikeRadioButtons(lineType);

                    Color c = CheckBoxStatus[lineType].Color;
                    // Integer division spreads the alpha values. With 3 marks, step is 192 / 3 =
                    // 64. The first curve keeps the base colour's alpha, the second gets 127 and
                    // the third 191.
                    var step = (255 - 63) / Marks.Count();
                    var diff = 63 + step;

                    foreach (string mark in Marks)
                    {
                        // In compare mode ChartLines is keyed by mark name, not by series name.
                        ChartLines.Add(mark, zedGraphDataChart.GraphPane.AddCurve(mark, ChartLineData[mark][lineType], c, SymbolType.None));

                        c = Color.FromArgb(diff, c);
                        diff += step;

                        ChartLines[mark].IsVisible = true;
                    }
                    zedGraphDataChart.GraphPane.XAxis.Scale.Min = -10;
                    // The X range follows the first mark only. A linear test runs to 1.1 ×
                    // LengthMm (50 mm gives 55); any other type runs to the last record number.
                    zedGraphDataChart.GraphPane.XAxis.Scale.Max = Project.Samples["_ANON"][Marks[0]].Parameters.Type == TestType.Linear ? Project.Samples["_ANON"][Marks[0]].Parameters.Mark.LengthMm * 1.1 : Project.Samples["_ANON"][Marks[0]].Data.Last().Raw.Virtual.Record;
                    zedGraphDataChart.GraphPane.XAxis.Scale.MajorStep = 10;

                    zedGraphDataChart.GraphPane.AxisChange();

                    zedGraphDataChart.GraphPane.Legend.FontSpec.Size = 10f;
                    zedGraphDataChart.GraphPane.XAxis.Scale.FontSpec.Size = 10f;
                    zedGraphDataChart.GraphPane.YAxis.Scale.FontSpec.Size = 10f;
                    zedGraphDataChart.GraphPane.XAxis.Title.FontSpec.Size = 11f;

                    zedGraphDataChart.Refresh();
                }
            }
            
        }

        /// <summary>
        /// The curves currently on the pane, keyed by series name in single mode or by mark name in
        /// compare mode.
        /// </summary>
        public Dictionary<String, LineItem> ChartLines;
        /// <summary>
        /// Maps each mark to its series names and their point lists. These are built once per open
        /// or smooth and reused by both view modes.
        /// </summary>
        public Dictionary<String, Dictionary<String, PointPairList>> ChartLineData;

        private void SelectMark(string Mark = null)
        {
            // With no name given, the first list item is chosen. The list sorts ascending, so this
            // is the alphabetically first mark. With no mark left, the current mark and the chart
            // are cleared.
            if (Mark == null && Project.Samples["_ANON"].Count > 0)
            {
                if (listViewMarks.Items.Count > 0)
                    SelectMark(listViewMarks.Items[0].Text);
            }
            else if (!(Project.Samples["_ANON"].Count > 0))
            {
                CurrentMark = null;
                EnableMarkActions(false);

                ChartLines.Clear();
                zedGraphDataChart.GraphPane.Title.Text = ""; 
                zedGraphDataChart.GraphPane.CurveList.Clear();
                zedGraphDataChart.GraphPane.AxisChange();
                zedGraphDataChart.Refresh();
            }
            else
            {
                // select valid mark
                _MarkSelected = false;
                lock (Project.Samples["_ANON"])
                {
                    // mark exists in samples?
                    if (Mark != null)
                        _MarkSelected = Project.Samples["_ANON"].ContainsKey(Mark);
                }

                if (MarkSelected)
                {
                    // The previous mark is kept so listeners can be told whether both marks share
                    // one source image.
                    var lastMark = CurrentMark;
                    CurrentMark = Mark;

                    zedGraphDataChart.GraphPane.Title.IsVisible = true;
                    zedGraphDataChart.GraphPane.Title.Text = CurrentMark;

                    zedGraphDataChart.GraphPane.CurveList.Clear();
                    ChartLines.Clear();
                    ChartLines.Add("Tangential Load", zedGraphDataChart.GraphPane.AddCurve("Tangential Load", ChartLineData[Mark]["Tangential Load"], Color.DarkRed, SymbolType.None));
                    ChartLines.Add("Normal Load", zedGraphDataChart.GraphPane.AddCurve("Normal Load", ChartLineData[Mark]["Normal Load"], Color.DarkSlateBlue, SymbolType.None));
                    ChartLines.Add("Lateral Position", zedGraphDataChart.GraphPane.AddCurve("Lateral Position", ChartLineData[Mark]["Lateral Position"], Color.FromArgb(100, 100, 100), SymbolType.None));
                    ChartLines.Add("Depth", zedGraphDataChart.GraphPane.AddCurve("Depth", ChartLineData[Mark]["Depth"], Color.ForestGreen, SymbolType.None));
                    ChartLines.Add("SCoF", zedGraphDataChart.GraphPane.AddCurve("SCoF", ChartLineData[Mark]["SCoF"], Color.Purple, SymbolType.None));
                    ChartLines.Add("Contrast", zedGraphDataChart.GraphPane.AddCurve("Contrast", ChartLineData[Mark]["Contrast"], Color.Teal, SymbolType.None));

                    // This matches the X choice in SetChartLineData. Linear tests with a found
                    // scratch use mm from −10 to 1.1 × LengthMm. All others use records, with 20
                    // major steps; 400 records give a step of 20.
                    if (Project.Samples["_ANON"][Mark].ScratchFound && Project.Samples["_ANON"][Mark].Parameters.Type == TestType.Linear)
                    {
                        zedGraphDataChart.GraphPane.XAxis.Scale.Min = -10;
                        zedGraphDataChart.GraphPane.XAxis.Scale.Max = Project.Samples["_ANON"][Mark].Parameters.Mark.LengthMm * 1.1;
                        zedGraphDataChart.GraphPane.XAxis.Scale.MajorStep = 10;
                    }
                    else
                    {
                        zedGraphDataChart.GraphPane.XAxis.Scale.Min = 0;
                        zedGraphDataChart.GraphPane.XAxis.Scale.Max = Project.Samples["_ANON"][Mark].Data.Count;
                        zedGraphDataChart.GraphPane.XAxis.Scale.MajorStep = Project.Samples["_ANON"][Mark].Data.Count / 20.0;
                    }


                    // Applies the check boxes to the six new curves. Without this call, every
                    // curve would stay visible.
                    ConfigureVisibleLines();
                    MarkChosen(Project.MarkSampleImages.ContainsKey(CurrentMark), Project.MarkSampleImages.IsSameValue(lastMark, CurrentMark), Project.MarkSampleImages.ContainsKey(CurrentMark) ? Project.MarkSampleImages[CurrentMark] : null , Project.Samples["_ANON"][Mark] );
                    SetMarkContextualInformation();

                    pictureBoxMarkImage.Image = Project.Samples["_ANON"][Mark].Parameters.Mark.AnalysisRegion;
                    zedGraphDataChart.GraphPane.AxisChange();

                    zedGraphDataChart.GraphPane.Legend.FontSpec.Size = 10f;
                    zedGraphDataChart.GraphPane.XAxis.Scale.FontSpec.Size = 10f;
                    zedGraphDataChart.GraphPane.YAxis.Scale.FontSpec.Size = 10f;
                    zedGraphDataChart.GraphPane.XAxis.Title.FontSpec.Size = 11f;

                    zedGraphDataChart.Refresh();

                    // Summary SCoF statistics for the whole mark, shown to three decimals.
                    scofMean.Text = String.Format("{0:0.000}", Project.Samples["_ANON"][Mark].CalculateScofMean());
                    scofStdDev.Text = String.Format("{0:0.000}", Project.Samples["_ANON"][Mark].CalculateScofStdDev(Project.Samples["_ANON"][Mark].CalculateScofMean()));

                    //Display when the Normal Load reaches all incident light is be reflected
                    labelNormalLoadAtVisibility.Text = String.Format("{0:0.000}", Project.Samples["_ANON"][Mark]?.NormalLoadAtVisibility);

                    //Display the acquired image
                    pictureBoxMarkImage.Image = Project.Samples["_ANON"][Mark]?.AnalyzedRegion;

                    // Mark actions are enabled only once the chart and panels show the new mark.
                    EnableMarkActions(true);
                }
                else
                {
                    zedGraphDataChart.GraphPane.Title.IsVisible = false;
                    zedGraphDataChart.GraphPane.Title.Text = "";
                }
            }
        }

        private void SaveMarksAs()
        {

        }

        /// <summary>
        /// Styles the chart once: light grey major grid and ticks, no minor ticks, a white plot
        /// area and no Y title.
        /// </summary>
        private void ConfigureGraph()
        {
            GraphPane.Default.NearestTol = 5.0;

            zedGraphDataChart.IsShowPointValues = true;
            zedGraphDataChart.GraphPane.YAxis.Title.IsVisible = false;
            zedGraphDataChart.GraphPane.YAxis.Title.Text = "";

            zedGraphDataChart.GraphPane.YAxis.MajorGrid.Color = Color.FromArgb(220, 220, 220);
            zedGraphDataChart.GraphPane.XAxis.MajorGrid.Color = Color.FromArgb(220, 220, 220);

            zedGraphDataChart.GraphPane.XAxis.MajorTic.Color = Color.FromArgb(220, 220, 220);
            zedGraphDataChart.GraphPane.YAxis.MajorTic.Color = Color.FromArgb(220, 220, 220);
            zedGraphDataChart.GraphPane.XAxis.MinorTic.Size = 0F;
            zedGraphDataChart.GraphPane.YAxis.MinorTic.Size = 0F;

            zedGraphDataChart.GraphPane.YAxis.MajorGrid.IsVisible = true;
            zedGraphDataChart.GraphPane.XAxis.MajorGrid.IsVisible = true;

            zedGraphDataChart.GraphPane.YAxis.MajorGrid.DashOff = 0;
            zedGraphDataChart.GraphPane.XAxis.MajorGrid.DashOff = 0;

            zedGraphDataChart.GraphPane.XAxis.Scale.MajorStep = 10;

            zedGraphDataChart.GraphPane.XAxis.Title.Text = "Distance (mm)";
            zedGraphDataChart.GraphPane.Chart.Fill.Brush = new SolidBrush(Color.White);
            zedGraphDataChart.GraphPane.Chart.Border.Color = Color.FromArgb(80, 80, 80);
            zedGraphDataChart.GraphPane.Chart.Border.Width = 1.0f;
            zedGraphDataChart.GraphPane.CurveList.Clear();
        }
        /// <summary>
        /// A host-supplied loader that returns a project's marks keyed by name.
        /// </summary>
        public delegate Dictionary<String, DataFile> OpenScratchProjectDelegate(string FileName);
        /// <summary>
        /// Does nothing without a host delegate. Otherwise it resets the project and chart,
        /// installs the host's marks as the "_ANON" group, builds their chart data, and lets the
        /// list selection draw the first mark.
        /// </summary>
        public void OpenScratchProject(string FileName)
        {
            if (ScratchProjectOpened != null)
            {
                InitializeChart();
                Project.Samples["_ANON"] = ScratchProjectOpened(FileName);
                foreach (var samp in Project.Samples["_ANON"])
                    SetChartLineData(samp.Key);
                SetMarkList();
            }
        }
        public delegate void OpenVisualAnalysisProjectDelegate(string FileName);
        /// <summary>
        /// Runs the same sequence as OpenScratchProject, gated on the same delegate.
        /// </summary>
        public void OpenVisualAnalysisProject(string FileName)
        {
            if (ScratchProjectOpened != null)
            {
                InitializeChart();
                Project.Samples["_ANON"] = ScratchProjectOpened(FileName);
                foreach (var samp in Project.Samples["_ANON"])
                    SetChartLineData(samp.Key);
                SetMarkList();
            }
        }

        #region Form layout

        private IContainer components = null;

        private StatusStrip statusStrip;
        private MenuStrip menuStrip;
        private Panel dataValuesPanel;
        private GroupBox groupBoxDataValues;
        private ZedGraphControl graphPanel;
        private SplitContainer splitContainer1;
        /// <summary>
        /// The main chart. Its pane, curves and graph objects are rebuilt by SelectMark,
        /// SelectMarks and SetLineElement.
        /// </summary>
        private ZedGraphControl zedGraphDataChart;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem scratchDataFileToolStripMenuItem;
        private ToolStripMenuItem scratchProjectFileToolStripMenuItem;
        private ToolStripMenuItem visualAnalysisProjectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private GroupBox groupBoxMarks;
        /// <summary>
        /// Sorted ascending with Name and Value columns. The Value column is filled only in compare
        /// mode.
        /// </summary>
        private ListView listViewMarks;
        private CheckBox checkBoxSCoF;
        private CheckBox checkBoxLateralPosition;
        private CheckBox checkBoxDepth;
        private CheckBox checkBoxTangentialLoad;
        private CheckBox checkBoxNormalLoad;
        private System.Windows.Forms.Label contrastRead;
        private CheckBox checkBoxContrast;
        private System.Windows.Forms.Label scofRead;
        private System.Windows.Forms.Label lateralPositionRead;
        private System.Windows.Forms.Label depthRead;
        private System.Windows.Forms.Label tangentialLoadRead;
        private System.Windows.Forms.Label normalLoadRead;
        private ToolStripMenuItem exportAsToolStripMenuItem;
        private ToolStripMenuItem cSVToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem smoothingToolStripMenuItem;
        private ToolStripMenuItem lookupToolStripMenuItem;
        private ToolStripMenuItem testInformationToolStripMenuItem;
        private ToolStripMenuItem addImageToolStripMenuItem;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label dataPoint;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label distanceMm;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label scofStdDev;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label scofMean;
        /// <summary>
        /// The image is stretched to the box, which is the layout DrawMarkComparator's pixel
        /// mapping relies on.
        /// </summary>
        private PictureBox pictureBoxMarkImage;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabelCurrentMark;
        private ToolStripMenuItem imageToolStripMenuItem;
        private ToolStripMenuItem closeAllToolStripMenuItem1;
        private ColumnHeader MarkName;
        private ColumnHeader ScratchDataValue;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelNormalLoadAtVisibility;

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The check boxes are wired to Click rather than CheckedChanged, so
        /// setting Checked in code never re-enters ConfigureVisibleLines. The mark image stretches
        /// to fill the lower split panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataViewer));
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabelCurrentMark = new ToolStripStatusLabel();
            this.menuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.scratchDataFileToolStripMenuItem = new ToolStripMenuItem();
            this.scratchProjectFileToolStripMenuItem = new ToolStripMenuItem();
            this.visualAnalysisProjectToolStripMenuItem = new ToolStripMenuItem();
            this.imageToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.closeToolStripMenuItem = new ToolStripMenuItem();
            this.closeAllToolStripMenuItem1 = new ToolStripMenuItem();
            this.exportAsToolStripMenuItem = new ToolStripMenuItem();
            this.cSVToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.smoothingToolStripMenuItem = new ToolStripMenuItem();
            this.lookupToolStripMenuItem = new ToolStripMenuItem();
            this.testInformationToolStripMenuItem = new ToolStripMenuItem();
            this.addImageToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.dataValuesPanel = new Panel();
            this.groupBoxMarks = new GroupBox();
            this.listViewMarks = new ListView();
            this.MarkName = new ColumnHeader();
            this.ScratchDataValue = new ColumnHeader();
            this.groupBoxDataValues = new GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelNormalLoadAtVisibility = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dataPoint = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.distanceMm = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.scofStdDev = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.scofMean = new System.Windows.Forms.Label();
            this.contrastRead = new System.Windows.Forms.Label();
            this.checkBoxContrast = new CheckBox();
            this.scofRead = new System.Windows.Forms.Label();
            this.lateralPositionRead = new System.Windows.Forms.Label();
            this.depthRead = new System.Windows.Forms.Label();
            this.tangentialLoadRead = new System.Windows.Forms.Label();
            this.normalLoadRead = new System.Windows.Forms.Label();
            this.checkBoxSCoF = new CheckBox();
            this.checkBoxLateralPosition = new CheckBox();
            this.checkBoxDepth = new CheckBox();
            this.checkBoxTangentialLoad = new CheckBox();
            this.checkBoxNormalLoad = new CheckBox();
            this.splitContainer1 = new SplitContainer();
            this.zedGraphDataChart = new ZedGraphControl();
            this.pictureBoxMarkImage = new PictureBox();
            this.statusStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.dataValuesPanel.SuspendLayout();
            this.groupBoxMarks.SuspendLayout();
            this.groupBoxDataValues.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxMarkImage)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabelCurrentMark});
            this.statusStrip.Location = new Point(0, 616);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new Size(1073, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabelCurrentMark
            // 
            this.toolStripStatusLabelCurrentMark.Name = "toolStripStatusLabelCurrentMark";
            this.toolStripStatusLabelCurrentMark.Size = new Size(0, 17);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new Size(1073, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeToolStripMenuItem,
            this.closeAllToolStripMenuItem1,
            this.exportAsToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.scratchDataFileToolStripMenuItem,
            this.scratchProjectFileToolStripMenuItem,
            this.visualAnalysisProjectToolStripMenuItem,
            this.imageToolStripMenuItem});
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(180, 22);
            this.openToolStripMenuItem.Text = "Open";
            // 
            // scratchDataFileToolStripMenuItem
            // 
            this.scratchDataFileToolStripMenuItem.Name = "scratchDataFileToolStripMenuItem";
            this.scratchDataFileToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.scratchDataFileToolStripMenuItem.Size = new Size(237, 22);
            this.scratchDataFileToolStripMenuItem.Text = "Scratch Data File...";
            this.scratchDataFileToolStripMenuItem.Click += new EventHandler(this.scratchDataFileToolStripMenuItem_Click);
            // 
            // scratchProjectFileToolStripMenuItem
            // 
            this.scratchProjectFileToolStripMenuItem.Name = "scratchProjectFileToolStripMenuItem";
            this.scratchProjectFileToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Shift | Keys.O;
            this.scratchProjectFileToolStripMenuItem.Size = new Size(237, 22);
            this.scratchProjectFileToolStripMenuItem.Text = "Scratch Project...";
            this.scratchProjectFileToolStripMenuItem.Click += new EventHandler(this.scratchProjectFileToolStripMenuItem_Click);
            // 
            // visualAnalysisProjectToolStripMenuItem
            // 
            this.visualAnalysisProjectToolStripMenuItem.Name = "visualAnalysisProjectToolStripMenuItem";
            this.visualAnalysisProjectToolStripMenuItem.Size = new Size(237, 22);
            this.visualAnalysisProjectToolStripMenuItem.Text = "Visual Analysis Project...";
            this.visualAnalysisProjectToolStripMenuItem.Click += new EventHandler(this.visualAnalysisProjectToolStripMenuItem_Click);
            // 
            // imageToolStripMenuItem
            // 
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            this.imageToolStripMenuItem.Size = new Size(237, 22);
            this.imageToolStripMenuItem.Text = "Image";
            this.imageToolStripMenuItem.Click += new EventHandler(this.imageToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(177, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new Size(180, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // closeAllToolStripMenuItem1
            // 
            this.closeAllToolStripMenuItem1.Name = "closeAllToolStripMenuItem1";
            this.closeAllToolStripMenuItem1.Size = new Size(180, 22);
            this.closeAllToolStripMenuItem1.Text = "Close All";
            this.closeAllToolStripMenuItem1.Click += new EventHandler(this.closeAllToolStripMenuItem1_Click);
            // 
            // exportAsToolStripMenuItem
            // 
            this.exportAsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.cSVToolStripMenuItem});
            this.exportAsToolStripMenuItem.Name = "exportAsToolStripMenuItem";
            this.exportAsToolStripMenuItem.Size = new Size(180, 22);
            this.exportAsToolStripMenuItem.Text = "Export As ...";
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new Size(180, 22);
            this.cSVToolStripMenuItem.Text = "CSV";
            this.cSVToolStripMenuItem.Click += new EventHandler(this.cSVToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new Size(180, 22);
            this.saveAsToolStripMenuItem.Text = "Save As ...";
            this.saveAsToolStripMenuItem.Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(177, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.F4;
            this.exitToolStripMenuItem.Size = new Size(180, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.smoothingToolStripMenuItem,
            this.lookupToolStripMenuItem,
            this.testInformationToolStripMenuItem,
            this.addImageToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(46, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // smoothingToolStripMenuItem
            // 
            this.smoothingToolStripMenuItem.Enabled = false;
            this.smoothingToolStripMenuItem.Name = "smoothingToolStripMenuItem";
            this.smoothingToolStripMenuItem.Size = new Size(212, 22);
            this.smoothingToolStripMenuItem.Text = "Smoothing";
            this.smoothingToolStripMenuItem.Click += new EventHandler(this.smoothingToolStripMenuItem_Click);
            // 
            // lookupToolStripMenuItem
            // 
            this.lookupToolStripMenuItem.Enabled = false;
            this.lookupToolStripMenuItem.Name = "lookupToolStripMenuItem";
            this.lookupToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.L;
            this.lookupToolStripMenuItem.Size = new Size(212, 22);
            this.lookupToolStripMenuItem.Text = "Lookup Data Point";
            this.lookupToolStripMenuItem.Click += new EventHandler(this.lookupToolStripMenuItem_Click);
            // 
            // testInformationToolStripMenuItem
            // 
            this.testInformationToolStripMenuItem.Enabled = false;
            this.testInformationToolStripMenuItem.Name = "testInformationToolStripMenuItem";
            this.testInformationToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.I;
            this.testInformationToolStripMenuItem.Size = new Size(212, 22);
            this.testInformationToolStripMenuItem.Text = "Test Information";
            this.testInformationToolStripMenuItem.Click += new EventHandler(this.testInformationToolStripMenuItem_Click);
            // 
            // addImageToolStripMenuItem
            // 
            this.addImageToolStripMenuItem.Enabled = false;
            this.addImageToolStripMenuItem.Name = "addImageToolStripMenuItem";
            this.addImageToolStripMenuItem.Size = new Size(212, 22);
            this.addImageToolStripMenuItem.Text = "Select Mark Image";
            this.addImageToolStripMenuItem.Click += new EventHandler(this.addImageToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(52, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Visible = false;
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // dataValuesPanel
            // 
            this.dataValuesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.dataValuesPanel.Controls.Add(this.groupBoxMarks);
            this.dataValuesPanel.Controls.Add(this.groupBoxDataValues);
            this.dataValuesPanel.Location = new Point(0, 27);
            this.dataValuesPanel.Name = "dataValuesPanel";
            this.dataValuesPanel.Size = new Size(200, 586);
            this.dataValuesPanel.TabIndex = 2;
            // 
            // groupBoxMarks
            // 
            this.groupBoxMarks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxMarks.Controls.Add(this.listViewMarks);
            this.groupBoxMarks.Location = new Point(4, 283);
            this.groupBoxMarks.Name = "groupBoxMarks";
            this.groupBoxMarks.Size = new Size(193, 300);
            this.groupBoxMarks.TabIndex = 1;
            this.groupBoxMarks.TabStop = false;
            this.groupBoxMarks.Text = "Marks";
            // 
            // listViewMarks
            // 
            this.listViewMarks.Activation = ItemActivation.OneClick;
            this.listViewMarks.Alignment = ListViewAlignment.Left;
            this.listViewMarks.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listViewMarks.AutoArrange = false;
            this.listViewMarks.Columns.AddRange(new ColumnHeader[] {
            this.MarkName,
            this.ScratchDataValue});
            this.listViewMarks.FullRowSelect = true;
            this.listViewMarks.GridLines = true;
            this.listViewMarks.HideSelection = false;
            this.listViewMarks.Location = new Point(7, 20);
            this.listViewMarks.Name = "listViewMarks";
            this.listViewMarks.Size = new Size(180, 274);
            this.listViewMarks.Sorting = SortOrder.Ascending;
            this.listViewMarks.TabIndex = 0;
            this.listViewMarks.UseCompatibleStateImageBehavior = false;
            this.listViewMarks.View = View.Details;
            this.listViewMarks.SelectedIndexChanged += new EventHandler(this.listViewMarks_SelectedIndexChanged);
            // 
            // MarkName
            // 
            this.MarkName.Text = "Name";
            this.MarkName.Width = 120;
            // 
            // ScratchDataValue
            // 
            this.ScratchDataValue.Text = "Value";
            this.ScratchDataValue.Width = 55;
            // 
            // groupBoxDataValues
            // 
            this.groupBoxDataValues.Controls.Add(this.label1);
            this.groupBoxDataValues.Controls.Add(this.labelNormalLoadAtVisibility);
            this.groupBoxDataValues.Controls.Add(this.label5);
            this.groupBoxDataValues.Controls.Add(this.dataPoint);
            this.groupBoxDataValues.Controls.Add(this.label7);
            this.groupBoxDataValues.Controls.Add(this.distanceMm);
            this.groupBoxDataValues.Controls.Add(this.label3);
            this.groupBoxDataValues.Controls.Add(this.scofStdDev);
            this.groupBoxDataValues.Controls.Add(this.label2);
            this.groupBoxDataValues.Controls.Add(this.scofMean);
            this.groupBoxDataValues.Controls.Add(this.contrastRead);
            this.groupBoxDataValues.Controls.Add(this.checkBoxContrast);
            this.groupBoxDataValues.Controls.Add(this.scofRead);
            this.groupBoxDataValues.Controls.Add(this.lateralPositionRead);
            this.groupBoxDataValues.Controls.Add(this.depthRead);
            this.groupBoxDataValues.Controls.Add(this.tangentialLoadRead);
            this.groupBoxDataValues.Controls.Add(this.normalLoadRead);
            this.groupBoxDataValues.Controls.Add(this.checkBoxSCoF);
            this.groupBoxDataValues.Controls.Add(this.checkBoxLateralPosition);
            this.groupBoxDataValues.Controls.Add(this.checkBoxDepth);
            this.groupBoxDataValues.Controls.Add(this.checkBoxTangentialLoad);
            this.groupBoxDataValues.Controls.Add(this.checkBoxNormalLoad);
            this.groupBoxDataValues.Location = new Point(3, 4);
            this.groupBoxDataValues.Name = "groupBoxDataValues";
            this.groupBoxDataValues.Size = new Size(194, 273);
            this.groupBoxDataValues.TabIndex = 0;
            this.groupBoxDataValues.TabStop = false;
            this.groupBoxDataValues.Text = "Scratch Values";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(65, 247);
            this.label1.Name = "label1";
            this.label1.Size = new Size(99, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Visibility (Normal N.)";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelNormalLoadAtVisibility
            // 
            this.labelNormalLoadAtVisibility.AutoSize = true;
            this.labelNormalLoadAtVisibility.Location = new Point(9, 247);
            this.labelNormalLoadAtVisibility.Name = "labelNormalLoadAtVisibility";
            this.labelNormalLoadAtVisibility.Size = new Size(28, 13);
            this.labelNormalLoadAtVisibility.TabIndex = 20;
            this.labelNormalLoadAtVisibility.Text = "0.00";
            this.labelNormalLoadAtVisibility.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(65, 179);
            this.label5.Name = "label5";
            this.label5.Size = new Size(57, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Data Point";
            this.label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dataPoint
            // 
            this.dataPoint.AutoSize = true;
            this.dataPoint.Location = new Point(9, 179);
            this.dataPoint.Name = "dataPoint";
            this.dataPoint.Size = new Size(28, 13);
            this.dataPoint.TabIndex = 18;
            this.dataPoint.Text = "0.00";
            this.dataPoint.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(65, 157);
            this.label7.Name = "label7";
            this.label7.Size = new Size(74, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Distance (mm)";
            this.label7.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // distanceMm
            // 
            this.distanceMm.AutoSize = true;
            this.distanceMm.Location = new Point(9, 157);
            this.distanceMm.Name = "distanceMm";
            this.distanceMm.Size = new Size(28, 13);
            this.distanceMm.TabIndex = 16;
            this.distanceMm.Text = "0.00";
            this.distanceMm.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(65, 224);
            this.label3.Name = "label3";
            this.label3.Size = new Size(81, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "SCoF Std. Dev.";
            this.label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // scofStdDev
            // 
            this.scofStdDev.AutoSize = true;
            this.scofStdDev.Location = new Point(9, 224);
            this.scofStdDev.Name = "scofStdDev";
            this.scofStdDev.Size = new Size(28, 13);
            this.scofStdDev.TabIndex = 14;
            this.scofStdDev.Text = "0.00";
            this.scofStdDev.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(65, 202);
            this.label2.Name = "label2";
            this.label2.Size = new Size(63, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "SCoF Mean";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // scofMean
            // 
            this.scofMean.AutoSize = true;
            this.scofMean.Location = new Point(9, 202);
            this.scofMean.Name = "scofMean";
            this.scofMean.Size = new Size(28, 13);
            this.scofMean.TabIndex = 12;
            this.scofMean.Text = "0.00";
            this.scofMean.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // contrastRead
            // 
            this.contrastRead.AutoSize = true;
            this.contrastRead.Location = new Point(9, 135);
            this.contrastRead.Name = "contrastRead";
            this.contrastRead.Size = new Size(28, 13);
            this.contrastRead.TabIndex = 11;
            this.contrastRead.Text = "0.00";
            this.contrastRead.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // checkBoxContrast
            // 
            this.checkBoxContrast.AutoSize = true;
            this.checkBoxContrast.Location = new Point(68, 134);
            this.checkBoxContrast.Name = "checkBoxContrast";
            this.checkBoxContrast.Size = new Size(65, 17);
            this.checkBoxContrast.TabIndex = 10;
            this.checkBoxContrast.Text = "Contrast";
            this.checkBoxContrast.UseVisualStyleBackColor = true;
            this.checkBoxContrast.Click += new EventHandler(this.checkBoxContrast_Click);
            // 
            // scofRead
            // 
            this.scofRead.AutoSize = true;
            this.scofRead.Location = new Point(9, 112);
            this.scofRead.Name = "scofRead";
            this.scofRead.Size = new Size(28, 13);
            this.scofRead.TabIndex = 9;
            this.scofRead.Text = "0.00";
            this.scofRead.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lateralPositionRead
            // 
            this.lateralPositionRead.AutoSize = true;
            this.lateralPositionRead.Location = new Point(9, 89);
            this.lateralPositionRead.Name = "lateralPositionRead";
            this.lateralPositionRead.Size = new Size(28, 13);
            this.lateralPositionRead.TabIndex = 8;
            this.lateralPositionRead.Text = "0.00";
            this.lateralPositionRead.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // depthRead
            // 
            this.depthRead.AutoSize = true;
            this.depthRead.Location = new Point(9, 66);
            this.depthRead.Name = "depthRead";
            this.depthRead.Size = new Size(28, 13);
            this.depthRead.TabIndex = 7;
            this.depthRead.Text = "0.00";
            this.depthRead.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tangentialLoadRead
            // 
            this.tangentialLoadRead.AutoSize = true;
            this.tangentialLoadRead.Location = new Point(9, 43);
            this.tangentialLoadRead.Name = "tangentialLoadRead";
            this.tangentialLoadRead.Size = new Size(28, 13);
            this.tangentialLoadRead.TabIndex = 6;
            this.tangentialLoadRead.Text = "0.00";
            this.tangentialLoadRead.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // normalLoadRead
            // 
            this.normalLoadRead.AutoSize = true;
            this.normalLoadRead.Location = new Point(9, 20);
            this.normalLoadRead.Name = "normalLoadRead";
            this.normalLoadRead.Size = new Size(28, 13);
            this.normalLoadRead.TabIndex = 5;
            this.normalLoadRead.Text = "0.00";
            this.normalLoadRead.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // checkBoxSCoF
            // 
            this.checkBoxSCoF.AutoSize = true;
            this.checkBoxSCoF.Location = new Point(68, 111);
            this.checkBoxSCoF.Name = "checkBoxSCoF";
            this.checkBoxSCoF.Size = new Size(52, 17);
            this.checkBoxSCoF.TabIndex = 4;
            this.checkBoxSCoF.Text = "SCoF";
            this.checkBoxSCoF.UseVisualStyleBackColor = true;
            this.checkBoxSCoF.Click += new EventHandler(this.checkBoxSCoF_Click);
            // 
            // checkBoxLateralPosition
            // 
            this.checkBoxLateralPosition.AutoSize = true;
            this.checkBoxLateralPosition.Location = new Point(68, 88);
            this.checkBoxLateralPosition.Name = "checkBoxLateralPosition";
            this.checkBoxLateralPosition.Size = new Size(98, 17);
            this.checkBoxLateralPosition.TabIndex = 3;
            this.checkBoxLateralPosition.Text = "Lateral Position";
            this.checkBoxLateralPosition.UseVisualStyleBackColor = true;
            this.checkBoxLateralPosition.Click += new EventHandler(this.checkBoxLateralPosition_Click);
            // 
            // checkBoxDepth
            // 
            this.checkBoxDepth.AutoSize = true;
            this.checkBoxDepth.Location = new Point(68, 65);
            this.checkBoxDepth.Name = "checkBoxDepth";
            this.checkBoxDepth.Size = new Size(55, 17);
            this.checkBoxDepth.TabIndex = 2;
            this.checkBoxDepth.Text = "Depth";
            this.checkBoxDepth.UseVisualStyleBackColor = true;
            this.checkBoxDepth.Click += new EventHandler(this.checkBoxDepth_Click);
            // 
            // checkBoxTangentialLoad
            // 
            this.checkBoxTangentialLoad.AutoSize = true;
            this.checkBoxTangentialLoad.Location = new Point(68, 42);
            this.checkBoxTangentialLoad.Name = "checkBoxTangentialLoad";
            this.checkBoxTangentialLoad.Size = new Size(103, 17);
            this.checkBoxTangentialLoad.TabIndex = 1;
            this.checkBoxTangentialLoad.Text = "Tangential Load";
            this.checkBoxTangentialLoad.UseVisualStyleBackColor = true;
            this.checkBoxTangentialLoad.Click += new EventHandler(this.checkBoxTangentialLoad_Click);
            // 
            // checkBoxNormalLoad
            // 
            this.checkBoxNormalLoad.AutoSize = true;
            this.checkBoxNormalLoad.Location = new Point(68, 19);
            this.checkBoxNormalLoad.Name = "checkBoxNormalLoad";
            this.checkBoxNormalLoad.Size = new Size(86, 17);
            this.checkBoxNormalLoad.TabIndex = 0;
            this.checkBoxNormalLoad.Text = "Normal Load";
            this.checkBoxNormalLoad.UseVisualStyleBackColor = true;
            this.checkBoxNormalLoad.Click += new EventHandler(this.checkBoxNormalLoad_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(206, 27);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.zedGraphDataChart);
            this.splitContainer1.Panel2.BackColor = SystemColors.ButtonFace;
            this.splitContainer1.Panel2.Controls.Add(this.pictureBoxMarkImage);
            this.splitContainer1.Size = new Size(855, 586);
            this.splitContainer1.SplitterDistance = 452;
            this.splitContainer1.TabIndex = 3;
            // 
            // zedGraphDataChart
            // 
            this.zedGraphDataChart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.zedGraphDataChart.Location = new Point(4, 4);
            this.zedGraphDataChart.Name = "zedGraphDataChart";
            this.zedGraphDataChart.ScrollGrace = 0D;
            this.zedGraphDataChart.ScrollMaxX = 0D;
            this.zedGraphDataChart.ScrollMaxY = 0D;
            this.zedGraphDataChart.ScrollMaxY2 = 0D;
            this.zedGraphDataChart.ScrollMinX = 0D;
            this.zedGraphDataChart.ScrollMinY = 0D;
            this.zedGraphDataChart.ScrollMinY2 = 0D;
            this.zedGraphDataChart.Size = new Size(848, 445);
            this.zedGraphDataChart.TabIndex = 0;
            // 
            // pictureBoxMarkImage
            // 
            this.pictureBoxMarkImage.BackColor = SystemColors.ActiveCaption;
            this.pictureBoxMarkImage.Dock = DockStyle.Fill;
            this.pictureBoxMarkImage.Location = new Point(0, 0);
            this.pictureBoxMarkImage.Name = "pictureBoxMarkImage";
            this.pictureBoxMarkImage.Size = new Size(855, 130);
            this.pictureBoxMarkImage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxMarkImage.TabIndex = 0;
            this.pictureBoxMarkImage.TabStop = false;
            // 
            // DataViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1073, 638);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.dataValuesPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "DataViewer";
            this.Text = "Data Viewer";
            this.Load += new EventHandler(this.Viewer_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.dataValuesPanel.ResumeLayout(false);
            this.groupBoxMarks.ResumeLayout(false);
            this.groupBoxDataValues.ResumeLayout(false);
            this.groupBoxDataValues.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxMarkImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
