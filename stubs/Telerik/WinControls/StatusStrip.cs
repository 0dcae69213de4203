// Stand-in for Telerik UI for WinForms (RadStatusStrip and its items, command bar elements, menus): only the members IxnoRia calls; written from its callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum RadStatusBarSizingMode { None, SizeGrip }

    public class CommandBarSeparator : RadItem
    {
        public bool VisibleInOverflowMenu { get; set; } = true;
    }

    public class RadProgressBarElement : RadItem
    {
        private int value1, maximum = 100, minimum;

        public int Value1 { get => value1; set { value1 = value; Raise(nameof(Value1)); } }
        public int Minimum { get => minimum; set { minimum = value; Raise(nameof(Minimum)); } }
        public int Maximum { get => maximum; set { maximum = value; Raise(nameof(Maximum)); } }
    }

    public class CommandBarStripElement : RadItem
    {
        public string DisplayName { get; set; }
        public bool EnableCustomizing { get; set; }
        public RadItemCollection Items { get; } = new RadItemCollection();
    }

    public class CommandBarRowElement : RadItem
    {
        public string DisplayName { get; set; }
        public bool UseDefaultDisplayName { get; set; }
        public List<CommandBarStripElement> Strips { get; } = new List<CommandBarStripElement>();
    }

    public class RadMenuItem : RadItem
    {
        public RadMenuItem() { }
        public RadMenuItem(string text) { Text = text; }
        public RadItemCollection Items { get; } = new RadItemCollection();
    }

    public class RadMenuSeparatorItem : RadItem
    {
    }

    /// <summary>A pop-up menu of RadMenuItems, shown as a ContextMenuStrip.</summary>
    public class RadDropDownMenu
    {
        public RadItemCollection Items { get; } = new RadItemCollection();

        public void Show(Control control, Point location)
        {
            var strip = new ContextMenuStrip();
            Fill(strip.Items, Items);
            strip.Closed += (s, e) => control.BeginInvoke(new Action(strip.Dispose));
            strip.Show(control, location);
        }

        private static void Fill(ToolStripItemCollection target, RadItemCollection items)
        {
            foreach (RadItem item in items)
            {
                if (item.Visibility == ElementVisibility.Collapsed) continue;
                if (item is RadMenuSeparatorItem) { target.Add(new ToolStripSeparator()); continue; }
                RadItem source = item;
                var entry = new ToolStripMenuItem(item.Text, item.Image, (s, e) => source.PerformClick()) { Enabled = item.Enabled, ToolTipText = item.ToolTipText };
                if (item is RadMenuItem m && m.Items.Count > 0) Fill(entry.DropDownItems, m.Items);
                target.Add(entry);
            }
        }
    }

    /// <summary>
    /// A bar (docked at the bottom) that lays out its items left to right - labels and buttons (image and/or
    /// text), separators, progress bars - gives the rest of the width to the items set to spring, draws them,
    /// shows their tool tips and raises their Click.
    /// </summary>
    public class RadStatusStrip : Control, ISupportInitialize
    {
        private readonly HashSet<RadItem> springs = new HashSet<RadItem>();
        private readonly Dictionary<RadItem, Rectangle> bounds = new Dictionary<RadItem, Rectangle>();
        private readonly ToolTip toolTip = new ToolTip();
        private RadItem hot;

        public RadStatusStrip()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Dock = DockStyle.Bottom;
            Size = new Size(300, 26);
            BackColor = Color.FromArgb(240, 240, 240);
            Items.ItemAdded = item => item.Changed = (el, name) => Repaint();
            Items.Changed = Repaint;
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        /// <summary>
        /// Stored only in this stub, so painting always uses the fixed colours set here; in
        /// Telerik, setting ThemeName restyles the control with that theme.
        /// </summary>
        public string ThemeName { get; set; }
        public RadItemCollection Items { get; } = new RadItemCollection();
        public RadStatusBarSizingMode SizingMode { get; set; }

        public void SetSpring(RadItem item, bool spring)
        {
            if (spring) springs.Add(item); else springs.Remove(item);
            Repaint();
        }

        private void Repaint()
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                if (IsHandleCreated) BeginInvoke(new Action(Repaint));
                return;
            }
            Invalidate();
        }

        private Size Measure(Graphics g, RadItem item)
        {
            Font font = item.Font ?? Font;
            int w;
            if (item is CommandBarSeparator) w = 6;
            else if (item is RadProgressBarElement) w = 100;
            else
            {
                bool image = item.Image != null && item.DisplayStyle != DisplayStyle.Text && item.DisplayStyle != DisplayStyle.None;
                bool text = item.Text.Length > 0 && item.DisplayStyle != DisplayStyle.Image && item.DisplayStyle != DisplayStyle.None;
                w = 6;
                if (image) w += item.Image.Width;
                if (text) w += TextRenderer.MeasureText(g, item.Text, font).Width + (image ? 3 : 0);
            }
            if (item.MinSize.Width > 0) w = Math.Max(w, item.MinSize.Width);
            if (item.MaxSize.Width > 0) w = Math.Min(w, item.MaxSize.Width);
            return new Size(w, Height);
        }

        private void Layout(Graphics g)
        {
            bounds.Clear();
            var widths = new Dictionary<RadItem, int>();
            int total = 0, springCount = 0;
            foreach (RadItem item in Items)
            {
                if (item.Visibility == ElementVisibility.Collapsed) continue;
                int w = Measure(g, item).Width;
                widths[item] = w;
                total += w;
                if (springs.Contains(item)) springCount++;
            }
            int grip = SizingMode == RadStatusBarSizingMode.SizeGrip ? 14 : 0;
            int extra = Math.Max(0, Width - 4 - grip - total);
            int x = 2;
            foreach (RadItem item in Items)
            {
                if (!widths.TryGetValue(item, out int w)) continue;
                if (springs.Contains(item) && springCount > 0)
                {
                    int add = extra / springCount;
                    w += add; extra -= add; springCount--;
                }
                bounds[item] = new Rectangle(x, 0, w, Height);
                x += w;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            g.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
            Layout(g);
            foreach (var pair in bounds)
            {
                RadItem item = pair.Key;
                Rectangle r = pair.Value;
                if (item.Visibility != ElementVisibility.Visible) continue;
                if (item is CommandBarSeparator)
                {
                    int cx = r.X + r.Width / 2;
                    g.DrawLine(SystemPens.ControlDark, cx, 4, cx, Height - 4);
                    continue;
                }
                if (item is RadProgressBarElement bar)
                {
                    int h = item.MinSize.Height > 0 ? Math.Min(item.MinSize.Height, Height - 4) : Height - 8;
                    var box = new Rectangle(r.X + 1, (Height - h) / 2, r.Width - 2, h);
                    g.FillRectangle(Brushes.White, box);
                    int range = Math.Max(1, bar.Maximum - bar.Minimum);
                    int fill = (int)((long)(box.Width - 1) * Math.Max(0, Math.Min(range, bar.Value1 - bar.Minimum)) / range);
                    using (var b = new SolidBrush(Color.FromArgb(119, 190, 99)))
                        g.FillRectangle(b, box.X + 1, box.Y + 1, fill, box.Height - 1);
                    g.DrawRectangle(SystemPens.ControlDark, box);
                    TextRenderer.DrawText(g, bar.Text, bar.Font ?? Font, box, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    continue;
                }
                if (item is RadButtonElement && item == hot)
                {
                    using (var b = new SolidBrush(Color.FromArgb(220, 232, 246))) g.FillRectangle(b, Rectangle.Inflate(r, -1, -2));
                    g.DrawRectangle(Pens.SteelBlue, r.X + 1, 2, r.Width - 3, Height - 5);
                }
                if (!item.BackColor.IsEmpty)
                    using (var b = new SolidBrush(item.BackColor)) g.FillRectangle(b, Rectangle.Inflate(r, -1, -2));
                int x = r.X + 3;
                bool image = item.Image != null && item.DisplayStyle != DisplayStyle.Text && item.DisplayStyle != DisplayStyle.None;
                bool text = item.Text.Length > 0 && item.DisplayStyle != DisplayStyle.Image && item.DisplayStyle != DisplayStyle.None;
                if (image)
                {
                    int ih = Math.Min(item.Image.Height, Height - 4);
                    int iw = item.Image.Width * ih / Math.Max(1, item.Image.Height);
                    int ix = text ? x : r.X + (r.Width - iw) / 2;
                    g.DrawImage(item.Image, ix, (Height - ih) / 2, iw, ih);
                    x = ix + iw + 3;
                }
                if (text)
                {
                    var tr = new Rectangle(x, 0, Math.Max(0, r.Right - x - 2), Height);
                    Color color = item.ForeColor.IsEmpty ? ForeColor : item.ForeColor;
                    TextRenderer.DrawText(g, item.Text, item.Font ?? Font, tr, item.Enabled ? color : SystemColors.GrayText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
            }
            if (SizingMode == RadStatusBarSizingMode.SizeGrip)
                for (int i = 0; i < 3; i++)
                    g.DrawLine(SystemPens.ControlDark, Width - 3 - i * 4, Height - 2, Width - 2, Height - 3 - i * 4);
        }

        private RadItem HitTest(Point p)
        {
            foreach (var pair in bounds)
                if (pair.Value.Contains(p) && pair.Key.Visibility == ElementVisibility.Visible) return pair.Key;
            return null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RadItem item = HitTest(e.Location);
            if (item == hot) return;
            hot = item;
            toolTip.SetToolTip(this, item?.ToolTipText ?? "");
            Cursor = item is RadButtonElement ? Cursors.Hand : Cursors.Default;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            RadItem item = HitTest(e.Location);
            if (item != null && item.Enabled && e.Button == MouseButtons.Left) item.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        /// <summary>
        /// Both are empty in this stub, while Telerik controls use them to hold back layout and
        /// updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}
