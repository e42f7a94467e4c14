/*
 * Checks the photo-resizing menu end to end. Each test builds a menu from a selection of paths
 * through the library's OpenMenu, then reads its items or clicks a size and measures the files
 * written. The helpers make a fresh temporary folder, save blank JPEGs of given sizes and read
 * image sizes back. Click and SizeItems depend on the menu layout that the first test asserts.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FastPhotoResizerLib.Tests
{
    public class MenuTests
    {
        static ContextMenuStrip OpenMenu(params string[] selection)
        {
            return new FastPhotoResizerLib().OpenMenu(selection);
        }

        static ToolStripItem[] SizeItems(ContextMenuStrip strip)
        {
            // The sizes hang under the menu's first item, and the cast throws if that item is not
            // a ToolStripMenuItem.
            var resize = (ToolStripMenuItem)strip.Items[0];
            return resize.DropDownItems.Cast<ToolStripItem>().ToArray();
        }

        static void Click(ContextMenuStrip strip, string text)
        {
            // Single throws when no item, or more than one, has this text, so a mistyped size
            // fails the test instead of clicking nothing.
            SizeItems(strip).Single(i => i.Text == text).PerformClick();
        }

        static string Folder()
        {
            // A GUID-named folder keeps separate runs from seeing each other's output files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string Photo(string folder, string name, int width, int height)
        {
            string path = Path.Combine(folder, name);
            using (var bmp = new Bitmap(width, height))
                bmp.Save(path, ImageFormat.Jpeg);
            return path;
        }

        static Size SizeOf(string path)
        {
            // Disposing the image releases the file, so it can be read or overwritten again.
            using (var image = Image.FromFile(path))
                return image.Size;
        }

        [Fact]
        public void MenuShowsForASelectionHoldingAJpgOnly()
        {
            // Upper-case PHOTO.JPG still counts as a jpg, and a text file beside it does not stop
            // the menu.
            var strip = OpenMenu("PHOTO.JPG", "notes.txt");
            Assert.Equal("Изменение размера", Assert.Single(strip.Items.Cast<ToolStripItem>()).Text);
            Assert.Equal(new[] { "2500px", "1024px", "800px", "300px", "150px" }, SizeItems(strip).Select(i => i.Text));

            // A selection with no .jpg path, or an empty selection, gets no menu at all.
            Assert.Null(OpenMenu("a.png", "b.txt"));
            Assert.Null(OpenMenu());
        }

        [Fact]
        public void PickedSizeWritesResizedPhotosBesideTheirOriginals()
        {
            string folder = Folder();
            string notes = Path.Combine(folder, "notes.txt");
            File.WriteAllText(notes, "not a photo");
            var strip = OpenMenu(Photo(folder, "a.jpg", 2000, 1500), notes, Photo(folder, "B.JPG", 600, 900), Photo(folder, "small.jpg", 100, 80));
            // This snapshot means only temp files left behind by the click count below.
            var tempFiles = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp");

            Click(strip, "800px");

            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Except(tempFiles));
            Assert.False(File.Exists(Path.Combine(folder, "notes(resize).txt")));

            Assert.Equal(new Size(800, 600), SizeOf(Path.Combine(folder, "a(resize).jpg")));
            // The longer edge 900 becomes 800, and 600*800/900 = 533.3 comes out as 533. The
            // 100x80 photo is already under 800, so it keeps its size.
            Assert.Equal(new Size(533, 800), SizeOf(Path.Combine(folder, "B(resize).JPG")));
            Assert.Equal(new Size(100, 80), SizeOf(Path.Combine(folder, "small(resize).jpg")));
            Assert.Equal(new Size(2000, 1500), SizeOf(Path.Combine(folder, "a.jpg")));
            Assert.Equal(new Size(600, 900), SizeOf(Path.Combine(folder, "B.JPG")));
        }

        [Fact]
        public void EachItemCapsTheLongerEdgeAtItsOwnSize()
        {
            string folder = Folder();
            var strip = OpenMenu(Photo(folder, "wide.jpg", 3000, 2000));

            // Each click writes to the same output name, so the check reads whatever file the
            // latest click left.
            foreach (int size in new[] { 2500, 1024, 800, 300, 150 })
            {
                Click(strip, size + "px");
                Assert.Equal(size, SizeOf(Path.Combine(folder, "wide(resize).jpg")).Width);
            }
        }
    }
}
