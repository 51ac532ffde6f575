/*
 * Holds how one folder's images are placed: an image format, NativeFormat unless one is given, and
 * a start address that defaults to -1 when none is passed.
 */
using System.Windows.Forms;
using JaltaNex;

namespace GTOMP
{
    //フォルダクラス
    class Folder
    {
        //if start address = -1, assign using auto start address mode
        //if start address > 0, assign using manual mode

        public JaltaNex.GTModule.imageFormat imageFormat;
        public int startAddress;
        /// <summary>
        /// No constructor sets width and height, so they start at 0.
        /// </summary>
        public int width;
        public int height;

        //コンストラクタ
        public Folder()
        {
            imageFormat = GTModule.imageFormat.NativeFormat;
            startAddress = -1;
        }
        public Folder(int _startAddress)
        {
            imageFormat = GTModule.imageFormat.NativeFormat;
            startAddress = _startAddress;
        }
        public Folder(int _startAddress, GTModule.imageFormat _imageFormat)
        {
            imageFormat = _imageFormat;
            startAddress = _startAddress;
        }
        public Folder(GTModule.imageFormat _imageFormat)
        {
            imageFormat = _imageFormat;
            startAddress = -1;
        }

    }
}
