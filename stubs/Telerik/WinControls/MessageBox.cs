// Stand-in for Telerik UI for WinForms (RadMessageBox): only the members IxnoRia calls; written from its callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    /// <summary>
    /// Imitates Telerik's RadMessageBox with a plain WinForms dialog. Each Show builds a fresh
    /// RadMessageBoxForm, lays out its icon, text and buttons through Setup, and exposes it through
    /// Instance while it is open. It picks as owner only a form that is visible, not disposed and
    /// on the calling thread, and otherwise centres the box on the screen. The form is disposed
    /// afterwards.
    /// </summary>
    public enum RadMessageIcon { None, Info, Question, Exclamation, Error }

    /// <summary>
    /// The modal box RadMessageBox.Show opens: icon, text and one RadButton per MessageBoxButtons choice,
    /// named radButton1, radButton2, radButton3 from the left.
    /// </summary>
    public class RadMessageBoxForm : RadForm
    {
        private readonly PictureBox iconBox = new PictureBox { Size = new Size(32, 32), Location = new Point(16, 18) };
        private readonly Label textLabel = new Label { AutoSize = true, Location = new Point(60, 22) };
        private readonly System.Collections.Generic.List<RadButton> buttons = new System.Collections.Generic.List<RadButton>();

        public RadMessageBoxForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            TopMost = true;
            KeyPreview = true;
            Controls.Add(iconBox);
            Controls.Add(textLabel);
        }

        public string MessageText => textLabel.Text;

        /// <summary>Lays the box out for one message.</summary>
        public void Setup(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Text = caption ?? "";
            DialogResult = DialogResult.None;
            Icon sys = IconOf(icon);
            iconBox.Visible = sys != null;
            iconBox.Image = sys?.ToBitmap();
            textLabel.Left = sys != null ? 60 : 16;
            textLabel.MaximumSize = new Size(480, 0);
            textLabel.Text = text ?? "";

            foreach (RadButton old in this.buttons) { Controls.Remove(old); old.Dispose(); }
            this.buttons.Clear();
            DialogResult[] results = ResultsOf(buttons);
            for (int i = 0; i < results.Length; i++)
            {
                // Direct children of the form, so that Controls["radButton1"] finds the first one.
                var b = new RadButton { Name = "radButton" + (i + 1), Text = TextOf(results[i]), DialogResult = results[i], Size = new Size(84, 26) };
                this.buttons.Add(b);
                Controls.Add(b);
            }
            int index = Math.Min((int)defaultButton / 0x100, results.Length - 1);
            AcceptButton = this.buttons[index];
            int cancel = Array.IndexOf(results, DialogResult.Cancel);
            CancelButton = cancel >= 0 ? this.buttons[cancel] : results.Length == 1 ? this.buttons[0] : null;

            Size textSize = textLabel.PreferredSize;
            int buttonsWidth = results.Length * 92;
            int width = Math.Max(Math.Max(textLabel.Left + textSize.Width + 24, buttonsWidth + 24), 240);
            int top = Math.Max(textSize.Height + 22, 50) + 16;
            ClientSize = new Size(width, top + 26 + 12);
            for (int i = 0; i < this.buttons.Count; i++)
                this.buttons[i].Location = new Point(width - 12 - buttonsWidth + i * 92 + 4, top);
            ActiveControl = this.buttons[index];
        }

        internal static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default: return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// Button labels here are fixed English words, while Telerik takes its message box button
        /// texts from its localization provider.
        /// </summary>
        private static string TextOf(DialogResult r)
        {
            switch (r)
            {
                case DialogResult.Cancel: return "Cancel";
                case DialogResult.Yes: return "Yes";
                case DialogResult.No: return "No";
                case DialogResult.Abort: return "Abort";
                case DialogResult.Retry: return "Retry";
                case DialogResult.Ignore: return "Ignore";
                default: return "OK";
            }
        }

        private static Icon IconOf(RadMessageIcon icon)
        {
            switch (icon)
            {
                case RadMessageIcon.Info: return SystemIcons.Information;
                case RadMessageIcon.Question: return SystemIcons.Question;
                case RadMessageIcon.Exclamation: return SystemIcons.Warning;
                case RadMessageIcon.Error: return SystemIcons.Error;
                default: return null;
            }
        }
    }

    public static class RadMessageBox
    {
        [ThreadStatic] private static RadMessageBoxForm instance;

        /// <summary>The box now showing (or the one the next Show will use).</summary>
        public static RadMessageBoxForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed) instance = new RadMessageBoxForm();
                return instance;
            }
        }

        public static DialogResult Show(string text) => Show(null, text, "", MessageBoxButtons.OK, RadMessageIcon.None);
        public static DialogResult Show(string text, string caption) => Show(null, text, caption, MessageBoxButtons.OK, RadMessageIcon.None);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => Show(null, text, caption, buttons, RadMessageIcon.None);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon) => Show(null, text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton) => Show(null, text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => Show(owner, text, "", MessageBoxButtons.OK, RadMessageIcon.None);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => Show(owner, text, caption, MessageBoxButtons.OK, RadMessageIcon.None);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => Show(owner, text, caption, buttons, RadMessageIcon.None);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon) => Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton)
        {
            RadMessageBoxForm previous = instance;
            RadMessageBoxForm box = new RadMessageBoxForm();
            instance = box;
            try
            {
                box.Setup(text, caption, buttons, icon, defaultButton);
                Form ownerForm = owner as Form ?? (owner as Control)?.FindForm() ?? ActiveOwner();
                if (ownerForm != null && (ownerForm.IsDisposed || !ownerForm.Visible || ownerForm.InvokeRequired)) ownerForm = null;
                if (ownerForm == null) box.StartPosition = FormStartPosition.CenterScreen;
                DialogResult result = ownerForm != null ? box.ShowDialog(ownerForm) : box.ShowDialog();
                return result;
            }
            finally
            {
                if (previous != null && !previous.IsDisposed) instance = previous;
                box.Dispose();
            }
        }

        private static Form ActiveOwner()
        {
            try
            {
                Form active = Form.ActiveForm;
                if (CanOwn(active)) return active;
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                    if (CanOwn(Application.OpenForms[i])) return Application.OpenForms[i];
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>A visible window of the program, not a pop-up (message box, desktop alert, splash).</summary>
        private static bool CanOwn(Form f) =>
            f != null && f.Visible && !f.IsDisposed && !(f is RadMessageBoxForm) && !(f is DesktopAlertPopup) && f.FormBorderStyle != FormBorderStyle.None;
    }
}
