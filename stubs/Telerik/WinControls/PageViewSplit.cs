// Stand-in for Telerik UI for WinForms (RadPageView with pages, RadSplitContainer with split panels): only the members IxnoRia calls; written from its callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI.Docking;

namespace Telerik.WinControls.UI
{
    [Flags]
    public enum StripViewButtons { None = 0, Auto = 1, All = 2 }

    public class RadPageViewElement : RadItem
    {
    }

    public class RadPageViewStripElement : RadPageViewElement
    {
        public StripViewButtons StripButtons { get; set; } = StripViewButtons.Auto;
    }

    /// <summary>The tab of a page; Collapsed takes the page out of the strip.</summary>
    public class RadPageViewItem : RadItem
    {
    }

    public class RadPageViewPage : TabPage
    {
        private Image image;

        public RadPageViewPage()
        {
            UseVisualStyleBackColor = true;
            Item.Changed = (el, name) =>
            {
                if (name == nameof(RadElement.Visibility)) (Parent as RadPageView ?? Owner)?.UpdateItemVisibility(this);
            };
        }

        internal RadPageView Owner { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadPageViewItem Item { get; } = new RadPageViewItem();
        public SizeF ItemSize { get; set; }

        public Image Image
        {
            get => image;
            set { image = value; (Parent as RadPageView)?.ApplyImage(this); }
        }
    }

    /// <summary>A TabControl whose pages are RadPageViewPages.</summary>
    public class RadPageView : TabControl, ISupportInitialize
    {
        private readonly List<RadPageViewPage> allPages = new List<RadPageViewPage>();

        public RadPageView()
        {
            ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadPageViewStripElement ViewElement { get; } = new RadPageViewStripElement();
        public IEnumerable<RadPageViewPage> Pages => allPages;

        public RadPageViewPage SelectedPage
        {
            get => SelectedTab as RadPageViewPage;
            set { if (value != null && TabPages.Contains(value)) SelectedTab = value; }
        }

        public event EventHandler SelectedPageChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedPageChanged?.Invoke(this, e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RadPageViewPage page)
            {
                page.Owner = this;
                if (!allPages.Contains(page)) allPages.Add(page);
                ApplyImage(page);
            }
        }

        internal void ApplyImage(RadPageViewPage page)
        {
            if (page.Image == null) { page.ImageIndex = -1; return; }
            ImageList.Images.Add(page.Image);
            page.ImageIndex = ImageList.Images.Count - 1;
        }

        internal void UpdateItemVisibility(RadPageViewPage page)
        {
            bool visible = page.Item.Visibility != ElementVisibility.Collapsed;
            bool shown = TabPages.Contains(page);
            if (visible == shown) return;
            if (!visible) { TabPages.Remove(page); return; }
            int index = 0;
            foreach (RadPageViewPage p in allPages)
            {
                if (p == page) break;
                if (TabPages.Contains(p)) index++;
            }
            TabPages.Insert(index, page);
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SplitterElement : RadElement
    {
        public bool Fixed { get; set; }
    }

    public class SplitPanelSizeInfo
    {
        public SplitPanelSizeMode SizeMode { get; set; } = SplitPanelSizeMode.Auto;
        public Size AbsoluteSize { get; set; }
        public Size MaximumSize { get; set; }
        public Size MinimumSize { get; set; }
        public Size SplitterCorrection { get; set; }
        public SizeF AutoSizeScale { get; set; }
        public SizeF RelativeRatio { get; set; }
    }

    public class SplitPanel : Panel, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public SplitPanelSizeInfo SizeInfo { get; } = new SplitPanelSizeInfo();
        public bool Collapsed { get => !Visible; set => Visible = !value; }

        /// <summary>The size last given by code (not by the container's layout): an Absolute panel keeps it.</summary>
        internal Size DesignSize { get; private set; }
        internal bool InLayout { get; set; }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (!InLayout && (specified & BoundsSpecified.Size) != 0) DesignSize = new Size(width, height);
            base.SetBoundsCore(x, y, width, height, specified);
        }

        [Browsable(true)]
        public override string Text { get => base.Text; set => base.Text = value; }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>
    /// Lays its SplitPanels side by side (Orientation.Vertical) or stacked (Horizontal): Absolute panels keep
    /// their size, the others share the rest; MaximumSize/MinimumSize hold; a splitter not Fixed can be dragged.
    /// </summary>
    public class RadSplitContainer : Panel, ISupportInitialize
    {
        private readonly List<SplitterElement> splitters = new List<SplitterElement>();
        private int splitterWidth = 4;
        private Orientation orientation = Orientation.Vertical;
        private int dragIndex = -1, dragStart;

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }

        public Orientation Orientation
        {
            get => orientation;
            set { orientation = value; PerformLayout(); }
        }

        public int SplitterWidth
        {
            get => splitterWidth;
            set { splitterWidth = Math.Max(0, value); PerformLayout(); }
        }

        public IList<SplitterElement> Splitters
        {
            get
            {
                int n = Math.Max(0, Panels.Count - 1);
                while (splitters.Count < n) splitters.Add(new SplitterElement());
                return splitters;
            }
        }

        private List<SplitPanel> Panels => Controls.OfType<SplitPanel>().ToList();

        private bool Stacked => orientation == Orientation.Horizontal;
        private static int Axis(Size s, bool stacked) => stacked ? s.Height : s.Width;

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            List<SplitPanel> panels = Panels.Where(p => p.Visible).ToList();
            if (panels.Count == 0) return;
            bool stacked = Stacked;
            int total = Axis(ClientSize, stacked) - splitterWidth * (panels.Count - 1);
            var sizes = new int[panels.Count];
            int used = 0;
            var flexible = new List<int>();
            for (int i = 0; i < panels.Count; i++)
            {
                SplitPanelSizeInfo info = panels[i].SizeInfo;
                if (info.SizeMode == SplitPanelSizeMode.Absolute)
                {
                    Size absolute = !info.AbsoluteSize.IsEmpty ? info.AbsoluteSize : !panels[i].DesignSize.IsEmpty ? panels[i].DesignSize : panels[i].Size;
                    sizes[i] = Clamp(Axis(absolute, stacked), info, stacked);
                    used += sizes[i];
                }
                else flexible.Add(i);
            }
            int rest = Math.Max(0, total - used);
            if (flexible.Count == 0) sizes[panels.Count - 1] += rest;
            else
            {
                float weights = flexible.Sum(i => Weight(panels[i], stacked));
                int given = 0;
                for (int k = 0; k < flexible.Count; k++)
                {
                    int i = flexible[k];
                    int size = k == flexible.Count - 1 ? rest - given : (int)(rest * Weight(panels[i], stacked) / weights);
                    sizes[i] = Clamp(size, panels[i].SizeInfo, stacked);
                    given += sizes[i];
                }
            }
            int pos = 0;
            for (int i = 0; i < panels.Count; i++)
            {
                panels[i].InLayout = true;
                panels[i].Bounds = stacked ? new Rectangle(0, pos, ClientSize.Width, sizes[i]) : new Rectangle(pos, 0, sizes[i], ClientSize.Height);
                panels[i].InLayout = false;
                pos += sizes[i] + splitterWidth;
            }
        }

        private static float Weight(SplitPanel p, bool stacked)
        {
            float scale = stacked ? p.SizeInfo.AutoSizeScale.Height : p.SizeInfo.AutoSizeScale.Width;
            return 1f + Math.Max(0f, scale);
        }

        private static int Clamp(int size, SplitPanelSizeInfo info, bool stacked)
        {
            int max = Axis(info.MaximumSize, stacked), min = Axis(info.MinimumSize, stacked);
            if (max > 0) size = Math.Min(size, max);
            return Math.Max(Math.Max(0, min), size);
        }

        /// <summary>Index of the splitter under the point, or -1.</summary>
        private int SplitterAt(Point p)
        {
            List<SplitPanel> panels = Panels.Where(x => x.Visible).ToList();
            for (int i = 0; i < panels.Count - 1; i++)
            {
                Rectangle b = panels[i].Bounds;
                int start = Stacked ? b.Bottom : b.Right;
                int at = Stacked ? p.Y : p.X;
                if (at >= start && at < start + Math.Max(splitterWidth, 1)) return i;
            }
            return -1;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int index = dragIndex >= 0 ? dragIndex : SplitterAt(e.Location);
            bool movable = index >= 0 && index < Splitters.Count && !Splitters[index].Fixed;
            Cursor = movable ? (Stacked ? Cursors.HSplit : Cursors.VSplit) : Cursors.Default;
            if (dragIndex < 0) return;
            int at = Stacked ? e.Y : e.X;
            int delta = at - dragStart;
            if (delta == 0) return;
            List<SplitPanel> panels = Panels.Where(x => x.Visible).ToList();
            SplitPanel before = panels[dragIndex], after = panels[dragIndex + 1];
            if (after.SizeInfo.SizeMode == SplitPanelSizeMode.Absolute && before.SizeInfo.SizeMode != SplitPanelSizeMode.Absolute)
                after.SizeInfo.AbsoluteSize = Grow(after.Size, -delta);
            else
            {
                before.SizeInfo.SizeMode = SplitPanelSizeMode.Absolute;
                before.SizeInfo.AbsoluteSize = Grow(before.Size, delta);
            }
            dragStart = at;
            PerformLayout();
        }

        private Size Grow(Size s, int delta) => Stacked ? new Size(s.Width, Math.Max(0, s.Height + delta)) : new Size(Math.Max(0, s.Width + delta), s.Height);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int index = SplitterAt(e.Location);
            if (e.Button == MouseButtons.Left && index >= 0 && index < Splitters.Count && !Splitters[index].Fixed)
            {
                dragIndex = index;
                dragStart = Stacked ? e.Y : e.X;
                Capture = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragIndex = -1;
            Capture = false;
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Telerik.WinControls.UI.Docking
{
    public enum SplitPanelSizeMode { Auto, Absolute, Relative, Fill }
}
