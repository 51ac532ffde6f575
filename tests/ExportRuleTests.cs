/*
 * Tests that open the packer form and drive its private members through the Priv reflection
 * helpers, checking how memory ranges are merged, how each image format is packed, and what a
 * compile writes. Each test opens its own form with Packer.Open. Tests that call colourConv first
 * set memoryImage and memoryAddress, because colourConv writes at memoryAddress and advances it.
 * The compile tests build a tree in a temporary folder and then read back the map text and
 * temp.bin.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using JaltaNex;
using Xunit;
using Fmt = JaltaNex.GTModule.imageFormat;

namespace GTOMP.Tests
{
    public class ExportRuleTests
    {
        /// <summary>
        /// Checks that the out count equals the array's length before formatting, so a header whose
        /// reported length disagrees with its bytes fails the test.
        /// </summary>
        static string Hex(byte[] b, int n) { Assert.Equal(b.Length, n); return BitConverter.ToString(b); }

        // Touching ranges merge, one-byte ranges drop out; an overlap or a shared start fails.
        [Fact]
        public void CheckUsedMemListMergesTouchingRangesAndFindsOverlaps()
        {
            var form = Packer.Open();
            // Holds the argument array so the test can read the list after the call, since
            // checkUsedMemList leaves its merged result in that same list.
            object[] a = null;
            Func<int[], bool> check = r => (bool)Priv.Call(form, "checkUsedMemList", a = new object[] { new ArrayList(r) });
            // Pairs are start,end: 0-9 and 10-19 touch and become 0-19, 50-50 is one byte and
            // drops out, and 30-39 keeps its place.
            Assert.True(check(new[] { 30, 39, 0, 9, 10, 19, 50, 50 }));
            Assert.Equal(new object[] { 30, 39, 0, 19 }, ((ArrayList)a[0]).ToArray());
            // 5-12 starts inside 0-9, so the ranges overlap.
            Assert.False(check(new[] { 0, 9, 5, 12 }));
            Assert.False(check(new[] { 0, 3, 0, 5 }));
            // The same overlap given in reverse order must also fail.
            Assert.False(check(new[] { 5, 12, 0, 9 }));
        }

        // Pixels are R,G,B hex; the bytes each format writes into the memory image.
        [Theory]
        [InlineData(Fmt.Monochrome, "4C4C4C 4D4D4D", "40")]              // grey 76 black, 77 white
        [InlineData(Fmt.Color6bit, "FF8040 010203", "1B-00")]
        [InlineData(Fmt.Color12Bit, "FF8040 010203", "04-8F-00-00")]
        [InlineData(Fmt.Color16, "FF8040 000007", "22-1F-80-00")]        // blue low bits >= 4 set bit 15
        [InlineData(Fmt.Color16HS, "FF8040 000007", "1F-22-00-80")]
        [InlineData(Fmt.Color24, "FF8040 010203", "40-80-FF-03-02-01")]
        [InlineData(Fmt.Color6bitPacked, "FF0000 FF0000 FF0000 FF0000 FF0000 FFFFFF", "83-C3-3F")] // runs 2, 3, rest
        [InlineData(Fmt.Color12bitPacked, "FF0000 FF0000 FFFFFF", "20-0F-0F-FF")]
        [InlineData(Fmt.Color24Packed, "FF0000 FF0000 010203", "02-00-00-FF-00-03-02-01")]
        public void ColourConvPacksEachFormat(Fmt format, string pixels, string expected)
        {
            var form = Packer.Open();
            // Each hex value is 0xRRGGBB; the next line splits it low byte first into B,G,R and an
            // alpha of 255, so FF8040 becomes 40,80,FF,FF.
            var rgb = pixels.Split(' ').Select(p => Convert.ToInt32(p, 16)).ToArray();
            var src = rgb.SelectMany(c => new[] { (byte)c, (byte)(c >> 8), (byte)(c >> 16), (byte)255 }).ToArray();
            Priv.Set(form, "memoryImage", new byte[16]);
            Priv.Set(form, "memoryAddress", 0);
            // Each written byte takes two hex digits and a dash, except the last: "1B-00" has 5
            // characters, so (5+1)/3 = 2 bytes.
            int n = (expected.Length + 1) / 3;
            // The returned count and the advance of memoryAddress must both equal the bytes
            // compared below.
            Assert.Equal(n, Priv.Call(form, "colourConv", format, new Bitmap(rgb.Length, 1), rgb.Length, 1, src.Length, src, ""));
            Assert.Equal(n, Priv.Get<int>(form, "memoryAddress"));
            Assert.Equal(expected, BitConverter.ToString(Priv.Get<byte[]>(form, "memoryImage"), 0, n));
        }

        // A packed row or a BMP file that does not fit in what is left of the memory image is
        // skipped; its size still counts.
        [Fact]
        public void ColourConvSkipsWhatDoesNotFit()
        {
            var form = Packer.Open();
            string bmp = Export.Picture(Export.Folder(), "p.bmp");
            // Two BGRA pixels; packed as Color24 they need 8 bytes, more than the 4-byte image
            // holds.
            var src = new byte[] { 64, 128, 255, 255, 3, 2, 1, 255 };
            Priv.Set(form, "memoryImage", new byte[4]);
            Priv.Set(form, "memoryAddress", 0);
            Assert.Equal(8, Priv.Call(form, "colourConv", Fmt.Color24Packed, new Bitmap(2, 1), 2, 1, 8, src, ""));
            // For a BMP file the returned size is the file's length, even though nothing is
            // written.
            Assert.Equal((int)new FileInfo(bmp).Length, Priv.Call(form, "colourConv", Fmt.BMPFileFormat, new Bitmap(2, 1), 2, 1, 8, src, bmp));
            // Both calls skipped writing, so the address never moved.
            Assert.Equal(0, Priv.Get<int>(form, "memoryAddress"));
        }

        // A document's and a font's file is closed once its bytes are in the memory image.
        [Fact]
        public void DocumentAndFontFilesAreClosedAfterReading()
        {
            var form = Packer.Open();
            string dir = Export.Folder();
            Priv.Set(form, "memoryImage", new byte[16]);
            Priv.Set(form, "memoryAddress", 0);
            foreach (var (name, method) in new[] { ("d.bin", "getSizeOfDocument"), ("f.ttf", "getSizeOfFont") })
            {
                // The later rewrite of the same file succeeds only if the method no longer holds
                // the file in a way that blocks writing.
                File.WriteAllText(dir + "/" + name, "abc");
                // The returned size is the file's length, 3 bytes for "abc".
                Assert.Equal(3, Priv.Call(form, method, dir + "/" + name, Fmt.NativeFormat));
                File.WriteAllText(dir + "/" + name, "x");
            }
        }

        // The command builders compile writes into the .bin and the map.
        [Fact]
        public void CommandBuildersPutHighAddressBitsIntoTheMemoryByte()
        {
            var gt = new GTModule("GT800X480A-C903P");
            int n;
            // Both addresses go out little-endian: 0x123456 becomes 56-34-12 and 0x0A0B0C becomes
            // 0C-0B-0A.
            Assert.Equal("1F-28-66-01-56-34-12-0C-0B-0A", Hex(gt.RAMBitImageDefinitionHeader(0x123456, 0x0A0B0C, out n), n));
            // Only the low three address bytes are sent, 67-45-23. The byte before them is 11h for
            // GPFrom2 and 30h for GPRam.
            Assert.Equal("1F-28-65-18-03-02-01-11-67-45-23", Hex(gt.GPMemStoreHeader(0x10203, GTModule.GPMemType.GPFrom2, 0x1234567, out n), n));
            Assert.Equal("1F-28-65-18-03-02-01-30-67-45-23", Hex(gt.GPMemStoreHeader(0x10203, GTModule.GPMemType.GPRam, 0x1234567, out n), n));
            Assert.Equal("1F-28-65-1C-03", Hex(gt.TouchSettingPackageDataStoreHeader(3, out n), n));
            // FROM2 at 0x1000010 gives the memory byte 11h and the address bytes 10-00-00; 480 and
            // 272 follow as E0-01 and 10-01.
            Assert.Equal("1F-28-66-10-11-10-00-00-08-00-E0-01-10-01-81",
                Hex(gt.downloadedBitImageDisplay(GTModule.memory.FROM2, 0x1000010, 8, 480, 272, Fmt.MonochromeDither, out n), n));
            Assert.Equal("1F-28-66-20-11-00-00-00-01-00-86",
                Hex(gt.packagedDownloadedBitImageDisplay(GTModule.memory.FROM2, 0x9000000, 1, Fmt.Color6bitPacked, out n), n));
        }

        // A MACRO name relative to the tree file (as Collect Files writes it) is found when the
        // export runs from another working folder.
        [Fact]
        public void RelativeMacroNameIsReadBesideTheTreeFile()
        {
            string dir = Export.Folder(), work = Export.Folder();
            File.WriteAllText(dir + "/a.dat", "prt 1fh 28h\r\n");
            // The last record names the macro file as \a.dat, relative to the tree file's folder.
            File.WriteAllText(dir + "/t.nor", "Ver0876\r\n0,5,NativeFormat,0,Image RAM,tnImageRAM,0,0,\r\n0,5,NativeFormat,0,FROM2,tnFROM2,0,0,\r\n"
                + "0,5,NativeFormat,0,GPRAM,tnGPRAM,0,0,\r\n0,5,NativeFormat,0,GPFROM,tnGPFROM,0,0,\r\n0,6,NativeFormat,0,MACRO,tnMACRO,0,0,\r\n1,3,NativeFormat,0,a.dat,\\a.dat,0,0,\r\n");
            var form = Packer.Open();
            Priv.Set(form, "saveFileName", dir + "/t.nor");
            Priv.Call(form, "loadTree", dir + "/t.nor");
            // The compile runs in a different folder from the tree, so a.dat is found only through
            // the tree file's location.
            string map = Export.Compile(form, work, "checkBoxMacroMem");
            Assert.DoesNotContain("File not found", map);
            // The macro line "prt 1fh 28h" must become the first two bytes of temp.bin.
            Assert.Equal("1F-28", BitConverter.ToString(File.ReadAllBytes(work + "/temp.bin"), 0, 2));
        }

        // GPRAM with two folders at 100h and one at 400h, the end of GPRAM: a warning, nothing written.
        [Fact]
        public void CompileWarnsOfOverlapAndWritesNothingOutOfRange()
        {
            string dir = Export.Folder();
            var form = Packer.Open();
            Priv.Call(form, "newTree");
            var subs = new[] { "/o1", "/o2", "/o3" };
            foreach (var sub in subs)
            {
                Directory.CreateDirectory(dir + sub);
                Export.Picture(dir, sub + "/p.png");
            }
            var gpram = Export.Add(form, "tnGPRAM", Fmt.Color24, subs.Select(s => dir + s).ToArray());
            // The first two folders share 100h, which gives the overlap. The third starts at 400h,
            // which the test's comment gives as the end of GPRAM.
            for (int i = 0; i < 3; i++)
                Priv.Set(gpram.Nodes[i].Tag, "startAddress", i < 2 ? 0x100 : 0x400);
            string map = Export.Compile(form, dir, "checkBoxGPRAM");
            Assert.Contains("** WARNING!!**  Data overlap is detected.", map);
            Assert.Contains("--------    Memory out of range    --------", map);
            // With an overlap reported and data out of range, temp.bin must stay empty.
            Assert.Empty(File.ReadAllBytes(dir + "/temp.bin"));
        }
    }
}
