// Stand-in for WPF's System.Windows.Media.Color and Colors (PresentationCore): only the members IxnoRia calls; written from its callers.
namespace System.Windows.Media
{
    /// <summary>An sRGB colour with alpha, as the spreadsheet fills and borders take it.</summary>
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }
    }

    public static class Colors
    {
        /// <summary>White with zero alpha, as in WPF (#00FFFFFF).</summary>
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
    }
}
