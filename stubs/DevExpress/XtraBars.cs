// Small stand-in for the commercial WinForms control library the program was written against:
// its bar manager, bar items and popup menu, built on System.Windows.Forms tool strip items and
// ContextMenuStrip, with only the members the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs { }

    /// <summary>Holds the bar items of a form and the image collections their indexes point into.</summary>
    public class BarManager : Component
    {
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public List<BarItem> Items { get; } = new List<BarItem>();
    }

    /// <summary>One command; each link of it is a menu item that shows its caption and state and raises ItemClick.</summary>
    public class BarItem : Component
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();
        string caption = "", name = "";
        BarItemVisibility visibility;
        bool enabled = true;

        public string Caption { get { return caption; } set { caption = value; Show(); } }
        public string Name { get { return name; } set { name = value; Show(); } }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Show(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Show(); } }

        public event ItemClickEventHandler ItemClick;

        internal BarItemLink CreateLink()
        {
            var link = new BarItemLink(this);
            link.MenuItem.Click += (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs());
            links.Add(link);
            Show();
            return link;
        }

        void Show()
        {
            foreach (var link in links)
            {
                link.MenuItem.Text = caption;
                link.MenuItem.Name = name;
                link.MenuItem.Enabled = enabled;
                link.MenuItem.Available = visibility != BarItemVisibility.Never;
            }
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        internal ToolStripMenuItem MenuItem { get; } = new ToolStripMenuItem();
    }

    /// <summary>A tool bar of the form: each item added shows as one of its buttons.</summary>
    public class Bar : ToolStrip
    {
        public BarItemLink AddItem(BarItem item)
        {
            var link = item.CreateLink();
            Items.Add(link.MenuItem);
            return link;
        }
    }

    public class PopupMenu : ContextMenuStrip
    {
        public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();

        public BarItemLink AddItem(BarItem item)
        {
            var link = item.CreateLink();
            ItemLinks.Add(link);
            Items.Add(link.MenuItem);
            return link;
        }

        public void ShowPopup(Point screenPoint) { Show(screenPoint); }
    }
}
