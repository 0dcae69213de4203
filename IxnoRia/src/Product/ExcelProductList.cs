/*
 * Builds a product list spreadsheet for the current customer and saves it as an .xlsx file. The
 * constructor creates a workbook with one sheet and writes a styled six-column header row.
 * SaveToExcelFile then runs AddPorductList, which queries the product_list table through SQLite or
 * MySQL and writes one numbered row per product. After that it sets A4 portrait print options and
 * exports the workbook. Row position and the running number are instance fields that only ever
 * grow, so every write lands below the previous one.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;
using System.IO;

using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Xls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.WinControls;
using System.Data;

namespace IxnoRia.Product
{
    class ExcelProductList
    {
        /// <summary>
        /// Both are created once in CreateWorkBook and shared by every later step; the sheet is the
        /// only one added to the workbook.
        /// </summary>
        Workbook workbook = null;
        Worksheet worksheet = null;

        /// <summary>
        /// Added to start_column_index to give the last column index, so ranges that use it span
        /// columns 0 to 5, the six header columns.
        /// </summary>
        int COLUMN_COUNT = 5;
        int start_column_index = 0;
        /// <summary>
        /// Next row to write. The header leaves it at 1, and each data row advances it by one;
        /// nothing resets it.
        /// </summary>
        int start_row_index = 0;

        /// <summary>
        /// Source of the 번호 column, counting up from 1 per written product and kept across calls.
        /// </summary>
        int product_list_count = 0;

        /// <summary>
        /// The header must be written here, before any data, because it moves start_row_index past
        /// row 0.
        /// </summary>
        public ExcelProductList()
        {
            CreateWorkBook();
            CreateColumeHeader();
        }

        private void CreateWorkBook()
        {
            workbook = new Workbook();
            worksheet = workbook.Worksheets.Add();
            worksheet.Name = "상품리스트";
        }

        private void CreateColumeHeader()
        {
            int c = 0;
            int col = start_column_index;
            int row = start_row_index;

            WorksheetPageSetup pageSetup = worksheet.WorksheetPageSetup;
            pageSetup.HeaderFooterSettings.Header.RightSection.Text = "상품리스트";
            // The timestamp is taken when the object is constructed, not when the file is saved.
            pageSetup.HeaderFooterSettings.Footer.RightSection.Text = string.Format("생성일자 : {0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            #region [ 컬럼 헤드 ]

            // 번호 
            col = start_column_index;
            row = start_row_index;
            worksheet.Cells[row, col].SetValueAsText("번호");
            worksheet.Columns[col, col].SetWidth(new ColumnWidth(50, true));

            // 상품코드
            c++;
            // Each column is placed at an offset c from start_column_index, so inserting a column
            // means shifting every later c and the matching data column in AddPorductList.
            col = start_column_index + c;
            worksheet.Cells[row, col].SetValueAsText("상품코드");
            worksheet.Columns[col, col].SetWidth(new ColumnWidth(100, true));

            // 상품번호
            c++;
            col = start_column_index + c;
            worksheet.Cells[row, col].SetValueAsText("상품번호");
            worksheet.Columns[col, col].SetWidth(new ColumnWidth(100, true));

            // 상품바코드
            c++;
            col = start_column_index + c;
            worksheet.Cells[row, col].SetValueAsText("상품바코드");
            worksheet.Columns[col, col].SetWidth(new ColumnWidth(150, true));

            // 상품명
            c++;
            col = start_column_index + c;
            worksheet.Cells[row, col].SetValueAsText("상품명");
            worksheet.Columns[col, col].SetWidth(new ColumnWidth(300, true));

            // 브랜드
            c++;
            col = start_column_index + c;
            worksheet.Cells[row, col].SetValueAsText("브랜드");
            worksheet.Columns[col, col].SetWidth(new ColumnWidth(200, true));


            // 배경색 + 테두리
            PatternFill fill = new PatternFill(PatternType.Solid, Color.FromArgb(255, 255, 255, 0), Colors.Transparent);
            // After the last header c is 5, so this range covers header columns 0 to 5; the fill
            // is opaque yellow.
            worksheet.Cells[start_row_index, start_column_index, start_row_index, start_column_index + c].SetFill(fill);

            CellSelection selection1 = worksheet.Cells[start_row_index, start_column_index, start_row_index, start_column_index + c];
            selection1.SetIsBold(true);
            selection1.SetHorizontalAlignment(RadHorizontalAlignment.Center);
            selection1.SetVerticalAlignment(RadVerticalAlignment.Center);

            ThemableColor color = new ThemableColor(Color.FromArgb(255, 0, 0, 0));
            // Thin lines around the outside of the range and hair lines between its cells, with no
            // diagonals.
            CellBorders border = new CellBorders(
                    new CellBorder(CellBorderStyle.Thin, color), // Top
                    new CellBorder(CellBorderStyle.Thin, color), // Bottom
                    new CellBorder(CellBorderStyle.Thin, color), // Left
                    new CellBorder(CellBorderStyle.Thin, color), // Right

                    new CellBorder(CellBorderStyle.Hair, color), // InsideHorizontal
                    new CellBorder(CellBorderStyle.Hair, color), // InsideVertical

                    new CellBorder(CellBorderStyle.None, color), // DiagonalUp
                    new CellBorder(CellBorderStyle.None, color)); // DiagonalDown

            worksheet.Cells[start_row_index, start_column_index, start_row_index, start_column_index + c].SetBorders(border);
            #endregion

            // Leaves the header on row 0 so product rows start at row 1.
            start_row_index += 1;
        }

        private void AddPorductList()
        {
            // Doubles single quotes so the ID fits inside the quoted SQL literal, for example
            // O'Neil becomes O''Neil; backslashes are doubled only for MySQL.
            string customerId = string.Format("{0}", GlobalValues.GlobalValue.Customer.ID).Replace("'", "''");
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB == false)
                customerId = customerId.Replace("\\", "\\\\");

            string sql = string.Format("SELECT * FROM product_list WHERE customer_id = '{0}' ORDER BY code", customerId);

            DataTable dt;
            // The flag picks the engine; both branches run the same SQL text and return a
            // DataTable.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB == true)
            {
                RayMySQL.SQLite SQLite = new RayMySQL.SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                dt = SQLite.QueryEx(sql);
            }
            else
            {
                RayMySQL.MySQL MySQL = new RayMySQL.MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                dt = MySQL.QueryEx(sql);
            }
            
            // Rows arrive ordered by code, so numbering follows code order; an empty result writes
            // nothing and leaves start_row_index at 1.
            foreach (DataRow dr in dt.Rows)
            {
                product_list_count += 1;

                int c = 0;
                int col = start_column_index;
                int row = start_row_index;

                // 번호
                worksheet.Cells[row, col].SetValueAsText(product_list_count.ToString());

                // 상품코드
                c++;
                col = start_column_index + c;
                // Columns are read by name, so the query result must contain code, extra_code,
                // barcode, name and maker.
                worksheet.Cells[row, col].SetValueAsText(dr["code"].ToString());

                // 상품번호
                c++;
                col = start_column_index + c;
                worksheet.Cells[row, col].SetValueAsText(dr["extra_code"].ToString());

                // 상품바코드
                c++;
                col = start_column_index + c;
                worksheet.Cells[row, col].SetValueAsText(dr["barcode"].ToString());
                
                // 상품명
                c++;
                col = start_column_index + c;
                worksheet.Cells[row, col].SetValueAsText(dr["name"].ToString());

                // 브랜드
                c++;
                col = start_column_index + c;
                worksheet.Cells[row, col].SetValueAsText(dr["maker"].ToString());

                // After the loop this points one row past the last product, for example 4 after
                // three products.
                start_row_index += 1;
            }

            
            // The fixed 1 assumes a single header row at row 0; this range runs to
            // start_row_index, one row past the data.
            CellSelection cellSelection = this.worksheet.Cells[1, start_column_index, start_row_index, start_column_index + COLUMN_COUNT];
            cellSelection.SetHorizontalAlignment(RadHorizontalAlignment.Center);
            cellSelection.SetVerticalAlignment(RadVerticalAlignment.Center);

            // 테두리 & 볼드
            ThemableColor color = new ThemableColor(Color.FromArgb(255, 0, 0, 0));

            ThemableColor color2 = new ThemableColor(Color.FromArgb(255, 0, 0, 0));
            CellBorders borders2 = new CellBorders(
                    new CellBorder(CellBorderStyle.Thin, color2), // Top
                    new CellBorder(CellBorderStyle.Thin, color2), // Bottom
                    new CellBorder(CellBorderStyle.Thin, color2), // Left
                    new CellBorder(CellBorderStyle.Thin, color2), // Right


                    new CellBorder(CellBorderStyle.Hair, color), // InsideHorizontal
                    new CellBorder(CellBorderStyle.Hair, color), // InsideVertical

                    new CellBorder(CellBorderStyle.None, color), // DiagonalUp
                    new CellBorder(CellBorderStyle.None, color)); // DiagonalDown

            // Ends at start_row_index - 1, the last data row, so with three products the borders
            // cover rows 1 to 3 and columns 0 to 5.
            this.worksheet.Cells[1, 0, start_row_index - 1, start_column_index + COLUMN_COUNT].SetBorders(borders2);

            // Starts at row 0, so the header gets the same font and size as the data.
            CellSelection cellSelection2 = this.worksheet.Cells[0, 0, start_row_index, start_column_index + COLUMN_COUNT];
            cellSelection2.SetFontFamily(new Telerik.Windows.Documents.Spreadsheet.Model.ThemableFontFamily("맑은 고딕"));
            cellSelection2.SetFontSize(15);

            // 행 조정
            worksheet.Rows[0, this.start_row_index].SetHeight(new RowHeight(25, true));
        }

        /// <summary>
        /// The database query runs here rather than in the constructor, and a second call appends
        /// the list again below the first with its numbering continued.
        /// </summary>
        public void SaveToExcelFile(string fileName)
        {
            try
            {

                AddPorductList();

                // 용지
                WorksheetPageSetup pageSetup = workbook.ActiveWorksheet.WorksheetPageSetup;
                pageSetup.PaperType = Telerik.Windows.Documents.Model.PaperTypes.A4;
                pageSetup.PageOrientation = Telerik.Windows.Documents.Model.PageOrientation.Portrait;
                pageSetup.CenterHorizontally = true;
                pageSetup.FitToPages = true;
                // With FitToPages on, the sheet is scaled to fit one page across when printed.
                pageSetup.FitToPagesWide = 1;

                IWorkbookFormatProvider provider = new XlsxFormatProvider();

                // FileMode.Create overwrites an existing file of the same name.
                using (Stream output = new FileStream(fileName, FileMode.Create))
                {
                    provider.Export(this.workbook, output);
                }
            }
            catch (Exception ex)
            {
                // Query and export errors are only shown to the user and are not rethrown, so the
                // caller cannot tell whether the file was written.
                RadMessageBox.Show(ex.Message, "상품리스트", MessageBoxButtons.OK, RadMessageIcon.Error);
            }
        }
    }
}
