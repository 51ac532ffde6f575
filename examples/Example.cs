using System;
using System.Windows.Forms;
using GTOMP;
using JaltaNex;

// Uses the parts that other code calls: the GetString dialog, LanguageTranslate and GTModule.
static class Example
{
    [STAThread]
    static void Main()
    {
        // GetString: show it, type into textBox1, read it back after OK.
        GetString dialog = new GetString();
        dialog.Show();
        dialog.textBox1.Text = "New folder name";
        Console.WriteLine("GetString: " + dialog.textBox1.Text);
        dialog.Close();

        // LanguageTranslate: switch Language, read the words of each set.
        LanguageTranslate lt = new LanguageTranslate();
        Console.WriteLine("English: " + lt.words.File + ", " + lt.words.touchModeList[1]);
        lt.Language = "Japanese";
        Console.WriteLine("Japanese: " + lt.words.File + ", " + lt.words.touchModeList[1]);

        // GTModule: build a command and print its bytes.
        GTModule gt = new GTModule("GT800X480A-C903P");
        int count;
        byte[] cmd = gt.cursorSet(10, 20, out count);
        Console.WriteLine("cursorSet(10, 20): " + BitConverter.ToString(cmd, 0, count).Replace("-", " "));
    }
}
