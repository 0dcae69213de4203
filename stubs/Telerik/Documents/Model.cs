// Stand-in for Telerik Document Processing (RadSpreadProcessing), Telerik.Windows.Documents.Spreadsheet.Model: only the members IxnoRia calls; written from its callers.
// The workbook is kept as a ClosedXML workbook; indexes are 0-based as the callers use them, sizes are
// device-independent pixels (1/96 inch), like the callers' column widths of 50 to 300.
using System;
using ClosedXML.Excel;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Workbook
    {
        internal readonly XLWorkbook Book = new XLWorkbook();

        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
        }

        public WorksheetCollection Worksheets { get; }

        /// <summary>The first sheet until another one is made active (no caller does).</summary>
        public Worksheet ActiveWorksheet { get { return Worksheets.Count > 0 ? Worksheets[0] : null; } }
    }

    public class WorksheetCollection
    {
        private readonly Workbook workbook;
        private readonly System.Collections.Generic.List<Worksheet> sheets = new System.Collections.Generic.List<Worksheet>();

        internal WorksheetCollection(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count { get { return sheets.Count; } }

        public Worksheet this[int index] { get { return sheets[index]; } }

        /// <summary>Adds a sheet named Sheet1, Sheet2, ... (the first free name).</summary>
        public Worksheet Add()
        {
            int n = sheets.Count + 1;
            while (workbook.Book.Worksheets.Contains("Sheet" + n))
                n++;
            Worksheet sheet = new Worksheet(workbook.Book.Worksheets.Add("Sheet" + n));
            sheets.Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        internal readonly IXLWorksheet Sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
            Cells = new Cells(sheet);
            Columns = new Columns(sheet);
            Rows = new Rows(sheet);
            WorksheetPageSetup = new WorksheetPageSetup();
        }

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        public Cells Cells { get; }
        public Columns Columns { get; }
        public Rows Rows { get; }
        public WorksheetPageSetup WorksheetPageSetup { get; }
    }

    public class Cells
    {
        private readonly IXLWorksheet sheet;

        internal Cells(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public CellSelection this[int rowIndex, int columnIndex]
        {
            get { return this[rowIndex, columnIndex, rowIndex, columnIndex]; }
        }

        /// <summary>The block between two corner cells; corners given the wrong way round are swapped, as in Excel.</summary>
        public CellSelection this[int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex]
        {
            get
            {
                return new CellSelection(sheet.Range(
                    Math.Min(fromRowIndex, toRowIndex) + 1, Math.Min(fromColumnIndex, toColumnIndex) + 1,
                    Math.Max(fromRowIndex, toRowIndex) + 1, Math.Max(fromColumnIndex, toColumnIndex) + 1));
            }
        }
    }

    public class CellSelection
    {
        private readonly IXLRange range;

        internal CellSelection(IXLRange range)
        {
            this.range = range;
        }

        /// <summary>Stores the text as text: "00123" stays "00123" and is not turned into a number or date.</summary>
        public void SetValueAsText(string value)
        {
            foreach (IXLCell cell in range.Cells(false))
                cell.SetValue(value ?? string.Empty);
        }

        /// <summary>
        /// Only the pattern colour is used: the pattern type and BackgroundColor are ignored and
        /// the fill is always solid, while Telerik applies both.
        /// </summary>
        public void SetFill(PatternFill fill)
        {
            // For a solid pattern Excel shows the pattern colour; ClosedXML calls it BackgroundColor.
            range.Style.Fill.PatternType = XLFillPatternValues.Solid;
            range.Style.Fill.BackgroundColor = fill.PatternColor.ToXLColor();
        }

        public void SetIsBold(bool value)
        {
            range.Style.Font.Bold = value;
        }

        /// <summary>
        /// The value is ignored and the cells are always centred, where Telerik applies the
        /// alignment it is given; this stub's enum has only Center, so callers get the same result.
        /// </summary>
        public void SetHorizontalAlignment(RadHorizontalAlignment value)
        {
            range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
        }

        /// <summary>
        /// The value is ignored here too and the cells are always centred vertically, unlike in
        /// Telerik.
        /// </summary>
        public void SetVerticalAlignment(RadVerticalAlignment value)
        {
            range.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
        }

        public void SetFontFamily(ThemableFontFamily value)
        {
            range.Style.Font.FontName = value.FamilyName;
        }

        /// <summary>The size in device-independent pixels; Excel keeps points (3/4 of a pixel).</summary>
        public void SetFontSize(double value)
        {
            range.Style.Font.FontSize = value * 72d / 96d;
        }

        /// <summary>Outer sides on the block's edges, the inside lines between its cells, and the diagonals in every cell.</summary>
        public void SetBorders(CellBorders borders)
        {
            int firstRow = range.RangeAddress.FirstAddress.RowNumber, lastRow = range.RangeAddress.LastAddress.RowNumber;
            int firstColumn = range.RangeAddress.FirstAddress.ColumnNumber, lastColumn = range.RangeAddress.LastAddress.ColumnNumber;
            foreach (IXLCell cell in range.Cells(false))
            {
                int row = cell.Address.RowNumber, column = cell.Address.ColumnNumber;
                IXLBorder border = cell.Style.Border;
                Apply(row == firstRow ? borders.Top : borders.InsideHorizontal, s => border.TopBorder = s, c => border.TopBorderColor = c);
                Apply(row == lastRow ? borders.Bottom : borders.InsideHorizontal, s => border.BottomBorder = s, c => border.BottomBorderColor = c);
                Apply(column == firstColumn ? borders.Left : borders.InsideVertical, s => border.LeftBorder = s, c => border.LeftBorderColor = c);
                Apply(column == lastColumn ? borders.Right : borders.InsideVertical, s => border.RightBorder = s, c => border.RightBorderColor = c);
                if (borders.DiagonalUp != null && borders.DiagonalUp.Style != CellBorderStyle.None)
                    border.DiagonalUp = true;
                if (borders.DiagonalDown != null && borders.DiagonalDown.Style != CellBorderStyle.None)
                    border.DiagonalDown = true;
                CellBorder diagonal = borders.DiagonalUp != null && borders.DiagonalUp.Style != CellBorderStyle.None ? borders.DiagonalUp : borders.DiagonalDown;
                if (diagonal != null && diagonal.Style != CellBorderStyle.None)
                    Apply(diagonal, s => border.DiagonalBorder = s, c => border.DiagonalBorderColor = c);
            }
        }

        private static void Apply(CellBorder side, Action<XLBorderStyleValues> setStyle, Action<XLColor> setColor)
        {
            if (side == null)
                return;
            setStyle(side.Style.ToXLBorderStyle());
            if (side.Style != CellBorderStyle.None)
                setColor(side.Color.LocalValue.ToXLColor());
        }
    }

    public class Columns
    {
        private readonly IXLWorksheet sheet;

        internal Columns(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public ColumnSelection this[int fromIndex, int toIndex]
        {
            get { return new ColumnSelection(sheet.Columns(Math.Min(fromIndex, toIndex) + 1, Math.Max(fromIndex, toIndex) + 1)); }
        }
    }

    public class ColumnSelection
    {
        private readonly IXLColumns columns;

        internal ColumnSelection(IXLColumns columns)
        {
            this.columns = columns;
        }

        /// <summary>Excel counts widths in characters of the default font (7 pixels a digit, plus 5 pixels of padding for Calibri 11).</summary>
        public void SetWidth(ColumnWidth width)
        {
            // IsCustom is ignored in this stub; Telerik keeps it to tell a custom width from the
            // default one.
            columns.Width = Math.Max(0d, Math.Truncate((width.Value - 5d) / 7d * 100d + 0.5d) / 100d);
        }
    }

    public class Rows
    {
        private readonly IXLWorksheet sheet;

        internal Rows(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public RowSelection this[int fromIndex, int toIndex]
        {
            get { return new RowSelection(sheet.Rows(Math.Min(fromIndex, toIndex) + 1, Math.Max(fromIndex, toIndex) + 1)); }
        }
    }

    public class RowSelection
    {
        private readonly IXLRows rows;

        internal RowSelection(IXLRows rows)
        {
            this.rows = rows;
        }

        /// <summary>Excel counts row heights in points (3/4 of a pixel).</summary>
        public void SetHeight(RowHeight height)
        {
            // IsCustom is ignored here as well, unlike in Telerik.
            rows.Height = height.Value * 72d / 96d;
        }
    }

    public class ColumnWidth
    {
        public ColumnWidth(double value, bool isCustom)
        {
            Value = value;
            IsCustom = isCustom;
        }

        public double Value { get; }
        public bool IsCustom { get; }
    }

    public class RowHeight
    {
        public RowHeight(double value, bool isCustom)
        {
            Value = value;
            IsCustom = isCustom;
        }

        public double Value { get; }
        public bool IsCustom { get; }
    }

    public enum PatternType
    {
        Solid
    }

    public class PatternFill
    {
        public PatternFill(PatternType patternType, System.Windows.Media.Color patternColor, System.Windows.Media.Color backgroundColor)
        {
            PatternType = patternType;
            PatternColor = patternColor;
            BackgroundColor = backgroundColor;
        }

        public PatternType PatternType { get; }
        public System.Windows.Media.Color PatternColor { get; }
        public System.Windows.Media.Color BackgroundColor { get; }
    }

    public class ThemableColor
    {
        public ThemableColor(System.Windows.Media.Color color)
        {
            LocalValue = color;
        }

        public System.Windows.Media.Color LocalValue { get; }
    }

    public class ThemableFontFamily
    {
        public ThemableFontFamily(string familyName)
        {
            FamilyName = familyName;
        }

        public string FamilyName { get; }
    }

    public enum CellBorderStyle
    {
        None,
        Hair,
        Thin,
        Medium
    }

    public class CellBorder
    {
        public CellBorder(CellBorderStyle style, ThemableColor color)
        {
            Style = style;
            Color = color;
        }

        public CellBorderStyle Style { get; }
        public ThemableColor Color { get; }
    }

    public class CellBorders
    {
        public CellBorders(CellBorder left, CellBorder top, CellBorder right, CellBorder bottom,
            CellBorder insideHorizontal, CellBorder insideVertical, CellBorder diagonalUp, CellBorder diagonalDown)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            InsideHorizontal = insideHorizontal;
            InsideVertical = insideVertical;
            DiagonalUp = diagonalUp;
            DiagonalDown = diagonalDown;
        }

        public CellBorder Left { get; }
        public CellBorder Top { get; }
        public CellBorder Right { get; }
        public CellBorder Bottom { get; }
        public CellBorder InsideHorizontal { get; }
        public CellBorder InsideVertical { get; }
        public CellBorder DiagonalUp { get; }
        public CellBorder DiagonalDown { get; }
    }

    public enum RadHorizontalAlignment
    {
        Center
    }

    public enum RadVerticalAlignment
    {
        Center
    }

    internal static class XLConvert
    {
        internal static XLColor ToXLColor(this System.Windows.Media.Color color)
        {
            return XLColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        internal static XLBorderStyleValues ToXLBorderStyle(this CellBorderStyle style)
        {
            switch (style)
            {
                case CellBorderStyle.Hair: return XLBorderStyleValues.Hair;
                case CellBorderStyle.Thin: return XLBorderStyleValues.Thin;
                case CellBorderStyle.Medium: return XLBorderStyleValues.Medium;
                default: return XLBorderStyleValues.None;
            }
        }
    }
}
