/*
 * Lets the user load a sample image for the current mark and drag across it to cut out the mark's
 * region. Opening a file raises SourceImageAcquired with the mark's name and the image. A
 * mouse-down records where the drag starts, and the matching mouse-up cuts the region and raises
 * MarkRegionSelected. The owner keeps the mark current through MarkChosen, and that DataFile
 * supplies the name both events carry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using CyvaRex.Data.Format;

namespace CyvaRex.DataViewer
{
    /// <summary>
    /// Shows the source image of a mark. A drag from the mark's start to its end selects the
    /// region from 2 mm before the start to 2 mm after the end, 4 mm high, which is the 4 mm that
    /// DataViewer.DrawMarkComparator assumes.
    /// </summary>
    public class AcquireImage : Form
    {
        public delegate void SourceImageAcquiredHandler(string MarkName, Image Img);
        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a subscriber or a
        /// null check.
        /// </summary>
        public event SourceImageAcquiredHandler SourceImageAcquired = (MarkName, Img) => { };
        public delegate void MarkRegionSelectedHandler(string MarkName, Image Img, float Dpmm, Point start, Point end);
        public event MarkRegionSelectedHandler MarkRegionSelected = (MarkName, Img, Dpmm, start, end) => { };

        private DataFile Mark;
        /// <summary>
        /// Written on mouse-down and read on the next mouse-up; it is the only drag state kept
        /// between the two.
        /// </summary>
        private Point DragStart;

        public AcquireImage(DataFile df, Image image)
        {
            InitializeComponent();
            Mark = df;
            pictureBoxSourceImage.Image = image;
        }

        /// <summary>
        /// Follows the mark chosen in the viewer.
        /// </summary>
        public void MarkChosen(bool imageExists, bool sameImageAsAssociation, Image markImage, DataFile df)
        {
            Mark = df;
            // With no image the box is cleared. Otherwise the picture is replaced only when the
            // mark's image is a different object, so a shared image is not assigned again.
            if (!imageExists)
                pictureBoxSourceImage.Image = null;
            else if (pictureBoxSourceImage.Image != markImage)
                pictureBoxSourceImage.Image = markImage;
        }

        private void buttonOpenImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.Filter = "Image Files (*.bmp, *.jpg, *.png, *.tif)|*.bmp;*.jpg;*.jpeg;*.png;*.tif;*.tiff";
            f.Title = "Open a Sample Image";

            if (DialogResult.OK == f.ShowDialog())
            {
                pictureBoxSourceImage.Image = Image.FromFile(f.FileName);
                SourceImageAcquired(Mark.Parameters.Name, pictureBoxSourceImage.Image);
            }
        }

        private void pictureBoxSourceImage_MouseDown(object sender, MouseEventArgs e)
        {
            DragStart = e.Location;
        }

        private void pictureBoxSourceImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (pictureBoxSourceImage.Image == null)
                return;

            // The picture is shown at its own size, so a mouse position is an image pixel. A Dpmm
            // that is not a positive number is passed on as typed; the cut uses 300 dpi.
            float dpmm;
            float.TryParse(textBoxDpmm.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out dpmm);
            // Example: the default 11.8110236 dpmm gives 2 × 11.811 = 23.62, which rounds to a
            // 24-pixel margin, half of the 48-pixel height of the cut.
            int margin = (int)Math.Round(2 * (dpmm > 0 ? dpmm : 11.8110236f));
            // For a drag from (100, 50) to (300, 54) with a margin of 24: x = 100 - 24 = 76, y =
            // 52 - 24 = 28, width = 200 + 48 = 248 and height = 48. The band is centred on the
            // mean y of the drag, whichever way the drag goes.
            Rectangle source = new Rectangle(Math.Min(DragStart.X, e.X) - margin, (DragStart.Y + e.Y) / 2 - margin,
                Math.Abs(e.X - DragStart.X) + 2 * margin, 2 * margin);

            Bitmap region = new Bitmap(source.Width, source.Height);
            using (Graphics g = Graphics.FromImage(region))
            {
                g.DrawImage(pictureBoxSourceImage.Image, new Rectangle(0, 0, source.Width, source.Height), source, GraphicsUnit.Pixel);
            }
            // The event carries the cut bitmap and the raw drag points in image pixels, not the
            // widened rectangle.
            MarkRegionSelected(Mark.Parameters.Name, region, dpmm, DragStart, e.Location);
        }

        #region Form layout

        private IContainer components = null;

        private Button buttonOpenImage;
        private System.Windows.Forms.Label labelDpmm;
        private TextBox textBoxDpmm;
        private Panel panelImage;
        private PictureBox pictureBoxSourceImage;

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
            this.buttonOpenImage = new Button();
            this.labelDpmm = new System.Windows.Forms.Label();
            this.textBoxDpmm = new TextBox();
            this.panelImage = new Panel();
            this.pictureBoxSourceImage = new PictureBox();
            this.panelImage.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxSourceImage)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOpenImage
            // 
            this.buttonOpenImage.Location = new Point(12, 8);
            this.buttonOpenImage.Name = "buttonOpenImage";
            this.buttonOpenImage.Size = new Size(100, 23);
            this.buttonOpenImage.TabIndex = 0;
            this.buttonOpenImage.Text = "Open Image...";
            this.buttonOpenImage.UseVisualStyleBackColor = true;
            this.buttonOpenImage.Click += new EventHandler(this.buttonOpenImage_Click);
            // 
            // labelDpmm
            // 
            this.labelDpmm.AutoSize = true;
            this.labelDpmm.Location = new Point(130, 13);
            this.labelDpmm.Name = "labelDpmm";
            this.labelDpmm.Size = new Size(36, 13);
            this.labelDpmm.TabIndex = 1;
            this.labelDpmm.Text = "Dpmm";
            // 
            // textBoxDpmm
            // 
            this.textBoxDpmm.Location = new Point(172, 10);
            this.textBoxDpmm.Name = "textBoxDpmm";
            this.textBoxDpmm.Size = new Size(80, 20);
            this.textBoxDpmm.TabIndex = 2;
            this.textBoxDpmm.Text = "11.8110236";
            // 
            // panelImage
            // 
            this.panelImage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelImage.AutoScroll = true;
            this.panelImage.BackColor = SystemColors.ControlDark;
            this.panelImage.Controls.Add(this.pictureBoxSourceImage);
            this.panelImage.Location = new Point(0, 40);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new Size(800, 460);
            this.panelImage.TabIndex = 3;
            // 
            // pictureBoxSourceImage
            // 
            this.pictureBoxSourceImage.Cursor = Cursors.Cross;
            this.pictureBoxSourceImage.Location = new Point(0, 0);
            this.pictureBoxSourceImage.Name = "pictureBoxSourceImage";
            this.pictureBoxSourceImage.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxSourceImage.TabIndex = 0;
            this.pictureBoxSourceImage.TabStop = false;
            this.pictureBoxSourceImage.MouseDown += new MouseEventHandler(this.pictureBoxSourceImage_MouseDown);
            this.pictureBoxSourceImage.MouseUp += new MouseEventHandler(this.pictureBoxSourceImage_MouseUp);
            // 
            // AcquireImage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 500);
            this.Controls.Add(this.buttonOpenImage);
            this.Controls.Add(this.labelDpmm);
            this.Controls.Add(this.textBoxDpmm);
            this.Controls.Add(this.panelImage);
            this.Name = "AcquireImage";
            this.Text = "Select Mark Image";
            this.panelImage.ResumeLayout(false);
            this.panelImage.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxSourceImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
