/*
 * Searches every worksheet of a collection and rewrites matching cells. Cells can be matched by
 * boolean or integer value, or by text in values and formula text (plain, case-insensitive or
 * regular expression). They can also be matched by a name record whose text equals a given string;
 * that cell is then replaced by a number, spread out as an array or filled from a DataTable. Each
 * entry point walks the sheets in order and returns how many cells matched, counting anchor cells
 * rather than values written.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Cells;

internal sealed class WorksheetValueReplacer
{
    [FieldFlag]
    Aspose.Cells.WorksheetCollection worksheets;

    /// <summary>
    /// Read only by ReplaceText; the one-argument constructor creates it case-sensitive, with its
    /// other settings as ReplaceOptions' constructor leaves them.
    /// </summary>
    Aspose.Cells.ReplaceOptions options;


    internal WorksheetValueReplacer(Aspose.Cells.WorksheetCollection worksheets)
    {
        this.worksheets = worksheets;
        this.options = new Aspose.Cells.ReplaceOptions();
        this.options.CaseSensitive = true;
    }


    internal WorksheetValueReplacer(Aspose.Cells.WorksheetCollection worksheets, Aspose.Cells.ReplaceOptions options)
    {
        this.worksheets = worksheets;
        this.options = options;
    }




    /// <summary>
    /// Visits existing rows by index and existing cells by index within each row. A cell matches
    /// when its record is of Boolean kind and holds val, and each match is overwritten with value
    /// through PutValue. The return is the number of cells overwritten across all sheets.
    /// </summary>
    internal int ReplaceBoolCells(bool val, object value)
    {
        int k;
        int l;
        int m;
        int count = 0;
        for (k = 0; k < this.worksheets.Count; k++)
        {
            Cell cell;
            RowCollection rows = this.worksheets[k].Cells.Rows;

            for (l = 0; l < rows.Count; l++)
            {
                Row row = rows.GetRowByIndex(l);
                for (m = 0; m < row.GetCellCount(); m++)
                {
                    cell = row.GetCellByIndex(m);
                    if (cell.ValueRecord.Kind == ValueKind5.Boolean && cell.BoolValue == val)
                    {
                        cell.PutValue(value);
                        count++;
                    }
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Cells whose record does not report IsInteger are skipped even when their numeric value
    /// equals val.
    /// </summary>
    internal int ReplaceIntCells(int val, object value)
    {
        int k;
        int l;
        int m;
        int count = 0;
        for (k = 0; k < this.worksheets.Count; k++)
        {
            Cell cell;
            RowCollection rows = this.worksheets[k].Cells.Rows;

            for (l = 0; l < rows.Count; l++)
            {
                Row row = rows.GetRowByIndex(l);

                for (m = 0; m < row.GetCellCount(); m++)
                {
                    cell = row.GetCellByIndex(m);
                    if (cell.ValueRecord.IsInteger() && cell.IntValue == val)
                    {
                        count++;
                        cell.PutValue(value);
                    }
                }
            }
        }
        return count;
    }




    internal int ReplaceText(string svalue, string dvalue)
    {
        string tmp;
        string ds;
        string s;
        int index;
        int startIndex;
        StringBuilder sb;
        int count = 0;
        RegexOptions ro;
        CellValueType vt;
        Regex r = null;

        // With RegexKey, the search text is a pattern compiled once for all cells and ignores case
        // when CaseSensitive is off. Otherwise a case-insensitive search uppercases svalue once
        // here and compares it against an uppercased copy of each cell's text further down.
        if (options.RegexKey)
        {
            ro = RegexOptions.None;
            if (!options.CaseSensitive)
                ro = ro | RegexOptions.IgnoreCase;
            r = new Regex(svalue, ro);
        }
        else
            if (!options.CaseSensitive)
                svalue = svalue.ToUpper();

        int k;
        Cell cell;
        for (k = 0; k < this.worksheets.Count; k++)
        {
            foreach (Cell enumerator in this.worksheets[k].Cells)
            {
                bool b = false;
                cell = enumerator;
                ds = null;
                // Formula cells are searched in their formula text and rewritten through Formula;
                // cells that belong to an array formula or a table are skipped entirely.
                if (cell.IsFormula)
                {
                    if (cell.IsArrayPart() || cell.IsTablePart())
                        continue;
                    else
                        ds = cell.Formula;
                }
                else
                {
                    // With FontSettings set, the cell's own Replace does the work with the same
                    // options and the cell is not added to the returned count. svalue may already
                    // be uppercased at this point.
                    if (options.FontSettings != null && options.FontSettings.Length != 0)
                    {
                        cell.Replace(svalue, dvalue, options) ;
                        continue;
                    }
                    else
                    {
                        b = false;
                        vt = cell.Type;
                        // Numeric and date cells are searched in their StringValue text and
                        // written back through PutValue(s, true); string cells pass false. Any
                        // other type leaves ds null, so the cell is not searched.
                        switch (vt)
                        {
                            case CellValueType.IsNumeric:
                            case CellValueType.IsDateTime:
                                ds = cell.StringValue;
                                b = true;
                                break;
                            case CellValueType.IsString:
                                ds = cell.StringValue;
                                break;
                        }
                    }
                }
                if (ds != null)
                {
                    // s stays null when nothing changes. The modes are tried in order: regular
                    // expression, whole-cell match, case-sensitive substring, then
                    // case-insensitive substring.
                    s = null;

                    if (options.RegexKey)
                    {
                        s = r.Replace(ds, dvalue);
                        // A result identical to the input counts as no match, so a replacement
                        // that reproduces the same text is not counted.
                        if (s == ds)
                            s = null;
                    }
                    else if (options.MatchEntireCellContents)
                    {
                        // A whole-cell match replaces the entire text with dvalue and is counted
                        // even when dvalue equals the old text.
                        if (StringHelper.EqualsText(ds, svalue, !options.CaseSensitive))
                        {
                            s = dvalue;
                        }
                    }
                    else if (options.CaseSensitive)
                    {
                        s = ds.Replace(svalue, dvalue);
                        if (s == ds)
                            s = null;
                    }
                    else
                    {
                        // Matches are found in the uppercased copy tmpDs, but text between matches
                        // is copied from the original tmp, so untouched characters keep their
                        // case. Positions found in tmpDs are applied to tmp, so both strings must
                        // have the same length.
                        tmp = ds;
                        string tmpDs = tmp.ToUpper();
                        index = tmpDs.IndexOf(svalue);
                        if (index > -1)
                        {
                            // This is only an initial capacity. It is dvalue's length when dvalue
                            // is not longer than the text, otherwise the text length plus four
                            // times the growth. For example, a text of 3 characters and a dvalue
                            // of 5 gives 3 + 8 = 11.
                            sb = new StringBuilder(tmp.Length + (dvalue.Length <= tmp.Length ? dvalue.Length - tmp.Length : (dvalue.Length - tmp.Length) << 2));
                            startIndex = 0;
                            // Matches are taken left to right without overlap: each search resumes
                            // just past the previous match and stops at the end of the text or
                            // when none is left. For "Total total" with svalue "TOTAL" and dvalue
                            // "Sum", matches at 0 and 6 give "Sum Sum", and the final tail append
                            // has length zero.
                            do
                            {
                                if (index > startIndex)
                                    sb.Append(tmp, startIndex, index - startIndex);
                                sb.Append(dvalue);
                                startIndex = index + svalue.Length;
                                if (startIndex >= tmp.Length)
                                    break;
                                index = tmpDs.IndexOf(svalue, startIndex);
                            }
                            while (index >= 0);

                            sb.Append(tmp, startIndex, tmp.Length - startIndex);
                            s = sb.ToString();
                        }
                    }
                    if (s != null)
                    {
                        // The count grows once per changed cell, however many occurrences were
                        // replaced in it.
                        count++;
                        if (cell.IsFormula)
                        {
                            cell.Formula = s;
                        }
                        else
                        {
                            cell.PutValue(s, b);
                        }
                    }
                }
            }
        }
        return count;
    }



    /// <summary>
    /// Walks each sheet's records with CellIterator3, choosing the iterator mode by whether the
    /// workbook's calc chain is enabled. A Name-kind record whose CellText equals formulaContent by
    /// ordinal comparison is counted. Its text entry is then removed from NameItems, the record is
    /// given the integer value, and the record is written back at the iterator's row.
    /// </summary>
    internal int ReplaceDefinedNameInt(string formulaContent, int value)
    {
        CellIterator3 cursor;
        CellRecord4 formulaToken;
        int i;
        int count = 0;
        Cells cells;
        bool cfe;

        IItemCollection recordFile = this.worksheets.NameItems;
        cfe = worksheets.GetWorkbook().Settings.FormulaSettings.IsCalcChainEnabled();
        for (i = 0; i < this.worksheets.Count; i++)
        {
            cells = this.worksheets[i].Cells;
            SharedFormulaTable cl = null;
            if (cfe)
            {
                cl = cells.Data.FormulaTable;
                cursor = new CellIterator3(cells, true, 5);
            }
            else
            {
                cursor = new CellIterator3(cells, true, 4);
            }

            while (cursor.MoveNext())
            {
                formulaToken = cursor.Current();
                if (formulaToken.Kind == ValueKind5.Name)
                {
                    CellText cvch = (CellText)formulaToken.Data;
                    if (cvch.Text == formulaContent)
                    {
                        count++;
                        recordFile.Remove(cvch);
                        // The record is changed first and then stored with SetRecord. Only with
                        // the calc chain on, when cl has been assigned, is the sheet's
                        // FormulaTable updated with the iterator position and the record's
                        // Position. MarkChanged is called on the iterator last.
                        NumberCodec2.SetLongValue(value, formulaToken);
                        cursor.GetStore().SetRecord(cursor.GetRowIndex(), formulaToken);
                        if (cfe)
                        {
                            cl.Update(cursor.GetPosition(), (int)formulaToken.Position, null);
                        }
                        cursor.MarkChanged();
                    }
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Same walk as ReplaceDefinedNameInt, storing a double through SetDoubleValue instead.
    /// </summary>
    internal int ReplaceDefinedNameDouble(string formulaContent, double value)
    {
        CellIterator3 cursor;
        CellRecord4 formulaToken;
        int i;
        int count = 0;
        Cells cells;
        bool cfe;

        IItemCollection recordFile = this.worksheets.NameItems;
        cfe = worksheets.GetWorkbook().Settings.FormulaSettings.IsCalcChainEnabled();
        for (i = 0; i < this.worksheets.Count; i++)
        {
            cells = this.worksheets[i].Cells;
            SharedFormulaTable cl = null;
            if (cfe)
            {
                cl = cells.Data.FormulaTable;
                cursor = new CellIterator3(cells, true, 5);
            }
            else
            {
                cursor = new CellIterator3(cells, true, 4);
            }

            while (cursor.MoveNext())
            {
                formulaToken = cursor.Current();
                if (formulaToken.Kind == ValueKind5.Name)
                {
                    CellText cvch = (CellText)formulaToken.Data;
                    if (cvch.Text == formulaContent)
                    {
                        count++;
                        recordFile.Remove(cvch);
                        NumberCodec2.SetDoubleValue(value, formulaToken);

                        cursor.GetStore().SetRecord(cursor.GetRowIndex(), formulaToken);
                        if (cfe)
                        {
                            cl.Update(cursor.GetPosition(), (int)formulaToken.Position, null);
                        }
                        cursor.MarkChanged();
                    }
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Each cell whose record is a Name token with text formulaContent becomes an anchor: obj[0]
    /// goes into it, and obj[1..] follow below it when isVertical is set or to its right otherwise.
    /// Target cells with style index -1 take the anchor's style index, while styled targets keep
    /// their own. An empty obj throws IndexOutOfRangeException at obj[0] once an anchor is found.
    /// </summary>
    public int FillDoubleArray(string formulaContent, double[] obj, bool isVertical)
    {
        Cell cell;
        int r;
        int c;
        int i;
        int k;
        int l;
        int m;
        int count = 0;
        for (i = 0; i < this.worksheets.Count; i++)
        {
            RowCollection rows = this.worksheets[i].Cells.Rows;
            Cells cells = this.worksheets[i].Cells;
            for (l = 0; l < rows.Count; l++)
            {
                Row row = rows.GetRowByIndex(l);
                for (m = 0; m < row.GetCellCount(); m++)
                {
                    cell = row.GetCellByIndex(m);
                    if (cell.ValueRecord.Kind == ValueKind5.Name && ((CellText)cell.ValueRecord.Data).Text == formulaContent)
                    {
                        count++;
                        cell.PutValue(obj[0]);
                        int style = cell.GetStyleIndex();
                        if (isVertical)
                        {
                            // Writes rows r through r + obj.Length - 2 with obj[k - r + 1]; an
                            // anchor in row 10 with four values fills rows 11–13 with
                            // obj[1]–obj[3]. Rows above 16384 are passed over and their values
                            // dropped.
                            r = cell.Row + 1;
                            c = cell.Column;
                            for (k = r; k < r + obj.Length - 1; k++)
                            {
                                if (k <= 16384)
                                {
                                    cell = cells.GetOrCreateCell(k, c, false);
                                    cell.PutValue(obj[k - r + 1]);
                                    if (cell.GetStyleIndex() == -1)
                                    {
                                        cell.SetStyleIndex(style);
                                    }
                                }
                            }
                        }
                        else
                        {
                            r = cell.Row;
                            // Runs only when the anchor column is below 255 and writes columns up
                            // to 255. With the anchor in column 253 and five values, obj[1] and
                            // obj[2] land in columns 254 and 255, and obj[3] and obj[4] are
                            // dropped.
                            if (cell.Column < 255)
                            {
                                c = (byte)(cell.Column + 1);
                                for (k = c; k < c + obj.Length - 1; k++)
                                {
                                    if (k <= 255)
                                    {
                                        cell = cells.GetOrCreateCell(r, k, false);
                                        cell.PutValue(obj[k - c + 1]);
                                        if (cell.GetStyleIndex() == -1)
                                        {
                                            cell.SetStyleIndex(style);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Same anchor search, row and column limits and style rule as FillDoubleArray, writing int
    /// values.
    /// </summary>
    public int FillIntArray(string formulaContent, int[] obj, bool isVertical)
    {
        Cell cell;
        int r;
        int c;
        int i;
        int k;
        int l;
        int m;
        int count = 0;
        for (i = 0; i < this.worksheets.Count; i++)
        {
            RowCollection rows = this.worksheets[i].Cells.Rows;
            Cells cells = this.worksheets[i].Cells;
            for (l = 0; l < rows.Count; l++)
            {
                Row row = rows.GetRowByIndex(l);
                for (m = 0; m < row.GetCellCount(); m++)
                {
                    cell = row.GetCellByIndex(m);
                    if (cell.ValueRecord.Kind == ValueKind5.Name && ((CellText)cell.ValueRecord.Data).Text == formulaContent)
                    {
                        count++;
                        cell.PutValue(obj[0]);
                        int style = cell.GetStyleIndex();
                        if (isVertical)
                        {
                            r = cell.Row + 1;
                            c = cell.Column;
                            for (k = r; k < r + obj.Length - 1; k++)
                            {
                                if (k <= 16384)
                                {
                                    cell = cells.GetOrCreateCell(k, c, false);
                                    cell.PutValue(obj[k - r + 1]);
                                    if (cell.GetStyleIndex() == -1)
                                    {
                                        cell.SetStyleIndex(style);
                                    }
                                }
                            }
                        }
                        else
                        {
                            r = cell.Row;
                            if (cell.Column < 255)
                            {
                                c = (byte)(cell.Column + 1);
                                for (k = c; k < c + obj.Length - 1; k++)
                                {
                                    if (k <= 255)
                                    {
                                        cell = cells.GetOrCreateCell(r, k, false);
                                        cell.PutValue(obj[k - c + 1]);
                                        if (cell.GetStyleIndex() == -1)
                                        {
                                            cell.SetStyleIndex(style);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Same as FillDoubleArray for strings, except that a null element makes it return 0 at once.
    /// Values already written, in this anchor and earlier ones, stay in place.
    /// </summary>
    internal int FillStringArray(string formulaContent, string[] obj, bool isVertical)
    {
        Cell cell;
        int r;
        int c;
        int i;
        int k;
        int l;
        int m;
        int count = 0;
        for (m = 0; m < this.worksheets.Count; m++)
        {
            RowCollection rows = this.worksheets[m].Cells.Rows;
            Cells cells = this.worksheets[m].Cells;
            for (l = 0; l < rows.Count; l++)
            {
                Row row = rows.GetRowByIndex(l);
                for (i = 0; i < row.GetCellCount(); i++)
                {
                    cell = row.GetCellByIndex(i);
                    if (cell.ValueRecord.Kind == ValueKind5.Name && ((CellText)cell.ValueRecord.Data).Text == formulaContent)
                    {
                        count++;
                        if(obj[0] ==null)
                        {
                            return 0;
                        }
                        cell.PutValue(obj[0]);
                        int style = cell.GetStyleIndex();
                        if (isVertical)
                        {
                            r = cell.Row + 1;
                            c = cell.Column;
                            for (k = r; k < r + obj.Length - 1; k++)
                            {
                                if (k <= 16384)
                                {
                                    cell = cells.GetOrCreateCell(k, c, false);
                                    if(obj[k - r + 1] ==null)
                                    {
                                        return 0;
                                    }
                                    cell.PutValue(obj[k - r + 1]);
                                    if (cell.GetStyleIndex() == -1)
                                    {
                                        cell.SetStyleIndex(style);
                                    }
                                }
                            }
                        }
                        else
                        {
                            r = cell.Row;
                            if (cell.Column < 255)
                            {
                                c = (byte)(cell.Column + 1);
                                for (k = c; k < c + obj.Length - 1; k++)
                                {
                                    if (k <= 255)
                                    {
                                        cell = cells.GetOrCreateCell(r, k, false);
                                        if(obj[k - c + 1] ==null)
                                        {
                                            return 0;
                                        }
                                        cell.PutValue(obj[k - c + 1]);
                                        if (cell.GetStyleIndex() == -1)
                                        {
                                            cell.SetStyleIndex(style);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Each matching anchor receives the whole table through FillCells, with the table's first
    /// value landing on the anchor itself. The anchor's name record is therefore overwritten unless
    /// that first value is null. The return counts anchors.
    /// </summary>
    internal int FillFromDataTable(string formulaContent, System.Data.DataTable dataTable)
    {
        int k;
        int l;
        int m;
        int count = 0;
        for (k = 0; k < this.worksheets.Count; k++)
        {
            Cell cell;
            RowCollection rows = this.worksheets[k].Cells.Rows;

            for (l = 0; l < rows.Count; l++)
            {
                Row row = rows.GetRowByIndex(l);
                for (m = 0; m < row.GetCellCount(); m++)
                {
                    cell = row.GetCellByIndex(m);
                    if (cell.ValueRecord.Kind == ValueKind5.Name && ((CellText)cell.ValueRecord.Data).Text == formulaContent)
                    {
                        FillCells(cell, dataTable);
                        count++;
                    }
                }
            }
        }
        return count;
    }


    /// <summary>
    /// Copies the table row by row and column by column into cells offset from the anchor. Null
    /// entries are skipped, so no cell is touched for them, and every other value is converted
    /// according to its TypeCode.
    /// </summary>
    private void FillCells(Cell cell, System.Data.DataTable dataTable)
    {
        object obj;
        Cell cell1;
        Aspose.Cells.Style itemStyle;
        int rowCnt, colCnt;
        int row = cell.Row;
        int column = cell.Column;

        int end_row, end_col;
        // Rows are clipped so that none goes past 65535 - row; an anchor at row 65530 with 10
        // table rows writes 5. Columns are clipped against 255 the same way, so anchor column 250
        // with 10 columns writes 5.
        if (dataTable.Rows.Count + row <= 65535)
            end_row = dataTable.Rows.Count;
        else
            end_row = 65535 - row;

        if (dataTable.Columns.Count + column <= 255)
            end_col = dataTable.Columns.Count;
        else
            end_col = 255 - column;

        System.Data.DataRow dataRow;
        System.Data.DataColumn dataColumn;
        Cells cells = cell.OwnerCells;
        for (rowCnt = 0; rowCnt < end_row; rowCnt++)
        {
            dataRow = dataTable.Rows[rowCnt];
            for (colCnt = 0; colCnt < end_col; colCnt++)
            {
                dataColumn = dataTable.Columns[colCnt];
                if (!dataRow.IsNull(dataColumn))
                {
                    cell1 = cells.GetOrCreateCell(row + rowCnt, column + colCnt, false);
                    obj = dataRow[dataColumn];
                    switch (System.Type.GetTypeCode(obj.GetType()))
                    {
                        case System.TypeCode.Boolean:
                            cell1.PutValue((bool)obj);//bool
                            break;

                        // Small integral types (byte, char as its code, short, sbyte, ushort) are
                        // widened to int. Decimal and float become double, and a decimal loses any
                        // precision a double cannot hold.
                        case System.TypeCode.Byte:
                            cell1.PutValue((int)(byte)obj);//Byte
                            break;

                        case System.TypeCode.Char:
                            cell1.PutValue((int)(char)obj);//char
                            break;

                        // A DateTime cell gets number format 14 only when it has no built-in or
                        // custom number format.
                        case System.TypeCode.DateTime:
                            cell1.PutValue((System.DateTime)obj);//DateTime
                            itemStyle = cell1.GetStyleCopy();
                            if (itemStyle.Number == 0)
                            {
                                if (itemStyle.GetCustomFormat() == null || itemStyle.GetCustomFormat() == string.Empty)
                                    itemStyle.Number = 14;
                            }
                            cell1.ApplyStyle(itemStyle);
                            break;

                        case System.TypeCode.DBNull:
                            break;


                        case System.TypeCode.Decimal:
                            cell1.PutValue((double)(decimal)obj);//decimal
                            break;

                        case System.TypeCode.Double:
                            cell1.PutValue((double)obj);//double
                            break;

                        case System.TypeCode.Empty:
                            break;

                        case System.TypeCode.Int16:
                            cell1.PutValue((int)(short)obj);//short
                            break;

                        case System.TypeCode.Int32:
                            cell1.PutValue((int)obj);// int
                            break;

                        case System.TypeCode.Int64:
                            // A long in [int.MinValue, 0x1fffffff] is stored as int and anything
                            // else as double, so the bounds are not symmetric: 600000000 becomes a
                            // double while -600000000 stays an int.
                            if ((long)obj <= 0x1fffffff && (long)obj >= int.MinValue)
                            {
                                cell1.PutValue((int)(long)obj);//long
                            }
                            else
                            {
                                cell1.PutValue((double)(long)obj);//long
                            }
                            break;

                        case System.TypeCode.SByte:
                            cell1.PutValue((int)(sbyte)obj); //sbyte
                            break;

                        case System.TypeCode.Single:
                            cell1.PutValue((double)(float)obj);//float
                            break;

                        case System.TypeCode.String:
                            cell1.PutValue((string)obj);//string
                            break;

                        case System.TypeCode.UInt16:
                            cell1.PutValue((int)(ushort)obj);//ushort
                            break;

                        case System.TypeCode.UInt32:
                            // Unsigned values use the same 0x1fffffff ceiling: 536870911 stays an
                            // int, while 536870912 becomes a double.
                            if ((uint)obj <= 0x1fffffff)
                            {
                                cell1.PutValue((int)(uint)obj);//uint
                            }
                            else
                            {
                                cell1.PutValue((double)(uint)obj);//uint
                            }
                            break;

                        case System.TypeCode.UInt64:
                            if ((ulong)obj <= 0x1fffffff)
                            {
                                cell1.PutValue((int)(ulong)obj);//ulong
                            }
                            else
                            {
                                cell1.PutValue((double)(ulong)obj);//ulong
                            }
                            break;

                        default:
                            // Any other type, such as Guid or TimeSpan, is written as its
                            // ToString() text.
                            cell1.PutValue(obj.ToString());
                            break;
                    }
                }
            }
        }
    }
}
