// Stand-in for Telerik UI for WinForms (element tree: RadElement, RadItem, primitives, enums): only the members IxnoRia calls; written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility { Visible, Hidden, Collapsed }

    public enum GradientStyles { Solid, Linear }

    public enum DisplayStyle { None, Text, Image, ImageAndText }

    /// <summary>Key of an element property for SetValue.</summary>
    public sealed class RadProperty
    {
        public string Name { get; }
        internal RadProperty(string name) { Name = name; }
    }

    /// <summary>
    /// A light element: a bag of the properties the forms set. Every change calls Changed, so the owning
    /// control can apply it or repaint.
    /// </summary>
    public class RadElement
    {
        private readonly List<RadElement> children = new List<RadElement>();
        private ElementVisibility visibility = ElementVisibility.Visible;
        private bool enabled = true;
        private Size minSize, maxSize;

        /// <summary>Called with the property name after any change.</summary>
        internal Action<RadElement, string> Changed;

        public string Name { get; set; }
        public object Tag { get; set; }

        public ElementVisibility Visibility
        {
            get => visibility;
            set { if (visibility != value) { visibility = value; Raise(nameof(Visibility)); } }
        }

        public bool Enabled
        {
            get => enabled;
            set { if (enabled != value) { enabled = value; Raise(nameof(Enabled)); } }
        }

        public Size MinSize { get => minSize; set { minSize = value; Raise(nameof(MinSize)); } }
        public Size MaxSize { get => maxSize; set { maxSize = value; Raise(nameof(MaxSize)); } }
        /// <summary>
        /// Shares its field with MaxSize and reports the change as "MaxSize".
        /// </summary>
        public Size MaximumSize { get => maxSize; set { maxSize = value; Raise(nameof(MaxSize)); } }

        // Designer-set layout/look values that the stand-in keeps but does not draw.
        public float AngleTransform { get; set; }
        public int BorderHighlightThickness { get; set; }
        public StringAlignment StringAlignment { get; set; }
        public bool FlipText { get; set; }
        public ContentAlignment Alignment { get; set; }
        public bool ApplyShapeToControl { get; set; }

        public RadElement Parent { get; private set; }

        public IList<RadElement> Children => children;

        public RadElement GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        internal void AddChild(RadElement child)
        {
            child.Parent = this;
            children.Add(child);
        }

        /// <summary>
        /// Writes the public property of the same name by reflection, so Changed is raised through
        /// that property's setter. A name with no writable property of that name is dropped
        /// silently, where Telerik would keep the value in its own store.
        /// </summary>
        public virtual void SetValue(RadProperty property, object value)
        {
            var p = GetType().GetProperty(property.Name);
            if (p != null && p.CanWrite) p.SetValue(this, value, null);
        }

        /// <summary>
        /// Each change also travels up the parent chain as "Child", so a control listening on its
        /// root element hears about changes to any descendant.
        /// </summary>
        protected void Raise(string property)
        {
            Changed?.Invoke(this, property);
            Parent?.Raise("Child");
        }
    }

    public class VisualElement : RadElement
    {
        public static readonly RadProperty BackColorProperty = new RadProperty(nameof(BackColor));
        public static readonly RadProperty ForeColorProperty = new RadProperty(nameof(ForeColor));

        private Color backColor = Color.Empty, foreColor = Color.Empty;
        private Font font;

        public Color BackColor { get => backColor; set { backColor = value; Raise(nameof(BackColor)); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Raise(nameof(ForeColor)); } }
        /// <summary>Null: the owner's font.</summary>
        public Font Font { get => font; set { font = value; Raise(nameof(Font)); } }
    }

    /// <summary>The root of a control's element tree.</summary>
    public class RootRadElement : VisualElement
    {
    }

    /// <summary>An element with text, image and a Click event (status strip items, menu items, buttons).</summary>
    public class RadItem : VisualElement
    {
        private string text = "";
        private Image image;
        private DisplayStyle displayStyle = DisplayStyle.ImageAndText;
        private TextImageRelation textImageRelation = TextImageRelation.ImageBeforeText;
        private bool textWrap;

        public virtual string Text { get => text; set { text = value ?? ""; Raise(nameof(Text)); } }
        public Image Image { get => image; set { image = value; Raise(nameof(Image)); } }
        public string ToolTipText { get; set; }
        public DisplayStyle DisplayStyle { get => displayStyle; set { displayStyle = value; Raise(nameof(DisplayStyle)); } }
        public TextImageRelation TextImageRelation { get => textImageRelation; set { textImageRelation = value; Raise(nameof(TextImageRelation)); } }
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public bool TextWrap { get => textWrap; set { textWrap = value; Raise(nameof(TextWrap)); } }

        public event EventHandler Click;

        public void PerformClick() => OnClick(EventArgs.Empty);

        protected internal virtual void OnClick(EventArgs e) => Click?.Invoke(this, e);

        public override string ToString() => Text;
    }

    /// <summary>Items of a strip/menu; every change tells the owner.</summary>
    public class RadItemCollection : IEnumerable<RadItem>
    {
        private readonly List<RadItem> items = new List<RadItem>();
        internal Action Changed;
        internal Action<RadItem> ItemAdded;

        public int Count => items.Count;
        public RadItem this[int index] => items[index];

        public void Add(RadItem item)
        {
            items.Add(item);
            ItemAdded?.Invoke(item);
            Changed?.Invoke();
        }

        public void AddRange(params RadItem[] range)
        {
            foreach (var item in range) { items.Add(item); ItemAdded?.Invoke(item); }
            Changed?.Invoke();
        }

        public bool Remove(RadItem item)
        {
            bool removed = items.Remove(item);
            Changed?.Invoke();
            return removed;
        }

        public void Clear() { items.Clear(); Changed?.Invoke(); }
        public int IndexOf(RadItem item) => items.IndexOf(item);
        public IEnumerator<RadItem> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}

namespace Telerik.WinControls.Primitives
{
    /// <summary>The background of an element.</summary>
    public class FillPrimitive : VisualElement
    {
        private GradientStyles gradientStyle = GradientStyles.Linear;
        private int numberOfColors = 2;

        public GradientStyles GradientStyle { get => gradientStyle; set { gradientStyle = value; Raise(nameof(GradientStyle)); } }
        public int NumberOfColors { get => numberOfColors; set { numberOfColors = value; Raise(nameof(NumberOfColors)); } }
    }

    /// <summary>The border of an element; ForeColor is the border colour.</summary>
    public class BorderPrimitive : VisualElement
    {
    }

    public class ImagePrimitive : VisualElement
    {
    }
}
