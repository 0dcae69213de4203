// Stand-in for Telerik UI for WinForms (drop-down lists, checked drop-down list and their items): only the members IxnoRia calls; written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls
{
    /// <summary>
    /// Imitates Telerik's drop-down controls on top of WinForms. A RadListDataItemCollection holds
    /// the items and reports inserts, removals, clears, text changes and check changes through
    /// callbacks that each owning control wires up in its constructor. RadDropDownList copies every
    /// change into the ComboBox item list it inherits and draws the items itself.
    /// RadCheckedDropDownList paints each checked item as a token with a close mark, and toggles
    /// checks from a context menu that lists all items.
    /// </summary>
    public enum RadDropDownStyle { DropDown, DropDownList }
}

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position) { Position = position; }
        public int Position { get; }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadListDataItem
    {
        private string text = "";
        private bool isChecked;

        public RadListDataItem() { }
        public RadListDataItem(string text) { Text = text; }
        public RadListDataItem(string text, object value) { Text = text; Value = value; }

        internal RadListDataItemCollection Owner { get; set; }

        public string Text { get => text; set { text = value ?? ""; Owner?.OnItemChanged(this); } }
        public object Value { get; set; }
        public Image Image { get; set; }
        public TextImageRelation TextImageRelation { get; set; } = TextImageRelation.ImageBeforeText;
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public Font Font { get; set; }

        /// <summary>Checked state (shown by RadCheckedDropDownList).</summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Owner?.OnItemChecked(this);
            }
        }

        public override string ToString() => Text;
    }

    public class RadCheckedListDataItem : RadListDataItem
    {
        public RadCheckedListDataItem() { }
        public RadCheckedListDataItem(string text) : base(text) { }
        public RadCheckedListDataItem(string text, bool isChecked) : base(text) { Checked = isChecked; }
    }

    /// <summary>The Items of a drop-down list: added strings become items; IndexOf(string) finds by text.</summary>
    public class RadListDataItemCollection : IEnumerable<RadListDataItem>
    {
        private readonly List<RadListDataItem> items = new List<RadListDataItem>();
        private readonly Func<string, RadListDataItem> create;
        internal Action<int, RadListDataItem> Inserted;
        internal Action<int> Removed;
        internal Action Cleared;
        internal Action<RadListDataItem> ItemChanged;
        internal Action<RadListDataItem> ItemChecked;

        internal RadListDataItemCollection(Func<string, RadListDataItem> create) { this.create = create; }

        public int Count => items.Count;

        public RadListDataItem this[int index] => items[index];

        public RadListDataItem Add(string text)
        {
            RadListDataItem item = create(text);
            Add(item);
            return item;
        }

        public void Add(RadListDataItem item)
        {
            item.Owner = this;
            items.Add(item);
            Inserted?.Invoke(items.Count - 1, item);
        }

        public void AddRange(IEnumerable<RadListDataItem> range)
        {
            foreach (var item in range) Add(item);
        }

        public bool Remove(RadListDataItem item)
        {
            int index = items.IndexOf(item);
            if (index < 0) return false;
            item.Owner = null;
            items.RemoveAt(index);
            Removed?.Invoke(index);
            return true;
        }

        public void Clear()
        {
            foreach (var item in items) item.Owner = null;
            items.Clear();
            Cleared?.Invoke();
        }

        public int IndexOf(RadListDataItem item) => items.IndexOf(item);
        public int IndexOf(string text) => items.FindIndex(i => i.Text == text);
        public IEnumerator<RadListDataItem> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        internal void OnItemChanged(RadListDataItem item) => ItemChanged?.Invoke(item);
        internal void OnItemChecked(RadListDataItem item) => ItemChecked?.Invoke(item);
    }

    /// <summary>A ComboBox whose Items are RadListDataItems (drawn with their image and font).</summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        /// <summary>
        /// This stub derives from the WinForms ComboBox, which Telerik's RadDropDownList does not.
        /// It also starts in DropDownList style, while Telerik's default style is DropDown.
        /// </summary>
        public RadDropDownList()
        {
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 18;
            Items = new RadListDataItemCollection(t => new RadListDataItem(t))
            {
                Inserted = (i, item) => base.Items.Insert(i, item),
                Removed = i => base.Items.RemoveAt(i),
                Cleared = () => base.Items.Clear(),
                ItemChanged = item => Invalidate()
            };
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public string NullText { get; set; }

        public new RadListDataItemCollection Items { get; }

        public new RadDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown;
            set
            {
                base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                DrawMode = value == RadDropDownStyle.DropDownList ? DrawMode.OwnerDrawFixed : DrawMode.Normal;
            }
        }

        public new RadListDataItem SelectedItem
        {
            get => base.SelectedItem as RadListDataItem;
            set => base.SelectedItem = value;
        }

        /// <summary>An index outside the list selects nothing.</summary>
        public override int SelectedIndex
        {
            get => base.SelectedIndex;
            set => base.SelectedIndex = value >= 0 && value < base.Items.Count ? value : -1;
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(SelectedIndex));
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                RadListDataItem item = Items[e.Index];
                int x = e.Bounds.X + 2;
                if (item.Image != null)
                {
                    int h = Math.Min(item.Image.Height, e.Bounds.Height);
                    int w = item.Image.Width * h / Math.Max(1, item.Image.Height);
                    e.Graphics.DrawImage(item.Image, x, e.Bounds.Y + (e.Bounds.Height - h) / 2, w, h);
                    x += w + 3;
                }
                Rectangle r = new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, item.Text, item.Font ?? Font, r, e.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class TextBlockElement : RadItem
    {
    }

    /// <summary>The token of one checked item in a RadCheckedDropDownList.</summary>
    public class TokenizedTextBlockElement : TextBlockElement
    {
        public RadListDataItem Item { get; internal set; }
    }

    public delegate void TextBlockFormattingEventHandler(object sender, TextBlockFormattingEventArgs e);

    public class TextBlockFormattingEventArgs : EventArgs
    {
        public TextBlockFormattingEventArgs(TextBlockElement textBlock, string text) { TextBlock = textBlock; Text = text; }
        public TextBlockElement TextBlock { get; }
        public string Text { get; }
    }

    public delegate void RadCheckedListDataItemEventHandler(object sender, RadCheckedListDataItemEventArgs e);

    public class RadCheckedListDataItemEventArgs : EventArgs
    {
        public RadCheckedListDataItemEventArgs(RadCheckedListDataItem item) { Item = item; }
        public RadCheckedListDataItem Item { get; }
    }

    /// <summary>
    /// A box that shows each checked item as a token with a close mark (click it to uncheck) and a drop-down
    /// button that lists all items with check marks.
    /// </summary>
    public class RadCheckedDropDownList : Control, ISupportInitialize
    {
        private const int ArrowWidth = 18;
        private readonly List<KeyValuePair<Rectangle, RadListDataItem>> closeMarks = new List<KeyValuePair<Rectangle, RadListDataItem>>();

        /// <summary>
        /// This stub derives straight from Control, while Telerik's RadCheckedDropDownList derives
        /// from RadDropDownList.
        /// </summary>
        public RadCheckedDropDownList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            Size = new Size(200, 22);
            Items = new RadListDataItemCollection(t => new RadCheckedListDataItem(t))
            {
                Inserted = (i, item) => Invalidate(),
                Removed = i => Invalidate(),
                Cleared = Invalidate,
                ItemChanged = item => Invalidate(),
                ItemChecked = item =>
                {
                    Invalidate();
                    if (item is RadCheckedListDataItem c) ItemCheckedChanged?.Invoke(this, new RadCheckedListDataItemEventArgs(c));
                }
            };
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadListDataItemCollection Items { get; }
        private IEnumerable<RadListDataItem> CheckedItems => Items.Where(i => i.Checked).ToList();

        public override string Text
        {
            get => string.Join(";", CheckedItems.Select(i => i.Text));
            set { }
        }

        public event RadCheckedListDataItemEventHandler ItemCheckedChanged;
        public event TextBlockFormattingEventHandler TextBlockFormatting;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Enabled ? BackColor : SystemColors.Control);
            closeMarks.Clear();
            int x = 3, y = 3, lineHeight = 0, right = Width - ArrowWidth - 3;
            foreach (RadListDataItem item in CheckedItems)
            {
                var token = new TokenizedTextBlockElement { Item = item, Text = item.Text };
                TextBlockFormatting?.Invoke(this, new TextBlockFormattingEventArgs(token, item.Text));
                Font font = token.Font ?? item.Font ?? Font;
                Size textSize = TextRenderer.MeasureText(g, item.Text, font);
                int h = textSize.Height + 4, w = textSize.Width + 6 + h;
                if (x > 3 && x + w > right) { x = 3; y += lineHeight + 3; lineHeight = 0; }
                var rect = new Rectangle(x, y, w, h);
                using (var fill = new SolidBrush(token.BackColor.IsEmpty ? Color.FromArgb(226, 238, 252) : token.BackColor))
                    g.FillRectangle(fill, rect);
                g.DrawRectangle(Pens.SteelBlue, rect);
                TextRenderer.DrawText(g, item.Text, font, new Rectangle(x + 3, y + 2, textSize.Width, textSize.Height),
                    token.ForeColor.IsEmpty ? ForeColor : token.ForeColor, TextFormatFlags.Left | TextFormatFlags.NoPadding);
                var mark = new Rectangle(rect.Right - h + 3, y + 3, h - 6, h - 6);
                g.DrawLine(Pens.DimGray, mark.Left, mark.Top, mark.Right, mark.Bottom);
                g.DrawLine(Pens.DimGray, mark.Left, mark.Bottom, mark.Right, mark.Top);
                closeMarks.Add(new KeyValuePair<Rectangle, RadListDataItem>(Rectangle.Inflate(mark, 2, 2), item));
                x += w + 3;
                lineHeight = Math.Max(lineHeight, h);
            }
            var arrow = ArrowRect;
            ControlPaint.DrawComboButton(g, arrow, Enabled ? ButtonState.Normal : ButtonState.Inactive);
            g.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }

        private Rectangle ArrowRect => new Rectangle(Width - ArrowWidth - 1, 1, ArrowWidth, Math.Min(Height - 2, 20));

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!Enabled || e.Button != MouseButtons.Left) return;
            foreach (var mark in closeMarks)
                if (mark.Key.Contains(e.Location)) { mark.Value.Checked = false; return; }
            if (ArrowRect.Contains(e.Location) || Items.Count > 0) ShowDropDown();
        }

        /// <summary>Opens the list of all items; clicking one toggles its check.</summary>
        private void ShowDropDown()
        {
            var menu = new ContextMenuStrip { ShowCheckMargin = true, ShowImageMargin = false };
            foreach (RadListDataItem item in Items)
            {
                RadListDataItem it = item;
                var entry = new ToolStripMenuItem(it.Text) { Checked = it.Checked, CheckOnClick = true };
                entry.CheckedChanged += (s, e) => it.Checked = entry.Checked;
                menu.Items.Add(entry);
            }
            menu.Closed += (s, e) => BeginInvoke(new Action(menu.Dispose));
            menu.MinimumSize = new Size(Width, 0);
            menu.Show(this, new Point(0, Math.Min(Height, 22)));
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }
}
