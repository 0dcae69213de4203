// Stand-in for Telerik UI for WinForms (basic controls: labels, buttons, text boxes, panels, check box, spin/browse editors): only the members IxnoRia calls; written from its callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }
}

namespace Telerik.WinControls.UI
{
    public class RadLabelElement : RadItem
    {
    }

    /// <summary>A button item. As child 0 of a RadButton it carries that button's text, image and font.</summary>
    public class RadButtonElement : RadItem
    {
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            AutoSize = true;
            RootElement.AddChild(LabelElement);
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadLabelElement LabelElement { get; } = new RadLabelElement();
        /// <summary>
        /// This stub only stores ThemeName and never applies a theme, unlike Telerik, where it
        /// selects the control's theme; the same holds for ThemeName on every control below.
        /// </summary>
        public string ThemeName { get; set; }
        public SizeF BorderOffsetSize { get; set; }
        /// <summary>
        /// TextWrap is stored but nothing reads it, while Telerik's RadLabel wraps its text or not
        /// by it.
        /// </summary>
        public bool TextWrap { get; set; }

        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }

        private TextImageRelation textImageRelation = TextImageRelation.Overlay;

        /// <summary>With an image: where the text stands relative to it (the label then draws both itself).</summary>
        public TextImageRelation TextImageRelation
        {
            get => textImageRelation;
            set { textImageRelation = value; Invalidate(); }
        }

        private bool SideBySide => Image != null && (textImageRelation == TextImageRelation.ImageBeforeText || textImageRelation == TextImageRelation.TextBeforeImage);

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = base.GetPreferredSize(proposedSize);
            if (SideBySide) size = new Size(size.Width + Image.Width + 3, Math.Max(size.Height, Image.Height));
            return size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!SideBySide) { base.OnPaint(e); return; }
            Image image = Image;
            Size text = TextRenderer.MeasureText(e.Graphics, Text, Font);
            int total = image.Width + 3 + text.Width;
            int x = (TextAlign & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? Width - total
                : (TextAlign & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0 ? (Width - total) / 2 : 0;
            bool imageFirst = textImageRelation == TextImageRelation.ImageBeforeText;
            int imageX = imageFirst ? x : x + text.Width + 3;
            int textX = imageFirst ? x + image.Width + 3 : x;
            e.Graphics.DrawImage(image, imageX, (Height - image.Height) / 2, image.Width, image.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(textX, 0, text.Width + 2, Height), Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPadding);
        }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas Telerik's controls suspend their
        /// layout and updates between the two calls; the same holds for the other controls below.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public RadButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            RootElement.AddChild(ButtonElement);
            ButtonElement.Changed = (el, name) =>
            {
                switch (name)
                {
                    case nameof(RadItem.Text): Text = ButtonElement.Text; break;
                    case nameof(RadItem.Image): Image = ButtonElement.Image; break;
                    case nameof(RadItem.TextImageRelation): TextImageRelation = ButtonElement.TextImageRelation; break;
                    case nameof(VisualElement.Font): if (ButtonElement.Font != null) Font = ButtonElement.Font; break;
                    case nameof(VisualElement.BackColor): BackColor = ButtonElement.BackColor; break;
                    case nameof(VisualElement.ForeColor): ForeColor = ButtonElement.ForeColor; break;
                }
            };
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadButtonElement ButtonElement { get; } = new RadButtonElement();
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        /// <summary>Hint shown while the box is empty (kept; Mono's TextBox draws no cue banner).</summary>
        public string NullText { get; set; }

        public bool ShowScrollBars
        {
            get => ScrollBars != ScrollBars.None;
            set => ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None;
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadPanelElement : RadItem
    {
        public RadPanelElement()
        {
            AddChild(new FillPrimitive());
            AddChild(new BorderPrimitive());
        }
        public FillPrimitive Fill => (FillPrimitive)GetChildAt(0);
        public BorderPrimitive Border => (BorderPrimitive)GetChildAt(1);
    }

    public class RadPanel : Panel, ISupportInitialize
    {
        public RadPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            RootElement.AddChild(PanelElement);
            PanelElement.Fill.Changed = (el, name) =>
            {
                if (name == nameof(VisualElement.BackColor) && !PanelElement.Fill.BackColor.IsEmpty) BackColor = PanelElement.Fill.BackColor;
            };
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadPanelElement PanelElement { get; } = new RadPanelElement();
        public string ThemeName { get; set; }

        [Browsable(true)]
        public override string Text { get => base.Text; set => base.Text = value; }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState state) { ToggleState = state; }
        public ToggleState ToggleState { get; }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        public RadCheckBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }

        public ToggleState ToggleState
        {
            get => CheckState == CheckState.Checked ? ToggleState.On : CheckState == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off;
            set => CheckState = value == ToggleState.On ? CheckState.Checked : value == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        public event StateChangedEventHandler ToggleStateChanged;

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadSpinEditor : NumericUpDown, ISupportInitialize
    {
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
    }

    public enum BrowseEditorDialogType { OpenFileDialog, FolderBrowseDialog, SaveFileDialog }

    /// <summary>A path box with a "..." button that opens a folder or file dialog.</summary>
    public class RadBrowseEditor : UserControl, ISupportInitialize
    {
        private readonly TextBox box = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Button browse = new Button { Dock = DockStyle.Right, Width = 26, Text = "..." };

        public RadBrowseEditor()
        {
            Height = 20;
            Controls.Add(box);
            Controls.Add(browse);
            browse.Click += (s, e) => Browse();
            box.TextChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public BrowseEditorDialogType DialogType { get; set; } = BrowseEditorDialogType.OpenFileDialog;
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }

        public string Value
        {
            get => box.Text;
            set => box.Text = value ?? "";
        }

        public event EventHandler ValueChanged;

        private void Browse()
        {
            if (DialogType == BrowseEditorDialogType.FolderBrowseDialog)
            {
                using (var d = new FolderBrowserDialog { SelectedPath = Value })
                    if (d.ShowDialog(FindForm()) == DialogResult.OK) Value = d.SelectedPath;
            }
            else
            {
                using (FileDialog d = DialogType == BrowseEditorDialogType.SaveFileDialog ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
                {
                    d.FileName = Value;
                    if (d.ShowDialog(FindForm()) == DialogResult.OK) Value = d.FileName;
                }
            }
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A text box with button items (RightButtonItems) on its right, e.g. a search button.</summary>
    public class RadButtonTextBox : UserControl, ISupportInitialize
    {
        private readonly TextBox box = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };

        public RadButtonTextBox()
        {
            Height = 24;
            Controls.Add(box);
            Controls.Add(buttons);
            box.TextChanged += (s, e) => OnTextChanged(e);
            box.KeyPress += (s, e) => OnKeyPress(e);
            box.KeyDown += (s, e) => OnKeyDown(e);
            RightButtonItems.ItemAdded = AddButton;
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public string ThemeName { get; set; }
        public RadItemCollection RightButtonItems { get; } = new RadItemCollection();

        [Browsable(true)]
        public override string Text { get => box.Text; set => box.Text = value; }
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }
        public override Color BackColor { get => box.BackColor; set => box.BackColor = value; }

        private void AddButton(RadItem item)
        {
            var b = new Button { Text = item.Image == null ? item.Text : "", Image = item.Image, Size = new Size(28, Math.Max(10, Height - 2)), Margin = Padding.Empty };
            b.Click += (s, e) => item.PerformClick();
            item.Changed = (el, name) => { b.Visible = item.Visibility == ElementVisibility.Visible; b.Enabled = item.Enabled; b.Image = item.Image; };
            buttons.Controls.Add(b);
        }

        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }
}
