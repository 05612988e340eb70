/*
 * Turns an Aspose.Cells workbook into template data and fills it back from a data table.
 * BuildTemplateResult walks every worksheet and cell, measures each sheet, and turns each usable
 * cell into a DocumentTemplateField whose box is given as fractions of the sheet size. Cells whose
 * text holds a {{name}} placeholder become named fields, and the rest come back as plain cells.
 * Perform reloads the workbook from the document's file, finds placeholder cells through GetCells
 * and TryGetVariable, writes the first row of the first table into them, and saves to a temporary
 * file that is reopened as the output document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Cells;
using Galnoras.Engine.Documents;

internal sealed class CellsTemplateBuilder : DocumentTemplateBase
{
    /// <summary>
    /// The pattern is greedy, so "{{a}} and {{b}}" yields a single capture "a}} and {{b". Because
    /// "." stops at a newline, a placeholder cannot span lines.
    /// </summary>
    private readonly Regex _variablesRegex = new Regex("{{(.+)}}", RegexOptions.IgnoreCase | RegexOptions.Multiline);

    public CellsTemplateBuilder(IDocument document, Stream[] files) : base(document, files)
    {
    }

    public CellsTemplateBuilder(IDocument document, DataSet dataSet) : base(document, dataSet)
    {
    }

    public CellsTemplateBuilder(IDocument document, DataTable[] dataTables)
        : base(document, dataTables)
    {
    }

    /// <summary>
    /// Returns document template fileds.
    /// </summary>
    /// <returns></returns>
    public override DocumentTemplateResult BuildTemplateResult()
    {
        // Throws InvalidCastException if the document is not a CellsDocument.
        var formInstance = ((CellsDocument) Document).GetCellsInstance();

        if (formInstance.Worksheets.Count == 0)
            return new DocumentTemplateResult();

        var fields = new List<DocumentTemplateField>();
        var cells = new List<DocumentTemplateField>();

        // Holds one size per worksheet, in enumeration order. pageIndex keeps it in step with the
        // loop.
        var pages = new SizeF[formInstance.Worksheets.Count];

        var pageIndex = 0;
        foreach (Worksheet worksheet in formInstance.Worksheets)
        {
            var pageSetup = worksheet.PageSetup;

            pages[pageIndex] = GetWorksheetDimensions(worksheet);

            foreach (Cell cell in worksheet.Cells)
            {
                DocumentTemplateField field = null;
                // Any exception while reading a cell, such as a null Value reaching ToString in
                // the default case, drops just that cell.
                try
                {
                    field = GetCellDocumentTemplateField(worksheet, cell, pages[pageIndex]);
                }
                catch (Exception)
                {
                    // skip cell
                }

                if (field == null) continue;

                string variable;
                // A placeholder cell gives up its literal text. The field's Name becomes the
                // captured variable and its Value is cleared.
                if (TryGetVariable(field.Value, out variable))
                {
                    field.Name = variable;
                    field.Value = null;

                    fields.Add(field);
                }
                else
                {
                    cells.Add(field);
                }
            }

            pageIndex++;
        }

        // Sheets whose measured size is empty (no enumerated cells) are dropped from Pages. Fields
        // still carry their own PageNumber.
        return new DocumentTemplateResult
        {
            Fields = fields.ToArray(),
            Pages = pages.Where(pageSizeF => !pageSizeF.IsEmpty).ToArray(),
            Cells = cells.ToArray()
        };
    }

    /// <summary>
    /// Evaluates worksheet real size
    /// </summary>
    /// <param name="worksheet">Workhseet</param>
    /// <returns>Real worksheet page size</returns>
    private SizeF GetWorksheetDimensions(Worksheet worksheet)
    {
        Dictionary<int, float> widths = new Dictionary<int, float>();
        Dictionary<int, double> heights = new Dictionary<int, double>();

        // Only columns and rows that contain at least one enumerated cell count, and each is
        // counted once. With cells in columns 0 and 2 at 64 and 80 pixels, the width is 144 and
        // column 1 adds nothing.
        foreach (Cell cell in worksheet.Cells)
        {
            int width = worksheet.Cells.GetColumnWidthPixel(cell.Column);
            double height = worksheet.Cells.GetRowHeight(cell.Row);
            if (!widths.ContainsKey(cell.Column))
            {
                widths.Add(cell.Column, width);
            }
            if (!heights.ContainsKey(cell.Row))
            {
                heights.Add(cell.Row, height);
            }
        }
        // Width is the sum of GetColumnWidthPixel values. Height is the sum of GetRowHeight
        // values.
        return new SizeF(widths.Values.Sum(), (float) heights.Values.Sum());
    }

    /// <summary>
    /// Evaluates cell real position on worksheet
    /// </summary>
    /// <param name="worksheet">Worksheet</param>
    /// <param name="rowNum">Row number</param>
    /// <param name="columnNum">Column number</param>
    /// <returns>The cell real position</returns>
    private PointF GetCellPosition(Worksheet worksheet, int rowNum, int columnNum)
    {
        Dictionary<int, float> widths = new Dictionary<int, float>();
        Dictionary<int, double> heights = new Dictionary<int, double>();

        // Each call scans every cell of the sheet, so building fields for a whole sheet grows with
        // the square of its cell count.
        foreach (Cell cell in worksheet.Cells)
        {
            int width = worksheet.Cells.GetColumnWidthPixel(cell.Column);
            double height = worksheet.Cells.GetRowHeight(cell.Row);
            // The "<=" includes the target column and row themselves. The sums therefore give the
            // cell's right and bottom edge, not its top-left corner.
            if (cell.Column <= columnNum && !widths.ContainsKey(cell.Column))
            {
                widths.Add(cell.Column, width);
            }
            if (cell.Row <= rowNum && !heights.ContainsKey(cell.Row))
            {
                heights.Add(cell.Row, height);
            }
        }
        return new PointF(widths.Values.Sum(), (float) heights.Values.Sum());
    }

    /// <summary>
    /// Evaluates cell properties and builds a template field
    /// </summary>
    /// <param name="worksheet">Worksheet</param>
    /// <param name="cell">Cell</param>
    /// <param name="pageSize">Current page size</param>
    /// <returns>The document template field</returns>
    [SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity" )]
    private DocumentTemplateField GetCellDocumentTemplateField(Worksheet worksheet, Cell cell, SizeF pageSize)
    {
        var columnWidth = worksheet.Cells.GetColumnWidthPixel(cell.Column);
        var rowHeight = worksheet.Cells.GetRowHeight(cell.Row);

        // Formula cells and merged cells return null, and the caller leaves them out of both
        // Fields and Cells.
        if (cell.IsFormula)
        {
            var formula = cell.Formula;

            return null;
        }

        if (cell.IsMerged)
        {
            return null;
        }

        DocumentTemplateField.DocumentTemplateFieldStyle cellStyle = null;
        // Without an explicit style the field later gets a default DocumentTemplateFieldStyle.
        if (cell.IsStyleSet)
        {
            cellStyle = GetStyle(cell.GetDisplayStyle());
        }

        DocumentTemplateFieldType fieldType;
        string fieldValue;
        switch (cell.Type)
        {
            // Booleans map to checkboxes and dates to Other. Numbers and strings map to Text.
            // Values are rendered with the current culture's ToString.
            case CellValueType.IsBool:
                fieldType = DocumentTemplateFieldType.Checkbox;
                fieldValue = cell.BoolValue.ToString();
                break;

            case CellValueType.IsDateTime:
                fieldType = DocumentTemplateFieldType.Other;
                fieldValue = cell.DateTimeValue.ToString();
                break;

            case CellValueType.IsNumeric:
                var category = cell.NumberCategoryType;
                fieldType = DocumentTemplateFieldType.Text;
                fieldValue = cell.DoubleValue.ToString();
                break;

            case CellValueType.IsString:
                fieldType = DocumentTemplateFieldType.Text;
                fieldValue = cell.StringValue.ToString();
                break;

            default:
                fieldType = DocumentTemplateFieldType.Text;
                fieldValue = cell.Value.ToString();
                break;
        }

        var cellPosition = GetCellPosition(worksheet, cell.Row, cell.Column);

        // Subtracting the cell's own size turns the far edge into the top-left corner. With
        // columns 64 and 80 wide and the cell in column 1, X is 144 minus 80, giving 64.
        var x = cellPosition.X - columnWidth;
        var y = cellPosition.Y - (float) rowHeight;
        var width = columnWidth;
        var height = (float) rowHeight;

        // Position and size are divided by the sheet size, so the box spans 0 to 1. A zero sheet
        // width or height would give infinite or NaN values.
        var rectangle = new RectangleF(x/pageSize.Width, y/pageSize.Height, width/pageSize.Width, height/ pageSize.Height);

        // PageNumber is the one-based sheet index, while TableNumber stays zero-based.
        var field = new DocumentTemplateField
        {
            Name = cell.Name,
            Value = fieldValue,
            FieldTypeEnum = fieldType,
            PageNumber = worksheet.Index + 1,
            TableRowNumber = cell.Row,
            TableColumnNumber = cell.Column,
            TableNumber = worksheet.Index,
            Box = rectangle,
            Style = cellStyle ?? new DocumentTemplateField.DocumentTemplateFieldStyle()
        };

        return field;
    }

    /// <summary>
    /// Gets the style.
    /// </summary>
    /// <param name="cellStyle">The cell style.</param>
    /// <returns></returns>
    private DocumentTemplateField.DocumentTemplateFieldStyle GetStyle(Style cellStyle)
    {
        DocumentTemplateField.DocumentTemplateFieldStyle result =
            new DocumentTemplateField.DocumentTemplateFieldStyle {BackgroundColor = cellStyle.BackgroundColor,};
        // Font color, name and size are copied only when a font is present. Otherwise they keep
        // the style's defaults.
        if (cellStyle.Font != null)
        {
            result.Color = cellStyle.Font.Color;
            result.FontName = cellStyle.Font.Name;
            result.FontSize = cellStyle.Font.Size;
        }
        switch (cellStyle.HorizontalAlignment)
        {
            // CenterAcross folds into Center and Fill maps to FullJustify. Every other horizontal
            // alignment, including General, ends up Left.
            case TextAlignmentType.Center:
            case TextAlignmentType.CenterAcross:
                result.TextAlignment = DocumentTemplateFieldAlignment.Center;
                break;
            case TextAlignmentType.Right:
                result.TextAlignment = DocumentTemplateFieldAlignment.Right;
                break;
            case TextAlignmentType.Justify:
                result.TextAlignment = DocumentTemplateFieldAlignment.Justify;
                break;
            case TextAlignmentType.Fill:
                result.TextAlignment = DocumentTemplateFieldAlignment.FullJustify;
                break;
            default:
                result.TextAlignment = DocumentTemplateFieldAlignment.Left;
                break;
        }
        return result;
    }

    /// <summary>
    /// Fills in template fields.
    /// </summary>
    public override void Perform()
    {
        var document = Document;
        var cellsDocument = (CellsDocument) document;
        var fileType = document.FileType.ToString();
        var directory = Path.GetTempPath();
        // A random base name plus the document's FileType text as extension. This lets
        // Workbook.Save pick the output format from the extension.
        var fileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + "." + fileType;

        var resultPathTemp = Path.Combine(directory, fileName);

        // The workbook is loaded fresh from the file, so the instance used by BuildTemplateResult
        // is left as it is.
        var workbook = new Workbook(cellsDocument.GetFile());
        // Only the first row of the first table is used. An empty Tables array or an empty table
        // throws here.
        var table = Tables[0];
        var dataRow = table.Rows[0];
        foreach (Worksheet worksheet in workbook.Worksheets)
        {
            foreach (DataColumn column in table.Columns)
            {
                var columnName = column.ColumnName;

                var cellCollection = GetCells(worksheet, columnName);

                foreach (var cell in cellCollection)
                {
                    // An int column that matches at least one placeholder cell stops the whole
                    // fill with NotSupportedException before anything is saved.
                    if (column.DataType == typeof(int))
                    {
                        throw new NotSupportedException("Aspose doesn't support autofield in cells template");
                    }
                    if (column.DataType == typeof(bool))
                    {
                        cell.PutValue((bool) dataRow[column.ColumnName]);
                    }
                    else if (column.DataType == typeof(byte[]))
                    {
                        // A non-empty byte array is inserted as a picture anchored at the cell's
                        // row and column. An empty array leaves the cell as it was.
                        var data = (byte[]) dataRow[column.ColumnName];
                        if (data.Length != 0)
                        {
                            using (var stream = new MemoryStream(data))
                            {
                                worksheet.Pictures.Add(cell.Row, cell.Column, stream);
                            }
                        }
                    }
                    else
                    {
                        cell.PutValue(dataRow[column.ColumnName] as string);
                    }
                }
            }
        }

        // Changes reach the output only through this saved copy.
        workbook.Save(resultPathTemp);

        var cellInstance = new CellsDocument();

        // If reopening fails, Documents is set to an empty array instead of throwing.
        if (cellInstance.Open(resultPathTemp))
        {
            Documents = new IDocument[] { cellInstance };
            return;
        }

        Documents = new IDocument[0];
    }

    /// <summary>
    /// Gets the cells from the worksheet cell range that matches the specified name.
    /// </summary>
    /// <param name="worksheet">The worksheet.</param>
    /// <param name="name">The name.</param>
    private IEnumerable<Cell> GetCells(Worksheet worksheet, string name)
    {
        var range = new List<Cell>();

        // A null Value is read as an empty string, which never matches the pattern.
        foreach (Cell cell in worksheet.Cells)
        {
            var value = cell.Value != null ? cell.Value.ToString() : string.Empty;
            string variable;
            // Variable names are compared to column names with ordinal, case-insensitive rules. A
            // cell holding "{{Name}}" matches column "NAME".
            if (TryGetVariable(value, out variable) && variable.Equals(name, StringComparison.OrdinalIgnoreCase))
            {
                range.Add(cell);
            }
        }

        return range;
    }

    /// <summary>
    /// Tries the get variable.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="variable">The variable.</param>
    private bool TryGetVariable(string value, out string variable)
    {
        variable = null;

        // Only the first match's first group is returned. Text around the braces is ignored, so
        // "Total: {{sum}}" gives "sum".
        if (_variablesRegex.IsMatch(value))
        {
            var matches = _variablesRegex.Matches(value);

            foreach (Match match in matches)
            {
                var group = match.Groups[1].Captures[0].Value;

                variable = group;
                return true;
            }
        }

        return false;
    }
}
