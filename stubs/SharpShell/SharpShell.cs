// Stand-in for SharpShell, which the package registry here does not serve. It holds only what
// FastPhotoResizerLib uses, and OpenMenu, through which a host (stubs/Explorer) hands in the
// selection and asks for the menu, as Windows Explorer does through COM.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SharpShell.Attributes
{
    public enum AssociationType
    {
        ClassOfExtension
    }

    /// <summary>
    /// Names the file classes a shell extension is registered for. It only holds its data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class COMServerAssociationAttribute : Attribute
    {
        public COMServerAssociationAttribute(AssociationType associationType, params string[] associations)
        {
            this.AssociationType = associationType;
            this.Associations = associations;
        }

        public AssociationType AssociationType { get; private set; }

        public IEnumerable<string> Associations { get; private set; }
    }
}

namespace SharpShell.SharpContextMenu
{
    public abstract class SharpContextMenu
    {
        public IEnumerable<string> SelectedItemPaths { get; private set; }

        protected abstract bool CanShowMenu();

        protected abstract ContextMenuStrip CreateMenu();

        /// <summary>
        /// Keeps the selection as a List&lt;string&gt; and returns the menu for it, or null when
        /// CanShowMenu says the selection gets none.
        /// </summary>
        public ContextMenuStrip OpenMenu(IEnumerable<string> selectedItemPaths)
        {
            this.SelectedItemPaths = selectedItemPaths.ToList();
            return this.CanShowMenu() ? this.CreateMenu() : null;
        }
    }
}
