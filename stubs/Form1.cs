// Stand-in for Form1, the main window of the larger program that this packer belongs to. That
// program is not part of this project and is not rebuilt: this holds only the static members the
// packer reads and writes, starting empty.
using System.Collections;

namespace GTOMP
{
    public static class Form1
    {
        public static bool treeChanged;
        public static memSw memorySwitchDialog;
        /// <summary>
        /// Entry 0 is the Design_Folder start address; later entries are imagePackageTableItem.
        /// </summary>
        public static ArrayList imageTable = new ArrayList();

        public class imagePackageTableItem
        {
            public string savedFileName;
            public int X;
            public int Y;
        }
    }
}
