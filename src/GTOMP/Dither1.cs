/*
 * Loads an image into the upper picture box and, on Convert, builds a reduced-colour copy by
 * Floyd–Steinberg error diffusion. It shows the copy in the lower box and can save it as a BMP
 * file. Open sizes both boxes to the image's aspect ratio, measured against the box size stored in
 * the shared static pict at construction. Convert reads the upper box's image, so Open must have
 * succeeded first. The mode comes from the checked radio button, and each colour mode diffuses R,
 * G and B in three separate full-image passes over the same output bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GTOMP
{
    /// <summary>
    /// Dither :Align monochrome, 3bit, 6bit 15bit Image.
    /// </summary>
    public class Dither1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Box size from the designer, read once in the constructor before any resize. Every later
        /// fit starts from it, so the boxes do not shrink step by step. Being static, it is shared
        /// by all instances and reset by each new one.
        /// </summary>
        private static Size pict;
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Button buttonOpen;
        private Button buttonConvert;
        private Button buttonQuit;
        private RadioButton radioButtonMono;
        private RadioButton radioButton3Bit;
        private RadioButton radioButton6;
        private RadioButton radioButton15;
        private CheckBox checkBoxSave;

        /// <summary>
        /// Dither :Align monochrome, 3bit, 6bit 15bit Image.
        /// </summary>
        public Dither1()
        {
            // InitializeComponent must run first, because pictureBox1 is still null until it does.
            InitializeComponent();
            pict = pictureBox1.Size;
        }

        /// <summary>
        /// Lets the user pick a file, loads it and fits both boxes to its shape. If the load
        /// throws, the previous image and box sizes stay as they were.
        /// </summary>
        private void buttonOpen_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try 
                {
                    Bitmap Bmp = new Bitmap(dlg.FileName);
                    // Compares aspect ratios as integer width*100/height. Example: the 302x260 box
                    // gives 116, and an 800x400 image gives 200. The image is wider, so the width
                    // is kept and the height becomes 302*400/800 = 151. A taller image takes the
                    // else branch and keeps the height of 260.
                    if (pict.Width * 100 / pict.Height < Bmp.Width * 100 / Bmp.Height) 
                    {
                        // The boxes stretch their images, so matching the box to the image ratio
                        // avoids distortion. The lower box copies the size so both views match.
                        pictureBox1.Size = new Size(pict.Width, pict.Width * Bmp.Height / Bmp.Width);
                        pictureBox2.Size = pictureBox1.Size;
                    }
                    else
                    {
                        pictureBox1.Size = new Size(pict.Height * Bmp.Width / Bmp.Height, pict.Height);
                        pictureBox2.Size = pictureBox1.Size;
                    }

                    // Disposes the old bitmap before replacing it, so repeated opens do not keep
                    // earlier bitmaps alive.
                    pictureBox1.Image?.Dispose();
                    pictureBox1.Image = Bmp;
                }
                catch
                {
                    /* ファイルの読み込みで失敗 */
                }
            } 
            // Runs on every path, including a cancelled dialog and a failed load.
            dlg.Dispose();
        }

        private void buttonQuit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Converts the displayed source image in the selected mode. If no radio button is checked,
        /// the result is an unchanged copy.
        /// </summary>
        private void buttonConvert_Click(object sender, System.EventArgs e)
        {
            if (pictureBox1.Image == null)
            {
                MessageBox.Show("Please select an image.");
                return;
            }
            
            this.Cursor = Cursors.WaitCursor;

            // Bmp is a copy used only for its width and height. All reads and writes go to BmpD,
            // so each pass sees the output of the earlier passes.
            Bitmap Bmp = new Bitmap(pictureBox1.Image);
            Bitmap BmpD = new Bitmap(Bmp);

            if (radioButtonMono.Checked)   // 2値化
            {
                // e1 holds error carried into the current row, and e2 collects error for the next
                // row. The Width+2 slots keep x+1 in range at the last column, x = Width-1.
                double [] e1 = new double[Bmp.Width + 2];
                double [] e2 = new double[Bmp.Width + 2];

                // ディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    // x starts at 1, so x-1 in the e2 update is never negative. Column 0 keeps its
                    // source colour.
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        // GetBrightness gives HSL lightness in 0..1, and the carried error is
                        // added to it.
                        double temp = c.GetBrightness() + e1[x];

                        // A pixel stays black until its accumulated value reaches 1, and its full
                        // value is passed on as error. Example: lightness 0.6 with no carried
                        // error is set black and adds 0.6*7/16 = 0.2625 to the right neighbour.
                        // Once a pixel's sum reaches 1, it turns white and only the excess over 1
                        // spreads.
                        if (temp < 1)
                            BmpD.SetPixel(x, y, Color.FromArgb(255, 0, 0, 0));
                        else
                        {
                            BmpD.SetPixel(x, y, Color.FromArgb(255, 255, 255, 255));
                            temp -= 1;
                        }

                        // Floyd–Steinberg weights are 7/16 right, 3/16 below-left, 5/16 below and
                        // 1/16 below-right. They sum to 1, so all of the error is passed on.
                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }
                    
                    // Moves the next-row errors into e1 and clears e2, so errors from one row are
                    // not counted again in the row after it.
                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }
            }
            else
            if (radioButton3Bit.Checked)   // 3ビット化
            {
                // Applies the same diffusion to one channel at a time. Each pass rewrites only its
                // own channel, so the other two reach the later passes unchanged. Each channel
                // ends as 0 or 255, giving eight colours.
                double[] e1 = new double[Bmp.Width + 2];
                double[] e2 = new double[Bmp.Width + 2];

                // R成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        // Scales the channel to 0..1 and uses the same threshold at 1 as the mono
                        // case.
                        double temp = c.R / 255.0 + e1[x];

                        if (temp < 1)
                            c = Color.FromArgb(c.A, (byte)0, c.G, c.B);
                        else
                        {
                            c = Color.FromArgb(c.A, (byte)255, c.G, c.B);
                            temp -= 1;
                        }

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }

                // G成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        double temp = c.G / 255.0 + e1[x];

                        if (temp < 1)
                            c = Color.FromArgb(c.A, c.R, (byte)0, c.B);
                        else
                        {
                            c = Color.FromArgb(c.A, c.R, (byte)255, c.B);
                            temp -= 1;
                        }

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }

                // B成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        double temp = c.B / 255.0 + e1[x];

                        if (temp < 1)
                            c = Color.FromArgb(c.A, c.R, c.G, (byte)0);
                        else
                        {
                            c = Color.FromArgb(c.A, c.R, c.G, (byte)255);
                            temp -= 1;
                        }

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }
            }
            else
            if (radioButton6.Checked)   // 6ビット化
            {
                // Four levels per channel. The value is clamped to 0..1, scaled to 0..255 and
                // masked with 0xC0, which keeps the top two bits, so the result is 0, 64, 128 or
                // 192.
                double[] e1 = new double[Bmp.Width + 2];
                double[] e2 = new double[Bmp.Width + 2];

                // R成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        double c0 = c.R / 255.0;

                        double temp = c0 + e1[x];
                        // Clamping keeps temp*255 between 0 and 255 before the cast to byte.
                        if (temp < 0)
                            temp = 0;
                        if (temp > 1)
                            temp = 1;

                        // Example: R = 200 with no carried error gives 200 & 0xC0 = 192, and an
                        // error of 8/255 ≈ 0.031 spreads to the neighbours. Masking only rounds
                        // down, so after the clamp the error is never negative.
                        Byte c00 = (Byte)((byte)(temp * 255) & 0xC0);
                        c = Color.FromArgb(c.A, c00, c.G, c.B);
                        temp -= c00 / 255.0;

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }

                // G成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        double c0 = c.G / 255.0;

                        double temp = c0 + e1[x];
                        if (temp < 0)
                            temp = 0;
                        if (temp > 1)
                            temp = 1;

                        Byte c00 = (Byte)((byte)(temp * 255) & 0xC0);
                        c = Color.FromArgb(c.A, c.R, c00, c.B);
                        temp -= c00 / 255.0;

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }

                // B成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);
                        double c0 = c.B / 255.0;

                        double temp = c0 + e1[x];
                        if (temp < 0)
                            temp = 0;
                        if (temp > 1)
                            temp = 1;

                        Byte c00 = (Byte)((byte)(temp * 255) & 0xC0);
                        c = Color.FromArgb(c.A, c.R, c.G, c00);
                        temp -= c00 / 255.0;

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }
            }
            else
            if (radioButton15.Checked)   // 5ビット化
            {
                // Works like the four-level case, but the mask 0xF8 keeps the top five bits,
                // giving 32 levels in steps of 8 from 0 to 248.
                double[] e1 = new double[Bmp.Width + 2];
                double[] e2 = new double[Bmp.Width + 2];

                // R成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        double c0 = c.R / 255.0;

                        double temp = c0 + e1[x];
                        if (temp < 0)
                            temp = 0;
                        if (temp > 1)
                            temp = 1;

                        // Example: B = 203 gives 203 & 0xF8 = 200 and an error of 3/255 ≈ 0.012.
                        Byte c00 = (Byte)((byte)(temp * 255) & 0xF8);
                        c = Color.FromArgb(c.A, c00, c.G, c.B);
                        temp -= c00 / 255.0;

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }

                // G成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);

                        double c0 = c.G / 255.0;

                        double temp = c0 + e1[x];
                        if (temp < 0)
                            temp = 0;
                        if (temp > 1)
                            temp = 1;

                        Byte c00 = (Byte)((byte)(temp * 255) & 0xF8);
                        c = Color.FromArgb(c.A, c.R, c00, c.B);
                        temp -= c00 / 255.0;

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }

                // B成分のディザ処理
                for (int y = 0; y < Bmp.Height; y++)
                {
                    for (int x = 1; x < Bmp.Width; x++)
                    {
                        Color c = BmpD.GetPixel(x, y);
                        double c0 = c.B / 255.0;

                        double temp = c0 + e1[x];
                        if (temp < 0)
                            temp = 0;
                        if (temp > 1)
                            temp = 1;

                        Byte c00 = (Byte)((byte)(temp * 255) & 0xF8);
                        c = Color.FromArgb(c.A, c.R, c.G, c00);
                        temp -= c00 / 255.0;

                        BmpD.SetPixel(x, y, c);

                        e1[x + 1] = e1[x + 1] + temp * 7.0 / 16.0;
                        e2[x - 1] = e2[x - 1] + temp * 3.0 / 16.0;
                        e2[x] = e2[x] + temp * 5.0 / 16.0;
                        e2[x + 1] = e2[x + 1] + temp * 1.0 / 16.0;
                    }

                    Array.Copy(e2, e1, e1.Length);  // e2 → e1
                    Array.Clear(e2, 0, e2.Length);
                }
            }

            // The source copy is no longer needed. BmpD is now owned by the lower box, so it is
            // not disposed here.
            Bmp.Dispose();

            pictureBox2.Image?.Dispose();
            pictureBox2.Image = BmpD;

            // Saving happens after the result is shown, and cancelling the dialog just skips it.
            if (checkBoxSave.Checked)
            {
                SaveFileDialog dlg = new SaveFileDialog();

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Writes BMP data whatever extension the chosen file name has.
                    BmpD.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                }
            
                dlg.Dispose();
            }
            // Repaints before the cursor is restored, since all the work ran on the UI thread.
            Refresh();
            this.Cursor = Cursors.Default;
           
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout: both picture boxes start at 302x260 with StretchImage, and this is the
        /// size the constructor stores in pict.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dither1));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.radioButtonMono = new System.Windows.Forms.RadioButton();
            this.radioButton3Bit = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton15 = new System.Windows.Forms.RadioButton();
            this.checkBoxSave = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 76);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(302, 260);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(12, 356);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(302, 260);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(36, 37);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(98, 32);
            this.buttonOpen.TabIndex = 1;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonConvert
            // 
            this.buttonConvert.Location = new System.Drawing.Point(140, 37);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(98, 32);
            this.buttonConvert.TabIndex = 1;
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.UseVisualStyleBackColor = true;
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.Location = new System.Drawing.Point(244, 37);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(98, 32);
            this.buttonQuit.TabIndex = 1;
            this.buttonQuit.Text = "Quit";
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // radioButtonMono
            // 
            this.radioButtonMono.AutoSize = true;
            this.radioButtonMono.Location = new System.Drawing.Point(320, 112);
            this.radioButtonMono.Name = "radioButtonMono";
            this.radioButtonMono.Size = new System.Drawing.Size(52, 17);
            this.radioButtonMono.TabIndex = 2;
            this.radioButtonMono.TabStop = true;
            this.radioButtonMono.Text = "Mono";
            this.radioButtonMono.UseVisualStyleBackColor = true;
            // 
            // radioButton3Bit
            // 
            this.radioButton3Bit.AutoSize = true;
            this.radioButton3Bit.Location = new System.Drawing.Point(320, 135);
            this.radioButton3Bit.Name = "radioButton3Bit";
            this.radioButton3Bit.Size = new System.Drawing.Size(43, 17);
            this.radioButton3Bit.TabIndex = 2;
            this.radioButton3Bit.TabStop = true;
            this.radioButton3Bit.Text = "3Bit";
            this.radioButton3Bit.UseVisualStyleBackColor = true;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(320, 158);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(43, 17);
            this.radioButton6.TabIndex = 2;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "6Bit";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // radioButton15
            // 
            this.radioButton15.AutoSize = true;
            this.radioButton15.Location = new System.Drawing.Point(320, 181);
            this.radioButton15.Name = "radioButton15";
            this.radioButton15.Size = new System.Drawing.Size(49, 17);
            this.radioButton15.TabIndex = 2;
            this.radioButton15.TabStop = true;
            this.radioButton15.Text = "15Bit";
            this.radioButton15.UseVisualStyleBackColor = true;
            // 
            // checkBoxSave
            // 
            this.checkBoxSave.AutoSize = true;
            this.checkBoxSave.Location = new System.Drawing.Point(325, 288);
            this.checkBoxSave.Name = "checkBoxSave";
            this.checkBoxSave.Size = new System.Drawing.Size(82, 17);
            this.checkBoxSave.TabIndex = 3;
            this.checkBoxSave.Text = "Save to File";
            this.checkBoxSave.UseVisualStyleBackColor = true;
            // 
            // Dither1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 645);
            this.Controls.Add(this.checkBoxSave);
            this.Controls.Add(this.radioButton15);
            this.Controls.Add(this.radioButton6);
            this.Controls.Add(this.radioButton3Bit);
            this.Controls.Add(this.radioButtonMono);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.buttonConvert);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Dither1";
            this.Text = "Dither1";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
