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
    /// <summary>
    /// Explorer offers this menu for the .jpg file class. CanShowMenu narrows it further for each
    /// selection.
    /// </summary>
    [ComVisible(true)]
    [COMServerAssociation(AssociationType.ClassOfExtension, ".jpg")]
    public class FastPhotoResizerLib : SharpContextMenu
    {
        #region Contextmenu
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem resizeToolStripMenuItem;
        ToolStripMenuItem toolStripMenuItem2;
        ToolStripMenuItem toolStripMenuItem3;
        ToolStripMenuItem toolStripMenuItem4;
        ToolStripMenuItem toolStripMenuItem5;
        ToolStripMenuItem toolStripMenuItem6;
        List<string> files;
        /// <summary>
        /// Builds the menu tree fresh on each call. Each size item's Click handler resizes every
        /// path in files, so files must be set before a click arrives.
        /// </summary>
        public void Init()
        {
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip();
            this.resizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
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
            this.toolStripMenuItem4,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem6,
            this.toolStripMenuItem5});
            this.resizeToolStripMenuItem.Name = "resizeToolStripMenuItem";
            this.resizeToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.resizeToolStripMenuItem.Text = "Изменение размера";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem4.Text = "2500px";
            // Each handler passes the same value as maximum width and height, so the longer edge
            // of each photo is capped at that size.
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem2.Text = "1024px";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem3.Text = "800px";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem5.Text = "150px";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem5";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem6.Text = "300px";
            this.toolStripMenuItem6.Click += new System.EventHandler(toolStripMenuItem6_Click);
            this.contextMenuStrip1.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns true if at least one selected path has a .jpg extension, compared
        /// case-insensitively, so "PHOTO.JPG" also counts. An empty selection gives false and no
        /// menu.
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
        /// Files are processed one by one on the calling thread. An exception from one file stops
        /// the rest of the loop.
        /// </summary>
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(2500, 2500, item);
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(1024, 1024, item);
            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(800, 800, item);
            }
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(150, 150, item);
            }
        }
        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            foreach (var item in this.files)
            {
                resizer.ResizeImage(300, 300, item);
            }
        }
        
        /// <summary>
        /// The setter requires a List&lt;string&gt;. Any other IEnumerable makes the cast throw
        /// InvalidCastException, and null is stored as null.
        /// </summary>
        public IEnumerable<string> Files
        {
            get { return this.files; }
            set { this.files = (List<string>)value; }
        }
    }
}
