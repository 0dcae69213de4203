// Stand-in for Telerik UI for WinForms (splash screen, localization providers, themes): only the members IxnoRia calls; written from its callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Localization
{
    /// <summary>A provider of UI strings; CurrentProvider is the one the controls ask.</summary>
    public class LocalizationProvider<T> where T : LocalizationProvider<T>
    {
        private static T current;

        public static T CurrentProvider
        {
            get
            {
                if (current == null) current = (T)Activator.CreateInstance(typeof(T));
                return current;
            }
            set => current = value;
        }

        public virtual string GetLocalizedString(string id) => id;
    }
}

namespace Telerik.WinControls.UI.Localization
{
    /// <summary>The ids of the grid strings that RadGridView shows (its context menu and empty text).</summary>
    public static class RadGridStringId
    {
        public const string NoDataText = "NoDataText";
        public const string CopyMenuItem = "CopyMenuItem";
        public const string SortAscendingMenuItem = "SortAscendingMenuItem";
        public const string SortDescendingMenuItem = "SortDescendingMenuItem";
        public const string ClearSortingMenuItem = "ClearSortingMenuItem";
        public const string ConditionalFormattingMenuItem = "ConditionalFormattingMenuItem";
        public const string ColumnChooserMenuItem = "ColumnChooserMenuItem";
        public const string HideMenuItem = "HideMenuItem";
        public const string BestFitMenuItem = "BestFitMenuItem";
    }

    public class RadGridLocalizationProvider : Telerik.WinControls.Localization.LocalizationProvider<RadGridLocalizationProvider>
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case RadGridStringId.NoDataText: return "No data to display";
                case RadGridStringId.CopyMenuItem: return "Copy";
                case RadGridStringId.SortAscendingMenuItem: return "Sort Ascending";
                case RadGridStringId.SortDescendingMenuItem: return "Sort Descending";
                case RadGridStringId.ClearSortingMenuItem: return "Clear Sorting";
                case RadGridStringId.ConditionalFormattingMenuItem: return "Conditional Formatting";
                case RadGridStringId.ColumnChooserMenuItem: return "Column Chooser";
                case RadGridStringId.HideMenuItem: return "Hide Column";
                case RadGridStringId.BestFitMenuItem: return "Best Fit";
                // Any id other than the nine above comes back unchanged in this stub, while
                // Telerik's grid localization provider returns English text for its whole set of
                // grid string ids.
                default: return id;
            }
        }
    }
}

namespace Telerik.WinControls.Themes
{
    /// <summary>A theme component; the stand-in draws the standard WinForms look.</summary>
    public class Office2013LightTheme : Component
    {
        public string ThemeName => "Office2013Light";
    }

    public class TelerikMetroBlueTheme : Component
    {
        public string ThemeName => "TelerikMetroBlue";
    }
}

namespace Telerik.WinControls.UI.SplashScreen
{
    public enum SplashStartPosition { CenterScreen, Manual }

    public enum SplashScreenProgressIndicatorState { Indeterminate, Determinate }

    public class RadSplashScreenSettings
    {
        public SplashStartPosition StartPosition { get; set; } = SplashStartPosition.CenterScreen;
        public Point Location { get; set; }
        public Size Size { get; set; } = new Size(300, 60);
        public SplashScreenProgressIndicatorState State { get; set; } = SplashScreenProgressIndicatorState.Indeterminate;
        public string Text { get; set; } = "";
    }

    /// <summary>A small top-most window with a text and a progress bar.</summary>
    public static class RadSplashScreenManager
    {
        private static Form form;
        private static Label label;
        private static ProgressBar bar;

        public static void Show(RadSplashScreenSettings settings)
        {
            Close();
            settings = settings ?? new RadSplashScreenSettings();
            form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                BackColor = Color.White,
                Size = settings.Size,
                Text = settings.Text,
                StartPosition = settings.StartPosition == SplashStartPosition.Manual ? FormStartPosition.Manual : FormStartPosition.CenterScreen,
                Location = settings.Location
            };
            label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = settings.Text };
            bar = new ProgressBar
            {
                Dock = DockStyle.Bottom,
                Height = 8,
                Style = settings.State == SplashScreenProgressIndicatorState.Indeterminate ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous
            };
            form.Controls.Add(label);
            form.Controls.Add(bar);
            form.Paint += (s, e) => e.Graphics.DrawRectangle(Pens.Gray, 0, 0, form.Width - 1, form.Height - 1);
            form.Show();
            form.Refresh();
        }

        public static void SetProgress(int value)
        {
            if (bar == null || bar.IsDisposed) return;
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
        }

        public static void SetContent(string text)
        {
            if (label == null || label.IsDisposed) return;
            label.Text = text;
            label.Refresh();
        }

        public static void Close()
        {
            if (form != null && !form.IsDisposed) { form.Close(); form.Dispose(); }
            form = null; label = null; bar = null;
        }
    }
}

namespace Telerik.WinControls.Data
{
    /// <summary>A sort order of a column (the namespace is imported by OrderExcelFormatList).</summary>
    public class SortDescriptor
    {
    }
}
