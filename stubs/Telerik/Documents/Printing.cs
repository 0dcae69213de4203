// Stand-in for Telerik Document Processing page setup (Telerik.Windows.Documents.Spreadsheet.Model.Printing and
// Telerik.Windows.Documents.Model): only the members IxnoRia calls; written from its callers.
// The values are kept here and written into the sheet when the workbook is exported.
namespace Telerik.Windows.Documents.Model
{
    public enum PaperTypes
    {
        A4
    }

    public enum PageOrientation
    {
        Portrait
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.Model.Printing
{
    public class WorksheetPageSetup
    {
        public HeaderFooterSettings HeaderFooterSettings { get; } = new HeaderFooterSettings();
        public Telerik.Windows.Documents.Model.PaperTypes PaperType { get; set; }
        public Telerik.Windows.Documents.Model.PageOrientation PageOrientation { get; set; }
        public bool CenterHorizontally { get; set; }
        /// <summary>When set, printing is scaled to FitToPagesWide pages across (height left free).</summary>
        public bool FitToPages { get; set; }
        public int FitToPagesWide { get; set; } = 1;
    }

    public class HeaderFooterSettings
    {
        public HeaderFooterContent Header { get; } = new HeaderFooterContent();
        public HeaderFooterContent Footer { get; } = new HeaderFooterContent();
    }

    public class HeaderFooterContent
    {
        public HeaderFooterSection RightSection { get; } = new HeaderFooterSection();
    }

    public class HeaderFooterSection
    {
        public string Text { get; set; }
    }
}
