/*
 * Adds a shell context menu for .jpg files that offers fixed sizes and writes a scaled copy of
 * each selected photo. CanShowMenu decides whether the menu appears at all. CreateMenu then stores
 * the selected .jpg paths in the files list and calls Init to build a new menu strip whose size
 * items each carry a click handler. Each handler later walks that stored list and passes every
 * path to resizer.ResizeImage with a square bounding box, so the list must be set before any
 * click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using SharpShell.Attributes;
using SharpShell.SharpContextMenu;
using System.IO;

namespace FastPhotoResizerLib
{
    [ComVisible(true)]
    [COMServerAssociation(AssociationType.ClassOfExtension, ".jpg")]
    public class FastPhotoResizerLib : SharpContextMenu
    {
        #region Contextmenu
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem resizeToolStripMenuItem;
        ToolStripMenuItem size1024ToolStripMenuItem;
        ToolStripMenuItem size800ToolStripMenuItem;
        ToolStripMenuItem size2500ToolStripMenuItem;
        ToolStripMenuItem size150ToolStripMenuItem;
        ToolStripMenuItem size300ToolStripMenuItem;
        /// <summary>
        /// Filled by CreateMenu through Files and null until then, so the click handlers depend on
        /// CreateMenu having run first.
        /// </summary>
        List<string> files;
        /// <summary>
        /// Builds a fresh strip with one top item holding five size items, in the order 2500, 1024,
        /// 800, 300, 150, and wires each item to its handler; calling it again replaces the earlier
        /// strip and items.
        /// </summary>
        public void Init()
        {
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.resizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size2500ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size1024ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size800ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size150ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size300ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            // Layout stays suspended while the items are added, and ResumeLayout(false) at the end
            // does not force an immediate layout pass.
            this.contextMenuStrip1.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resizeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(186, 48);
            // 
            // resizeToolStripMenuItem
            // 
            this.resizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.size2500ToolStripMenuItem,
            this.size1024ToolStripMenuItem,
            this.size800ToolStripMenuItem,
            this.size300ToolStripMenuItem,
            this.size150ToolStripMenuItem});
            this.resizeToolStripMenuItem.Name = "resizeToolStripMenuItem";
            this.resizeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.resizeToolStripMenuItem.Text = "Изменение размера";
            // 
            // size2500ToolStripMenuItem
            // 
            this.size2500ToolStripMenuItem.Name = "toolStripMenuItem4";
            this.size2500ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.size2500ToolStripMenuItem.Text = "2500px";
            this.size2500ToolStripMenuItem.Click += new System.EventHandler(this.size2500ToolStripMenuItem_Click);
            // 
            // size1024ToolStripMenuItem
            // 
            this.size1024ToolStripMenuItem.Name = "toolStripMenuItem2";
            this.size1024ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.size1024ToolStripMenuItem.Text = "1024px";
            this.size1024ToolStripMenuItem.Click += new System.EventHandler(this.size1024ToolStripMenuItem_Click);
            // 
            // size800ToolStripMenuItem
            // 
            this.size800ToolStripMenuItem.Name = "toolStripMenuItem3";
            this.size800ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.size800ToolStripMenuItem.Text = "800px";
            this.size800ToolStripMenuItem.Click += new System.EventHandler(this.size800ToolStripMenuItem_Click);
            // 
            // size150ToolStripMenuItem
            // 
            this.size150ToolStripMenuItem.Name = "toolStripMenuItem5";
            this.size150ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.size150ToolStripMenuItem.Text = "150px";
            this.size150ToolStripMenuItem.Click += new System.EventHandler(this.size150ToolStripMenuItem_Click);
            // 
            // size300ToolStripMenuItem
            // 
            this.size300ToolStripMenuItem.Name = "toolStripMenuItem5";
            this.size300ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.size300ToolStripMenuItem.Text = "300px";
            this.size300ToolStripMenuItem.Click += new System.EventHandler(size300ToolStripMenuItem_Click);
            this.contextMenuStrip1.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns true when at least one selected path has a .jpg extension in any letter case, so
        /// a mixed selection still shows the menu; an empty selection gives false.
        /// </summary>
        protected override bool CanShowMenu()
        {
            bool result = false;
            foreach (string selectedItemPath in this.SelectedItemPaths)
            {
                if (Path.GetExtension(selectedItemPath).ToLower() == ".jpg")
                {
                    result = true;
                }
            }
            return result;
        }
       

        protected override ContextMenuStrip CreateMenu()
        {
            // The .jpg paths of the selection are stored before the menu is built, so the click
            // handlers later work on the photos that were selected when the menu opened.
            this.Files = this.SelectedItemPaths.Where(p => Path.GetExtension(p).ToLower() == ".jpg").ToList();
            // Runs after Files is set, so each opening of the menu gets new items bound to the
            // current selection.
            this.Init();
            return this.contextMenuStrip1;
        }
        private void Resize()
        {
            foreach (string selectedItemPath in this.SelectedItemPaths)
            {
                MessageBox.Show(selectedItemPath);
            }
        }
        /// <summary>
        /// Fits every stored photo into a 2500 by 2500 box keeping its aspect ratio and saves
        /// name(resize).jpg beside the original; an exception on one file leaves the rest of the
        /// list unprocessed.
        /// </summary>
        private void size2500ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(2500, 2500, item);
            }
        }

        private void size1024ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                // Example: a 4000x3000 photo gives a ratio of 1024 / 4000 = 0.256, and 3000 *
                // 0.256 = 768 fits, so the copy is 1024x768; a photo within 1024 on both sides
                // keeps its size.
                resizer.ResizeImage(1024, 1024, item);
            }
        }

        private void size800ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(800, 800, item);
            }
        }

        private void size150ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                // A tall 3000x4000 photo fails the width-first check, because 4000 * 0.05 = 200
                // exceeds 150, so the height is scaled instead: 3000 * 0.0375 = 112.5 truncates to
                // 112, giving 112x150.
                resizer.ResizeImage(150, 150, item);
            }
        }
        private void size300ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(300, 300, item);
            }
        }
        
        public IEnumerable<string> Files
        {
            get { return this.files; }
            // The setter casts to List<string>, so only a List<string> may be assigned; CreateMenu
            // supplies one through ToList.
            set { this.files = (List<string>)value; }
        }
    }
}
