/*
 * A details-view ListView that can take the Explorer visual theme and raises an event after each
 * add, clear or remove made through its own methods. ItemCollection is a separate list the caller
 * can keep in step by passing true to those methods. Changes made through Items directly raise
 * none of these events and leave ItemCollection untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Fenvato.Controls
{
    public class LogicList : ListView
    {
        #region native

        [DllImport("uxtheme.dll",
                CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern Int32 SetWindowTheme(IntPtr hwnd,
                string pszSubAppName, string pszSubIdList);

        #endregion
        /// <summary>
        /// Changed only by AddItem, ClearItems and RemoveItem, and only when their flag is true.
        /// </summary>
        public List<ListViewItem> ItemCollection = new List<ListViewItem>();
        #region fields

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region properties

        public LogicList()
        {
            View = View.Details;
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

        [DefaultValue(false)]
        [Description(@"Sets highlight style of items to same as windows explorer")]
        public bool ExplorerTheme { get; set; } = false;
        #endregion

        /// <summary>
        /// Leaves out the base call, so ColumnWidthChanging handlers are never raised; the width
        /// change itself is not cancelled.
        /// </summary>
        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {

        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Checked only here, when the control is created, so setting ExplorerTheme later does
            // not change a control that already exists.
            if (this.ExplorerTheme && IsWinVistaOrHigher())
            {
                SetWindowTheme(this.Handle, @"Explorer", null);
            }
        }

        private static bool IsWinVistaOrHigher()
        {
            var os = Environment.OSVersion;
            // Major version 6 or above on an NT platform counts as Vista or later.
            return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
        }
        public event EventHandler<ItemsAddedArgs> ItemAdded;
        public event EventHandler<ItemsClearedArgs> ItemsCleared;
        public event EventHandler<ItemsRemovedArgs> ItemRemoved;

        #region methods

        /// <summary>
        /// Items is updated first, then optionally ItemCollection, and only then is ItemAdded
        /// raised, so handlers see both lists already changed.
        /// </summary>
        public void AddItem(ListViewItem item, bool addToCollection = false)
        {
            Items.Add(item);
            if (addToCollection) ItemCollection.Add(item);
            ItemAdded?.Invoke(this, new ItemsAddedArgs(item));
        }

        /// <summary>
        /// ItemsCleared is raised even when clearCollection is false and ItemCollection still holds
        /// items.
        /// </summary>
        public void ClearItems(bool clearCollection = false)
        {
            Items.Clear();
            if (clearCollection) ItemCollection.Clear();
            ItemsCleared?.Invoke(this, new ItemsClearedArgs());
        }

        public void RemoveItem(ListViewItem item, bool removeFromCollection = false)
        {
            Items.Remove(item);
            if (removeFromCollection) ItemCollection.Remove(item);
            ItemRemoved?.Invoke(this, new ItemsRemovedArgs(item));
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
    public class ItemsAddedArgs : EventArgs
    {
        public ItemsAddedArgs(ListViewItem item)
        {
            this.Item = item;
        }

        public ListViewItem Item { get; set; }
    }
    public class ItemsClearedArgs : EventArgs
    {
        public ItemsClearedArgs()
        {
        }
    }
    public class ItemsRemovedArgs : EventArgs
    {
        public ItemsRemovedArgs(ListViewItem item)
        {
            this.Item = item;
        }

        public ListViewItem Item { get; set; }
    }
}
