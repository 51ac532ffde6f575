using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Fmt = JaltaNex.GTModule.imageFormat;

namespace GTOMP.Tests
{
    public class PackerRuleTests
    {
        // addressValidate reads 0x.., &h.., ..h and decimal (one digit too); blank is "unset" (-1);
        // anything else is refused. Cases are "text=address", or just "text" when refused.
        [Fact]
        public void AddressValidateReadsItsForms()
        {
            using (var form = new FormPack("English"))
                foreach (string c in new[] { "0x1F=31", "&H1f=31", " 1fh =31", "31=31", "5=5", " =-1", "12x", "0xg", "-5", "h" })
                {
                    var args = new object[] { c.Split('=')[0], 0 };
                    Assert.Equal(c.Contains("="), (bool)Priv.Call(form, "addressValidate", args));
                    if (c.Contains("="))
                        Assert.Equal(int.Parse(c.Split('=')[1]), (int)args[1]);
                }
        }

        // getImageFormat reads back every format name a tree file holds, the packed dither ones
        // included; an unknown name is UseDefalt.
        [Fact]
        public void GetImageFormatReadsEveryFormatName()
        {
            var gt = new JaltaNex.GTModule("GT800X480A-C903PA");
            foreach (Fmt f in Enum.GetValues(typeof(Fmt)))
                Assert.Equal(f == Fmt.Dither ? Fmt.UseDefalt : f, gt.getImageFormat(f.ToString()));
            Assert.Equal(Fmt.UseDefalt, gt.getImageFormat("Color8"));
        }

        // A packed-format picture under a compensation that narrows it (X, pitch ratio 0.5) is
        // converted at the compensated size.
        [Fact]
        public void PackedPreviewTakesTheShrinkingCompensation()
        {
            string dir = Export.Folder();
            Directory.CreateDirectory(dir + "/pk");
            using (var b = new System.Drawing.Bitmap(4, 2))
                b.Save(dir + "/pk/p.png", System.Drawing.Imaging.ImageFormat.Png);
            using (var form = Packer.Open())
            {
                var pk = Export.Add(form, "tnGPFROM", Fmt.NativeFormat, dir + "/pk").Nodes[0];
                Priv.Set(pk.Tag, "imageFormat", Fmt.Color6bitPacked);
                Priv.Get<TextBox>(form, "textBoxPitchX").Text = "0.2";
                Priv.Get<TextBox>(form, "textBoxPitchY").Text = "0.1";
                Priv.Get<ComboBox>(form, "comboBoxCompensate").SelectedIndex = 0;
                Pack.Select(form, pk.Nodes[0]);
                Assert.EndsWith("Compensated Size\r\n2 x 2", Priv.Get<TextBox>(form, "textBoxImageInfo").Text);
            }
        }

        // The two other converters run through: bmpConvertFast hands back the compensated picture
        // in the requested format (X, ratio 0.5, 6bit packed: 4 x 2 orange gives 2 x 2 of 192,64,0);
        // bmpConvert_archive gives the compensated size.
        [Fact]
        public void FastAndArchiveConvertersFinish()
        {
            using (var form = Packer.Open())
            using (var b = new System.Drawing.Bitmap(4, 2))
            {
                using (var g = System.Drawing.Graphics.FromImage(b))
                    g.Clear(System.Drawing.Color.FromArgb(200, 100, 50));
                var args = new object[] { b, 0.5f, 0, Fmt.Color6bitPacked, 0, 0 };
                Priv.Call(form, "bmpConvertFast", args);
                var c = (System.Drawing.Bitmap)args[0];
                Assert.Equal("2x2 ffc04000", c.Width + "x" + c.Height + " " + c.GetPixel(1, 1).Name);
                args[0] = b;
                Priv.Call(form, "bmpConvert_archive", args);
                Assert.Equal("2x2", args[4] + "x" + args[5]);
            }
        }

        // loadTree places each line by its level: one deeper is a child, the same a sibling, a
        // shallower one climbs back (3 to 1 here); a file without MACRO gets one; the roots'
        // addresses fill the memory boxes.
        [Fact]
        public void LoadTreeClimbsBackByLevel()
        {
            string nor = Export.Folder() + "/t.nor";
            File.WriteAllText(nor, "Ver0876\r\n0,5,NativeFormat,0,Image RAM,tnImageRAM,0,0,\r\n0,5,NativeFormat,4096,FROM2,tnFROM2,0,0,\r\n"
                + "1,1,Color24,-1,A,A,0,0,\r\n2,1,Monochrome,16,B,B,8,4,\r\n3,2,NativeFormat,-1,p.png,/p.png,0,0,\r\n1,1,Color16,-1,C,C,0,0,\r\n"
                + "0,5,NativeFormat,0,GPRAM,tnGPRAM,0,0,\r\n0,5,NativeFormat,32,GPFROM,tnGPFROM,0,0,\r\n");
            using (var form = Packer.Open())
            {
                var tree = Pack.Tree(form);
                Priv.Call(form, "loadTree", nor);
                Assert.Equal(
                    "0 Image RAM tnImageRAM/0 NativeFormat 0x0|\n" +
                    "0 FROM2 tnFROM2/4096 NativeFormat 0x0|1 A /-1 Color24 0x0|2 B /16 Monochrome 8x4|3 p.png /p.png/-1 NativeFormat 0x0|1 C /-1 Color16 0x0|\n" +
                    "0 GPRAM tnGPRAM/0 NativeFormat 0x0|\n0 GPFROM tnGPFROM/32 NativeFormat 0x0|\n0 MACRO tnMACRO/-1 NativeFormat 0x0|\n",
                    Pack.Dump(tree.Nodes));
                Assert.Equal("1000h 20h", Priv.Get<TextBox>(form, "textBoxAddressFROM2").Text + " " + Priv.Get<TextBox>(form, "textBoxAddressGPROM").Text);
            }
        }
    }
}
