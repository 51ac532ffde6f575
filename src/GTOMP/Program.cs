using System;
using System.Windows.Forms;

namespace GTOMP
{
    static class Program
    {
        /// <summary>
        /// Opens the packer window, or the dither tool when started with the argument "dither".
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0 && args[0] == "dither")
                Application.Run(new Dither1());
            else
                Application.Run(new FormPack("English"));
        }
    }
}
