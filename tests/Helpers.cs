using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GTOMP.Tests
{
    /// <summary>
    /// Opens the packer window as the program does: the constructor, then the Load handler.
    /// </summary>
    static class Packer
    {
        public static FormPack Open()
        {
            var form = new FormPack("English");
            Priv.Call(form, "FormPack_Load", form, EventArgs.Empty);
            return form;
        }
    }

    /// <summary>
    /// Reaches the private members that the program's own handlers use.
    /// </summary>
    static class Priv
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethod(name, All).Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(name, All).GetValue(target is Type ? null : target);
        }

        public static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(name, All).SetValue(target is Type ? null : target, value);
        }
    }

    /// <summary>
    /// Answers the modal boxes the code opens, as a user would: notes each message box's caption
    /// and text and presses OK; a folder browser gets Folder and OK; a file dialog gets FileName
    /// and Open after a pause (Mono's file dialog hangs when closed while it still draws its
    /// thumbnails).
    /// </summary>
    sealed class User : IDisposable
    {
        public readonly List<string> Said = new List<string>();
        public string Folder;
        public string FileName;
        readonly Timer timer = new Timer { Interval = 20 };
        readonly Stopwatch fileDialogOpen = new Stopwatch();

        public User()
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal)
                    {
                        if (f.GetType().Name == "MessageBoxForm")
                            Said.Add(f.Text + ": " + Priv.Get<string>(f, "msgbox_text"));
                        else if (Priv.Get<CommonDialog>(f, "owner") is FolderBrowserDialog browser)
                            browser.SelectedPath = Folder;
                        else
                        {
                            fileDialogOpen.Start();
                            if (fileDialogOpen.ElapsedMilliseconds < 1800)
                                return;
                            fileDialogOpen.Reset();
                            List<Control> all = All(f).ToList();
                            all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
                            f.BeginInvoke((Action)all.OfType<Button>().First(b => b.Text == "Open").PerformClick);
                            return;
                        }
                        f.DialogResult = DialogResult.OK;
                        return;
                    }
            };
            timer.Start();
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        public void Dispose() => timer.Dispose();
    }
}
