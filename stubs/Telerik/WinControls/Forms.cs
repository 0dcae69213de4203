// Stand-in for Telerik UI for WinForms (RadForm and its title bar/border elements): only the members IxnoRia calls; written from its callers.
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    public class RadTitleBarElement : RadItem
    {
        public RadTitleBarElement() { AddChild(FillPrimitive); }
        public FillPrimitive FillPrimitive { get; } = new FillPrimitive();
    }

    public class RadFormElement : RadItem
    {
        public RadFormElement()
        {
            AddChild(TitleBar);
            AddChild(Border);
            AddChild(ImageBorder);
        }

        public RadTitleBarElement TitleBar { get; } = new RadTitleBarElement();
        public BorderPrimitive Border { get; } = new BorderPrimitive();
        public ImagePrimitive ImageBorder { get; } = new ImagePrimitive();
    }

    /// <summary>
    /// A Form. The window manager draws the frame, so the title bar colours set through FormElement are kept
    /// but not drawn. Forms keep their designed size: AutoScaleMode stays None, as under Mono the designers'
    /// font ("맑은 고딕", drawn with a fallback font) would otherwise scale every form by about 1.5.
    /// </summary>
    public class RadForm : Form, ISupportInitialize
    {
        public RadForm()
        {
            base.AutoScaleMode = AutoScaleMode.None;
            RootElement.AddChild(FormElement);
        }

        /// <summary>Kept at None (see the class comment); the designers' setting is ignored.</summary>
        public new AutoScaleMode AutoScaleMode
        {
            get => base.AutoScaleMode;
            set { }
        }

        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadFormElement FormElement { get; } = new RadFormElement();
        public string ThemeName { get; set; }
        public RadElement GetChildAt(int index) => RootElement.GetChildAt(index);
        public void BeginInit() { }
        public void EndInit() { }
    }
}
