// Stand-in for Telerik Document Processing format providers (Telerik.Windows.Documents.Spreadsheet.FormatProviders...):
// only the members IxnoRia calls; written from its callers. The .xlsx is written by ClosedXML.
using System.IO;
using ClosedXML.Excel;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders
{
    public interface IWorkbookFormatProvider
    {
        void Export(Workbook workbook, Stream output);
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    public class XlsxFormatProvider : IWorkbookFormatProvider
    {
        public void Export(Workbook workbook, Stream output)
        {
            for (int i = 0; i < workbook.Worksheets.Count; i++)
            {
                Worksheet worksheet = workbook.Worksheets[i];
                WorksheetPageSetup setup = worksheet.WorksheetPageSetup;
                IXLPageSetup page = worksheet.Sheet.PageSetup;
                page.PaperSize = XLPaperSize.A4Paper;
                page.PageOrientation = XLPageOrientation.Portrait;
                page.CenterHorizontally = setup.CenterHorizontally;
                if (setup.FitToPages)
                    page.FitToPages(setup.FitToPagesWide, 0);
                page.Header.Right.Clear();
                page.Footer.Right.Clear();
                if (!string.IsNullOrEmpty(setup.HeaderFooterSettings.Header.RightSection.Text))
                    page.Header.Right.AddText(setup.HeaderFooterSettings.Header.RightSection.Text);
                if (!string.IsNullOrEmpty(setup.HeaderFooterSettings.Footer.RightSection.Text))
                    page.Footer.Right.AddText(setup.HeaderFooterSettings.Footer.RightSection.Text);
            }
            workbook.Book.SaveAs(output);
        }
    }
}

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.Xls
{
    // ExcelProductList imports this namespace but uses nothing from it; a namespace exists only through a type in it.
    internal static class NamespaceMarker
    {
    }
}
