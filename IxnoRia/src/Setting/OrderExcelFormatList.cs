/*
 * Exports the current customer's saved order-format records from the user_order_excel table to an
 * .xlsx file, using the Telerik spreadsheet model. The constructor creates the workbook and its
 * one sheet, then writes a styled 18-column header row. SaveToExcelFile later queries SQLite or
 * MySQL and appends one row per record. It then styles the filled block, sets A4 page options and
 * exports the file. start_row_index is the shared row cursor: the header leaves it at 1, each data
 * row advances it by one, and the later styling ranges are computed from it.
 */
using ClosedXML.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Model;
using System.Windows.Media;
using System.Windows;
using System.Data;
using Telerik.WinControls.Data;

namespace IxnoRia.Setting
{
    /// <summary>
    /// Builds a one-sheet workbook of the current customer's saved order formats. Create one
    /// instance per export, because each call to SaveToExcelFile appends the rows again below the
    /// earlier ones.
    /// </summary>
    class OrderExcelFormatList
    {
        #region Variable
        /// <summary>
        /// The workbook that is finally exported; it is created once, in the constructor, and
        /// written to on every save.
        /// </summary>
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook;
        Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet;
        /// <summary>
        /// Both start indexes begin at the default 0. start_column_index is only read, while
        /// start_row_index always points at the next free row.
        /// </summary>
        private int start_column_index;
        private int start_row_index;
        /// <summary>
        /// Incremented once for each record that AddFormatList writes.
        /// </summary>
        private int product_list_count;
        /// <summary>
        /// Used as a column offset, so the styled ranges in AddFormatList run from
        /// start_column_index to start_column_index + 18.
        /// </summary>
        private int COLUMN_COUNT = 18;
        #endregion

        #region Contructor
        public OrderExcelFormatList()
        {
            // The header writes into the worksheet, so the workbook and sheet must exist before it
            // runs.
            CreateWorkBook();
            CreateColumeHeader();
        }

        
        #endregion

        #region Method
        //create workbook
        private void CreateWorkBook()
        {
            workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            worksheet = workbook.Worksheets.Add();
            worksheet.Name = "주문서포멧";
        }
        //create column header
        private void CreateColumeHeader()
        {
            // index_column counts the header cells written so far, and index_col is the absolute
            // column. With start_column_index at 0, the 18 headers land in columns 0 to 17.
            int index_column = 0;
            int index_col = start_column_index;
            int index_row = start_row_index;

            // These header and footer texts show in the right section of printed pages only, not
            // in the grid.
            var hfSettings = this.worksheet.WorksheetPageSetup.HeaderFooterSettings;
            hfSettings.Header.RightSection.Text = "주문서";
            // The timestamp is taken here, when the object is built, not when the file is saved.
            hfSettings.Footer.RightSection.Text = string.Format("생성일자 : {0}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            index_col = start_column_index;
            index_row = start_row_index;
            worksheet.Cells[index_row, index_col].SetValueAsText("기본포멧");
            // Every header column gets the same custom width of 100.
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("주문서명");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("파일유형");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("주문일자");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("주문번호");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("상품코드");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("상품바코드");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("상품명");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("옵션명");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("수량");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("고객명");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("연락처1");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("연락처2");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("우편번호");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("배송주소");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("배송메시지");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("택배사");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));
            index_column++;
            index_col = start_column_index + index_column;
            worksheet.Cells[index_row, index_col].SetValueAsText("송장번호");
            worksheet.Columns[index_col, index_col].SetWidth(new ColumnWidth(100, true));

            // After the last header, index_column is 17, so this range covers exactly the 18
            // header cells: row start_row_index, columns 0 to 17 with the default indexes. The
            // fill is solid opaque yellow.
            PatternFill patternFillHeader = new PatternFill(PatternType.Solid, Color.FromArgb(255, 255, 255, 0), System.Windows.Media.Colors.Transparent);
            worksheet.Cells[start_row_index, start_column_index, start_row_index, start_column_index + index_column].SetFill(patternFillHeader);
            CellSelection cellSelectionColumnName = worksheet.Cells[start_row_index, start_column_index, start_row_index, start_column_index + index_column];
            cellSelectionColumnName.SetIsBold(true);
            cellSelectionColumnName.SetHorizontalAlignment(RadHorizontalAlignment.Center);
            cellSelectionColumnName.SetVerticalAlignment(RadVerticalAlignment.Center);

            // Borders
            ThemableColor basicColor = new ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
            // The eight borders are left, top, right, bottom, inside horizontal, inside vertical
            // and the two diagonals. This gives a medium outline, thin lines between cells and no
            // diagonals.
            CellBorders borders = new CellBorders(
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Thin, basicColor),
            new CellBorder(CellBorderStyle.Thin, basicColor),
            new CellBorder(CellBorderStyle.None, basicColor),
            new CellBorder(CellBorderStyle.None, basicColor));

            worksheet.Cells[start_row_index, start_column_index, start_row_index, start_column_index + index_column].SetBorders(borders);

            // Moves the row cursor past the header, so the first data row lands in row 1.
            start_row_index++;
        }

        //Add Format List
        private void AddFormatList()
        {
            DataTable dataTable;
            // Single quotes in the customer ID are doubled so the value stays inside the SQL
            // literal, for example O'Neil becomes O''Neil. Rows are ordered by seq.
            string sql = string.Format("SELECT * FROM user_order_excel WHERE customer_id = '{0}' ORDER BY seq", (Convert.ToString(GlobalValues.GlobalValue.Customer.ID) ?? string.Empty).Replace("'", "''"));

            // The flag chooses which backend runs the same SQL text. Both branches build a new
            // connection object from a global connection string and return a DataTable.
            if (GlobalValues.GlobalValue.Database.USE_SQLITE_DB)
            {
                var db = new RayMySQL.SQLite(GlobalValues.GlobalValue.Database.SQLITE_CONNTECTION_STRING);
                dataTable = db.QueryEx(sql);
            }
            else
            {
                RayMySQL.MySQL db = new RayMySQL.MySQL(GlobalValues.GlobalValue.Database.DATA_CONNECTION_STRING);
                dataTable = db.QueryEx(sql);
            }
            // Each record takes the row at the cursor and then advances it. An empty result writes
            // no rows and leaves start_row_index at 1.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                //행카운트
                product_list_count++;
                int index_column = 0;
                int index_col = start_column_index;
                int index_row = start_row_index;
                
               
                // Only the first five columns of a data row are filled. The rest of the 18 header
                // columns stay empty.
                worksheet.Cells[index_row, index_col].SetValueAsText(dataRow["default_format"].ToString());  
                index_column++;
                index_col = start_column_index + index_column;
                worksheet.Cells[index_row, index_col].SetValueAsText(dataRow["market_name"].ToString());
                index_column++;
                index_col = start_column_index + index_column;
                worksheet.Cells[index_row, index_col].SetValueAsText(dataRow["format"].ToString());
                index_column++;
                index_col = start_column_index + index_column;
                worksheet.Cells[index_row, index_col].SetValueAsText(dataRow["order_date"].ToString());
                index_column++;
                index_col = start_column_index + index_column;
                worksheet.Cells[index_row, index_col].SetValueAsText(dataRow["order_number"].ToString());
                index_column++;
                start_row_index++;
            }

            // The ranges below use the advanced cursor. For example, three records fill rows 1 to
            // 3 and leave start_row_index at 4. Centering then covers rows 1 to 4, borders cover
            // rows 1 to 3, and font and height cover rows 0 to 4, each across columns 0 to 18.
            CellSelection cellSelectionColumnName2 = worksheet.Cells[1,start_column_index, start_row_index, start_column_index + COLUMN_COUNT];//(기본,컬럼갯수)
            cellSelectionColumnName2.SetHorizontalAlignment(RadHorizontalAlignment.Center);
            cellSelectionColumnName2.SetVerticalAlignment(RadVerticalAlignment.Center);

            ThemableColor basicColor = new ThemableColor(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
            CellBorders borders = new CellBorders(
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Medium, basicColor),
            new CellBorder(CellBorderStyle.Thin, basicColor),
            new CellBorder(CellBorderStyle.Thin, basicColor),
            new CellBorder(CellBorderStyle.None, basicColor),
            new CellBorder(CellBorderStyle.None, basicColor));
            // Starts at row 1, below the header, and ends at the last written row, start_row_index
            // - 1. The header keeps the borders set in CreateColumeHeader.
            worksheet.Cells[1, 0, start_row_index-1, start_column_index+ COLUMN_COUNT].SetBorders(borders);

            // Font settings include header row 0, so the header and the data share the named font
            // at size 15.
            CellSelection cellSelectionColumnName3 =  worksheet.Cells[0, 0, start_row_index, start_column_index + COLUMN_COUNT];
            ThemableFontFamily ThemableFontFamily = new ThemableFontFamily("맑은 고딕");
            cellSelectionColumnName3.SetFontFamily(ThemableFontFamily);
            cellSelectionColumnName3.SetFontSize(15);            
            // Rows 0 through the cursor get a custom height of 25.
            worksheet.Rows[0,start_row_index].SetHeight(new RowHeight(25,true));
        }

        /// <summary>
        /// 워크시트에 작성된 내용을 엑셀파일로 저장
        /// </summary>
        /// <param name="fileName"> 저장할 파일명</param>
        public void SaveToExcelFile(string fileName)
        {
            try
            {
                // Data rows are appended on every call, because the row cursor is never reset. A
                // second save writes the records again below the first set.
                AddFormatList();
                // ActiveWorksheet is the sheet added in CreateWorkBook.
                var worksheetPageSetup = workbook.ActiveWorksheet.WorksheetPageSetup;
                worksheetPageSetup.PaperType = Telerik.Windows.Documents.Model.PaperTypes.A4;
                worksheetPageSetup.PageOrientation = Telerik.Windows.Documents.Model.PageOrientation.Portrait;
                worksheetPageSetup.CenterHorizontally = true;
                // Together with FitToPagesWide = 1, this scales printing so all columns fit on one
                // page across.
                worksheetPageSetup.FitToPages = true;
                worksheetPageSetup.FitToPagesWide = 1;

                IWorkbookFormatProvider provider = new XlsxFormatProvider();
                // FileMode.Create replaces an existing file of the same name. The using block
                // closes the stream even if Export throws.
                using (Stream output = new FileStream(fileName, FileMode.Create))
                {
                    provider.Export(this.workbook, output);
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from the query, the page setup or the file write, is shown
                // only as its message in a box. The caller gets no exception or return value to
                // tell it that saving failed.
                Telerik.WinControls.RadMessageBox.Show(ex.Message, "주문서 포멧", System.Windows.Forms.MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error);            
            }           
        }
        #endregion

    }
}
