// Stand-in for Windows Explorer, the host of the extension, which does not exist here. It does
// the host's part and no more: the paths on the command line are the selection, and a right click
// in its window opens the menu the extension gives for them (none when it gives none).
using System;
using System.Windows.Forms;

namespace Explorer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var extension = new FastPhotoResizerLib.FastPhotoResizerLib();
            var form = new Form();
            form.Text = string.Join(" ", args);
            form.ContextMenuStrip = extension.OpenMenu(args);
            Application.Run(form);
        }
    }
}
