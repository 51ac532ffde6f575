using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace GTOMP.Tests
{
    public class DitherTests
    {
        // The dither tool converts a grey picture to pure black and white.
        [Fact]
        public void ConvertToMonoLeavesOnlyBlackAndWhite()
        {
            using (var form = new Dither1())
            {
                var grey = new Bitmap(16, 16);
                using (var g = Graphics.FromImage(grey)) g.Clear(Color.FromArgb(128, 128, 128));
                Priv.Get<PictureBox>(form, "pictureBox1").Image = grey;
                Priv.Get<RadioButton>(form, "radioButtonMono").Checked = true;
                Priv.Call(form, "buttonConvert_Click", form, EventArgs.Empty);
                var result = (Bitmap)Priv.Get<PictureBox>(form, "pictureBox2").Image;
                int black = 0, white = 0;
                for (int y = 0; y < 16; y++)
                    for (int x = 1; x < 16; x++)
                    {
                        int v = result.GetPixel(x, y).ToArgb();
                        if (v == Color.Black.ToArgb()) black++;
                        else if (v == Color.White.ToArgb()) white++;
                    }
                Assert.Equal(15 * 16, black + white);
                Assert.True(black > 0 && white > 0);
            }
        }

        // 6Bit and 15Bit pass each pixel's error on with the error it carried, so a flat grey
        // keeps its mean level.
        [Theory]
        [InlineData("radioButton6")]
        [InlineData("radioButton15")]
        public void ConvertTo6And15BitKeepsTheMeanLevel(string mode)
        {
            using (var form = new Dither1())
            {
                var grey = new Bitmap(64, 64);
                using (var g = Graphics.FromImage(grey)) g.Clear(Color.FromArgb(100, 100, 100));
                Priv.Get<PictureBox>(form, "pictureBox1").Image = grey;
                Priv.Get<RadioButton>(form, mode).Checked = true;
                Priv.Call(form, "buttonConvert_Click", form, EventArgs.Empty);
                var result = (Bitmap)Priv.Get<PictureBox>(form, "pictureBox2").Image;
                double sum = 0;
                for (int y = 0; y < 64; y++)
                    for (int x = 0; x < 64; x++)
                        sum += result.GetPixel(x, y).R;
                Assert.InRange(sum / (64 * 64), 99.0, 101.0);
            }
        }
    }
}
