/*
 * Turns binary formula token streams of a workbook back into formula text such as "=SUM(A1,B1)".
 * The stream path reads postfix tokens one at a time and appends each operand's text to a shared
 * builder. It keeps a stack of the offsets where each operand starts, so operators, commas and
 * function names are inserted in front of the right operand and the arguments are merged in place.
 * A second path writes text from a prebuilt FormulaTree by walking it in order. Both read names,
 * sheets and external links from the sheet collection. InitExported2007 must run before a
 * conversion to get the numbered external-link form, and ClearExported2007 ends that mode.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
namespace Aspose.Cells.FormulaModel.Formula2003
{
    /// <summary>
    /// Holds conversion state for one WorksheetCollection. During a stream conversion, m_Node and
    /// m_ArrayPos are fields that the private helpers read and change directly. Those helpers must
    /// therefore run only inside a call to the main stream overload, which sets both fields first.
    /// </summary>
    internal class XlsBin2String
    {
        /// <summary>
        /// Drops the references to the sheet collection, the supbook map, the last cell and the
        /// builder. Any later conversion that reads m_Sheets will then fail, so the instance is
        /// finished once this runs.
        /// </summary>
        internal void InnerDispose()
        {
            m_Sheets = null;
            ExportedSupbooks = null;
            cell = null;
            m_Node = null;
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Output mode flag: 0 by default, 1 between InitExported2007 and ClearExported2007. When
        /// it is 1, external names are written as "[n]" using ExportedSupbooks instead of the link
        /// URL. The value is also passed to FormulaHelper.GetSheetName, TableFormulaHelper and the
        /// pivot item formatter, so those helpers render sheet and link parts the same way.
        /// </summary>
        internal int ProcessStation;
        /// <summary>
        /// Maps a supbook list index to its 1-based external-link number. It is built by
        /// InitExported2007 and is null outside that mode.
        /// </summary>
        Hashtable ExportedSupbooks;
        /// <summary>
        /// Holds the cell last given to the Cell overload. GetExtend passes it to
        /// TableFormulaHelper, so a direct call to the byte-array overloads uses whatever cell an
        /// earlier call left here.
        /// </summary>
        private Cell cell=null;

        /// <summary>
        /// Numbers the external supbooks consecutively from 1, skipping internal ones and external
        /// ones whose URL is empty or blank, and switches to the numbered output mode. For example,
        /// with the list [internal, external "a.xls", external with blank URL, external "b.xls"],
        /// index 1 maps to 1 and index 3 maps to 2.
        /// </summary>
        internal void InitExported2007()
        {
            ProcessStation = 1;
            ExportedSupbooks = new Hashtable();
            // Counts the supbooks skipped so far. Subtracting it from i + 1 keeps the numbers free
            // of gaps.
            int sasOffset = 0;
            for (int i = 0; i < m_Sheets.SupbookList.Count; i++)
            {
                SupbookData supbook = m_Sheets.SupbookList[i];
                if (supbook.IsInternal)
                {
                    sasOffset++;
                    continue;
                }
                if (supbook.Type == SupbookType.External)
                {
                    // An external supbook without a usable URL gets no number, and later supbooks
                    // move down by one.
                    if (supbook.URL == null || supbook.URL.Trim() == "")
                    {
                        sasOffset++;
                        continue;
                    }
                }

                // i + 1 - sasOffset turns the zero-based list index into a 1-based number after
                // the skips. In the example above, i = 3 with two skips gives 3 + 1 - 2 = 2.
                this.ExportedSupbooks.Add(i, i + 1 - sasOffset);
            }
        }

        /// <summary>
        /// Leaves the numbered mode. External names and DDE links are then written from the
        /// supbook's own URL or linked data.
        /// </summary>
        internal void ClearExported2007()
        {
            ProcessStation = 0;
            ExportedSupbooks = null;
        }

        private bool IsSavingXlsx => ProcessStation == 1;
        internal XlsBin2String(WorksheetCollection sheets)
        {
            // This builder is only a placeholder: each stream conversion replaces m_Node with a
            // new one.
            m_Node = new StringBuilder();
            m_Sheets = sheets;
        }

        #region Declares

        /// <summary>
        /// Holds the text being built by the stream path. Offsets kept in the posList stack point
        /// into this builder, which is why insertions are made at the highest offset first.
        /// </summary>
        private StringBuilder m_Node;
        private WorksheetCollection m_Sheets;

        private int m_Length;
        /// <summary>
        /// Cursor into the extra data stored after the token part, such as array constant values.
        /// GetArrayData advances it as it reads, and the table path of GetExtend lets
        /// TableFormulaHelper move it. A value of 0 means the end of the token part is not known.
        /// </summary>
        private int m_ArrayPos;
        #endregion
        #region Methods
        /// <summary>
        /// Appends the text of a defined name. The name is chosen by a 16-bit, 1-based index read
        /// at pos from the workbook's name list.
        /// </summary>
        private void GetName(StringBuilder sb, byte[] data, int pos)
        {
            // The stored index counts from 1, so 1 selects the first entry of m_Names.
            int TempIndex = (int)BitConverter.ToUInt16(data, pos) - 1;
            Name name = m_Sheets.m_Names[TempIndex];
            string nameStr = name.Text;
            switch (nameStr)
            {
                // This exact text is written as plain IFERROR. Any other text starting with
                // "_xlfn." loses that prefix, so "_xlfn.ABC" is written as "ABC".
                case "_xlfn.IFERROR_1":
                    sb.Append("IFERROR");
                    break;
                default:
                    if (name.Text.StartsWith("_xlfn."))
                    {
                        nameStr = nameStr.Substring("_xlfn.".Length);
                    }
                    sb.Append(nameStr);
                    break;
            }
        }


        /// <summary>
        /// Converts a cell's stored formula. Cells whose formula points at a shared/array range
        /// header or at a data table are handled here; all other cells go through the plain stream
        /// path. It returns null when the header cannot be found.
        /// </summary>
        internal string ConvertFormulaDataToString(Cell cell)
        {
            this.cell = cell;
            // The first two bytes hold the token-part length, so offset 2 is the first token.
            int iPos = 2;
            byte[] data = cell.BinaryFormula;
            // data[0] is the low byte of the length prefix. A token part five bytes long that
            // starts with token 0x01 means the real formula lives on a range header; token 0x02
            // means a data table. The stream path itself returns null for both tokens, so they
            // must be caught here.
            if (data[iPos] == 1 && data[0] == 5) //array
            {
                // The header is looked up through the cell's FormulaCell and the cells collection.
                FormulaCellRangeHeader head1 = ((FormulaCell)cell.CellData.Value).GetHeader(cell.InCells);
                if (head1 != null)
                {
                    // The header's formula carries its own length prefix, so position -1 is
                    // passed. refToCurrent is true unless the header is an array formula. In that
                    // case relative references are resolved against this cell's row and column,
                    // while array formulas keep their stored coordinates.
                    return this.ConvertFormulaDataToString(
                        -1, -1, ((FormulaCellExp)(object)head1).ExpFormula, cell.Row, cell.Column,
                        !head1.IsInArrayFormula,
                        false, -1);
                }
                else return null;
            }
            else if (data[iPos] == 2 && data[0] == 5)
            {
                FormulaCellRangeHeader head1 = ((FormulaCell)cell.CellData.Value).GetHeader(cell.InCells);
                if (head1 != null)
                {
                    // For data tables the header is read as a FormulaCellTable and written as
                    // "{=TABLE(row,column)}". An input cell that is not set leaves its slot empty,
                    // so a table with only a row input cell "A1" gives "{=TABLE(A1,)}".
                    FormulaCellTable table = (FormulaCellTable)(object)head1;
                    StringBuilder tmp = new StringBuilder();

                    tmp.Append("{=TABLE(");
                    if (table.IsRowInputed)
                        tmp.Append(table.RowInputCell);
                    tmp.Append(",");
                    if (table.IsColumnInputed)
                        tmp.Append(table.ColumnInputCell);
                    tmp.Append(")}");

                    return tmp.ToString();
                }
                else return null;
            }
            else
                return this.ConvertFormulaDataToString(-1, data, cell.Row, cell.Column, false);
        }

        /// <summary>
        /// Shorthand with no explicit size, no pivot source and no sheet whose prefix is dropped.
        /// </summary>
        internal string ConvertFormulaDataToString(int pos, byte[] data, int row, int column, bool refToCurrent)
        {
            return ConvertFormulaDataToString(pos, -1, data, row, column, refToCurrent, false, -1);
        }

        /// <summary>
        /// Main stream converter. It returns "=" followed by the formula text, or null when it
        /// meets a token it does not render. pos0 and size choose where the tokens are and where
        /// they end. extSheetIndex names the external-sheet index whose 3D references are written
        /// without a sheet prefix. isPivotSource is only forwarded to table references.
        /// </summary>
        internal string ConvertFormulaDataToString(int pos0, int size, byte[] data, int row, int column, bool refToCurrent, bool isPivotSource, int extSheetIndex)
        {
            int iPos = pos0;
            // There are three ways to start. With an explicit size, the tokens run from pos0 for
            // size bytes. With pos0 = -1, the data begins with a 16-bit length. Otherwise the
            // tokens run to the end of the array and no extra-data area is known.
            if (size != -1)
            {
                m_Length = size;
                m_ArrayPos = iPos + size;
            }
            else if (iPos == -1)
            {
                // For example, a length prefix of 10 puts the tokens at offsets 2 to 11, and the
                // array constant data starts at offset 12.
                iPos = 2;
                m_Length = BitConverter.ToUInt16(data, 0);
                m_ArrayPos = iPos + m_Length;
            }
            else
            {
                // With no known end, the loop stops only at the end of the data. The first array
                // constant then sets its own cursor.
                m_Length = 0;
                m_ArrayPos = 0;
            }
            int nodeStart = iPos;
            // The end of the token part is copied here because m_ArrayPos moves forward as array
            // data is read. The loop must stop at the original end, not at the moving cursor.
            int arrayOffset = m_ArrayPos;
            m_Node = new StringBuilder(256);
            int insertPos;
            string elem, str;
            // This is a stack of start offsets, one for each operand now written in m_Node. For
            // example, the tokens for 1, 2 and + first give the text "12" with the stack [0,1].
            // The + inserts '+' at offset 1, giving "1+2", and pops one entry to leave [0], which
            // marks the start of the whole expression.
            ArrayList posList = new ArrayList();
            while (iPos < data.Length)
            {
                // When the token part has a known end, bytes at or beyond it belong to the extra
                // data. The loop must not read them as tokens.
                if (m_ArrayPos != 0)
                {
                    if (iPos >= arrayOffset)
                    {
                        break;
                    }
                }
                switch (data[iPos])
                {
                    // These tokens only point at a shared/array or table header. That header is
                    // resolved by the Cell overload, so here they end the conversion with null.
                    case 0x01:
                    case 0x02:
                        return null;

                    // Binary operator: the top entry marks the start of the right operand, so the
                    // symbol goes there. Popping it leaves the left operand's start as the start
                    // of the combined text. No parentheses are added; they appear only where the
                    // stream holds a 0x15 token.
                    case 0x03: //+
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '+');

                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;
                    case 0x04: //-
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '-');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;
                    case 0x05: //*
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '*');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;
                    case 0x06: //"/"
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '/');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x07: //^
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '^');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x08: //"&"
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '&');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x09: //"<"
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '<');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x0a: //"<="
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, "<=");
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x0b: //"="
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '=');

                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x0c: //">="
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, ">=");

                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x0d: //">"
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '>');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x0e: //"<>"
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, "<>");
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    // The space, comma and colon operators are joined exactly like the arithmetic
                    // ones: the character goes in front of the right operand.
                    case 0x0f: //" "
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, ' ');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x10: //","
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, ',');

                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    case 0x11: //":"
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, ':');
                        posList.RemoveAt(posList.Count - 1);

                        iPos = iPos + 1;
                        break;

                    // Unary plus and minus put the sign before the top operand without popping,
                    // because one operand is still one operand.
                    case 0x12: //+
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '+');

                        iPos = iPos + 1;
                        break;

                    case 0x13: //-
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '-');
                        iPos = iPos + 1;
                        break;

                    // Percent follows its operand, so it is appended at the end of the text.
                    case 0x14: //"%"
                        m_Node.Append('%');
                        iPos = iPos + 1;
                        break;

                    // Parentheses wrap the top operand: '(' at its start and ')' at the end of the
                    // text. The stack entry still marks the start, now of the parenthesized text.
                    case 0x15:
                        insertPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(insertPos, '(');
                        m_Node.Append(')');
                        iPos = iPos + 1;
                        break;

                    // An empty argument: an entry is pushed at the current end, so a later
                    // function counts it as an operand of zero length. For example, "IF(A1,,1)"
                    // keeps its empty middle slot.
                    case 0x16:
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        break;

                    // String constant: a character count byte, then a flag byte, then the
                    // characters. Any failure while reading, such as running past the end of the
                    // array, is reported as an "Invalid formula" CellsException.
                    case 0x17: //const String
                        try
                        {


                        iPos = iPos + 1;
                        byte m = data[iPos];
                        // A zero flag means one byte per character; otherwise the characters are
                        // UTF-16.
                        if (data[iPos + 1] == 0x00)
                        {
                            // Widens the one-byte characters into UTF-16 pairs with a zero high
                            // byte. A zero data byte is written as ','.
                            byte[] tempByte = new byte[2 * m];
                            for (int i = 0; i < 2 * m; i++)
                            {
                                if (i % 2 == 0)
                                {
                                    byte temp = data[i / 2 + iPos + 2];
                                    if (temp != 0) tempByte[i] = temp; else tempByte[i] = (byte)',';
                                }
                            }
                            elem = Encoding.Unicode.GetString(tempByte, 0, tempByte.Length);
                            // Moves past the count byte, the flag byte and m single-byte
                            // characters. For example, m = 3 at offset p puts the next token at p
                            // + 5.
                            iPos = iPos + m + 2;
                        }
                        else
                        {
                            elem = Encoding.Unicode.GetString(data, iPos + 2, 2 * m);
                            // Moves past the count byte, the flag byte and 2·m bytes of UTF-16, so
                            // m = 3 at offset p puts the next token at p + 8.
                            iPos = iPos + 2 * m + 2;
                        }
                        // The entry is pushed before the opening quote, so an operator or function
                        // applied later lands in front of the quoted text.
                        posList.Add(m_Node.Length);
                        m_Node.Append("\"");
                        if (!string.IsNullOrEmpty(elem))
                        {
                            // Embedded quotes are doubled, so the text He said "hi" becomes "He
                            // said ""hi""" in the formula.
                            elem = elem.Replace("\"", "\"\"");
                            m_Node.Append(elem);
                        }
                        m_Node.Append("\"");
                        }
                        catch
                        {
                            throw new CellsException(ExceptionType.Formula, "Invalid formula");
                        }
                        break;

                    case 0x18: // Extend
                        // GetExtend moves iPos itself through ref, because each extended subtype
                        // has a different length.
                        string sOPNAME = GetExtend(data, ref iPos, row, column, isPivotSource);
                        posList.Add(m_Node.Length);
                        m_Node.Append(sOPNAME);
                        break;

                    case 0x19: //Attr
                        // Moves to the attribute type byte. GetAttr returns the position of the
                        // next token.
                        iPos++;
                        iPos = GetAttr(data, iPos, posList);
                        break;

                    // Boolean constant: one value byte after the token, where 0 means FALSE and
                    // anything else TRUE; two bytes in all.
                    case 0x1d: //BOOL
                        iPos = iPos + 1;
                        posList.Add(m_Node.Length);
                        if (data[iPos] == 0)
                            m_Node.Append("FALSE");
                        else
                            m_Node.Append("TRUE");
                        iPos = iPos + 1;
                        break;

                    case 0x1e: //Integer
                        // Unsigned 16-bit integer constant, so values from 0 to 65535; three bytes
                        // in all.
                        UInt16 tempInteger = BitConverter.ToUInt16(data, iPos + 1);
                        posList.Add(m_Node.Length);
                        m_Node.Append(PalFormatter.IntToStr(tempInteger));
                        iPos = iPos + 3;
                        break;

                    case 0x1f:
                        double tempDouble = BitConverter.ToDouble(data, iPos + 1);
                        posList.Add(m_Node.Length);
                        // Values of at least 1E21, and values whose magnitude is at most 1E-21
                        // (including 0), use the general format. All others, including large
                        // negative values, use DoubleToAllPoints. For example, 2.5 takes the
                        // second branch.
                        if (tempDouble >= 1E21 || Math.Abs(tempDouble) <= (double)1E-21)
                        {
                            m_Node.Append(PalFormatter.DoubleToStrG(tempDouble));
                        }
                        else
                        {
                            m_Node.Append(NumberHelper.DoubleToAllPoints(tempDouble));
                        }
                        iPos = iPos + 9;
                        break;

                    case 0x20: //Array Constant //Direct Value
                    case 0x40:
                    case 0x60:
                        {
                            // Without a known end of the token part, the values are read from just
                            // past this token.
                            if (m_ArrayPos == 0)
                                m_ArrayPos = iPos + 1;
                            // GetArrayData reads the values at the cursor, not at the token, and
                            // moves the cursor on. Successive array constants therefore consume
                            // successive blocks of the extra data.
                            GetArrayData(data, posList);
                            // The token itself is followed by seven bytes that are skipped.
                            iPos = iPos + 8;
                        }
                        break;

                    case 0x21: //function
                    case 0x41:
                    case 0x61:
                        // Fixed-argument function: a 16-bit function index follows the token, so
                        // the token takes three bytes.
                        iPos = iPos + 1;
                        GetFixFunction(data, iPos, posList);
                        iPos = iPos + 2;
                        break;

                    case 0x22: //function
                    case 0x42:
                    case 0x62:
                        // Variable-argument function: an argument count byte and a 16-bit function
                        // index follow the token, four bytes in all.
                        iPos = iPos + 1;
                        GetVarFunction(data, iPos, posList);
                        iPos = iPos + 3;
                        break;

                    case 0x23:
                    case 0x43:
                    case 0x63:
                        // Name reference: a 1-based 16-bit index and two more bytes follow, five
                        // bytes in all.
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        GetName(m_Node, data, iPos);
                        iPos = iPos + 4;
                        break;

                    case 0x24:
                    case 0x44:
                    case 0x64: // Reference  not Complete
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        // Plain cell reference: row, column and flag bytes are written as stored.
                        // The flags only add '$' markers, so relative references are not moved to
                        // the current cell.
                        m_Node.Append(GetCell(data, iPos));
                        iPos = iPos + 4;
                        break;

                    case 0x25:
                    case 0x45:
                    case 0x65:// Area  not Complete
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        // Area reference: eight bytes of corners and flags. Relative parts are
                        // resolved against the current cell only when refToCurrent is set.
                        m_Node.Append(GetCellArea(data, iPos, row, column, refToCurrent));
                        iPos = iPos + 8;
                        break;

                    case 0x26:    //Ref Not Complete
                    case 0x46:
                    case 0x66:// <RefError
                        // These reference kinds write nothing and push no entry; their bytes are
                        // only skipped.
                        iPos = iPos + 7;
                        break;

                    case 0x27:    //Area Not Complete
                    case 0x47:
                    case 0x67: // <AreaError
                        iPos = iPos + 7;
                        break;

                    case 0x28:
                    case 0x48:
                    case 0x68:
                        iPos = iPos + 7;
                        break;

                    case 0x29:
                    case 0x49:
                    case 0x69:
                        // This token kind is skipped as three bytes and leaves no text.
                        iPos = iPos + 3;
                        break;

                    case 0x2a:
                    case 0x4a:
                    case 0x6a:    //RefError
                        posList.Add(m_Node.Length);
                        // Reference error: a single "#REF!" operand replaces the four bytes of
                        // cell data.
                        m_Node.Append("#REF!");
                        iPos = iPos + 5;
                        break;

                    case 0x2b:
                    case 0x4b:
                    case 0x6b://AreaError
                        posList.Add(m_Node.Length);
                        m_Node.Append("#REF!");
                        // Area error: "#REF!" replaces the eight bytes of area data.
                        iPos = iPos + 9;
                        break;

                    case 0x2c:
                    case 0x4c:
                    case 0x6c:
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        // Relative-to-cell reference: relative row and column parts are stored as
                        // offsets and always added to the current cell.
                        m_Node.Append(GetRefCell(data, iPos, row, column));
                        iPos = iPos + 4;
                        break;

                    case 0x2d:
                    case 0x4d:
                    case 0x6d:
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        // Relative-to-cell area: refToCurrent is forced to true so that offsets
                        // become real coordinates.
                        m_Node.Append(GetCellArea(data, iPos, row, column, true));
                        iPos = iPos + 8;
                        break;

                    // External or local name reference: a 16-bit external-sheet index, a 16-bit
                    // 1-based name index, then two more bytes, seven bytes in all. The supbook
                    // behind the external-sheet index decides between a workbook name, an add-in
                    // function, an external workbook name and a DDE item.
                    case 0x39://NameX
                    case 0x59:
                    case 0x79:
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;


                        int xtiIndex = BitConverter.ToUInt16(data, iPos);
                        // The external-sheet entry tells which supbook the name belongs to. An
                        // internal supbook, or an index past the list, is treated as a name of
                        // this workbook.
                        int supbookindex = m_Sheets.ExternSheets.FindSupbook(xtiIndex);
                        SupbookData Supbook = null;
                        if (m_Sheets.SupbookList != null && supbookindex < m_Sheets.SupbookList.Count)
                        {
                            Supbook = m_Sheets.SupbookList[supbookindex];
                            if (Supbook.IsInternal)
                                Supbook = null;
                        }
                        iPos += 2;
                        int nameindex = BitConverter.ToUInt16(data, iPos);
                        if (Supbook == null)
                        {
                            // A workbook name with SheetIndex 0 is global. A nonzero value is a
                            // 1-based sheet number, so SheetIndex 2 adds the prefix of the second
                            // sheet.
                            Name name = m_Sheets.m_Names[nameindex - 1];
                            if (name.SheetIndex == 0)
                                m_Node.Append(name.Text);
                            else
                            {
                                string sheetName = m_Sheets[name.SheetIndex - 1].Name;
                                // The sheet name is quoted when it contains a space, '-' or '&',
                                // is numeric, or could be read as a cell or row/column name. For
                                // example, "My Sheet" gives 'My Sheet'!Total.
                                if (sheetName.IndexOf(' ') != -1 || sheetName.IndexOf('-') != -1 || sheetName.IndexOf('&') != -1 || NumberHelper.IsNumber(sheetName) || XlsFormulaHelper2.CheckCellRowColumnName(sheetName))
                                    sheetName = "'" + sheetName + "'";
                                m_Node.Append(sheetName + "!" + name.Text);
                            }
                        }
                        else
                        {
                            if (Supbook.IsAddIn)
                            {
                                // Add-in names are written alone and upper-cased, with no book or
                                // sheet prefix.
                                ExternName extname = (ExternName)Supbook.ExternNameList[nameindex - 1];
                                m_Node.Append(extname.Name.ToUpper());
                            }
                            else if (Supbook.Type == SupbookType.External)
                            {
                                string tempSheetName = null;

                                if (Supbook.SheetNamesList != null)
                                {
                                    // The sheet inside the external book comes from the same
                                    // external-sheet entry. An index outside the supbook's sheet
                                    // list leaves the name without a sheet.
                                    int bookSheetIndex = m_Sheets.ExternSheets.FindSheet(xtiIndex, supbookindex);
                                    if (bookSheetIndex >= 0 && bookSheetIndex < Supbook.SheetNamesList.Length)
                                    {
                                        tempSheetName = Supbook.SheetNamesList[bookSheetIndex];
                                    }
                                }

                                // Numbered mode writes the link number instead of the path. For
                                // example, link 2 and sheet "Data" give [2]Data!NAME, and a sheet
                                // name that needs quotes gives '[2]My Data'!NAME.
                                if (ProcessStation == 1)
                                {
                                    bool needQuote = tempSheetName != null && InternalHelper.NeedQuote(tempSheetName);
                                    if (needQuote)
                                    {
                                        m_Node.Append('\'');
                                    }
                                    m_Node.Append('[');
                                    m_Node.Append(ExportedSupbooks[supbookindex]);
                                    m_Node.Append(']');

                                    if (tempSheetName != null)
                                    {
                                        m_Node.Append(tempSheetName);
                                    }

                                    if (needQuote)
                                    {
                                        m_Node.Append('\'');
                                    }
                                }
                                else
                                {
                                    // Path mode always quotes the reference: 'path' when no sheet
                                    // is known, otherwise '[path]Sheet', followed by !NAME.
                                    m_Node.Append('\'');
                                    if (tempSheetName != null)
                                    {
                                        m_Node.Append('[');
                                    }

                                    m_Node.Append(Supbook.URL);

                                    if (tempSheetName != null)
                                    {
                                        m_Node.Append(']');
                                        m_Node.Append(tempSheetName);
                                    }

                                    m_Node.Append('\'');
                                }

                                m_Node.Append("!");
                                ExternName extname = (ExternName)Supbook.ExternNameList[nameindex - 1];
                                m_Node.Append(extname.Name.ToUpper());
                            }
                            else if (Supbook.Type == SupbookType.DDELink)
                            {
                                // DDE items are written as [n] in numbered mode, otherwise as the
                                // first two strings of the linked data joined by '|'. The item
                                // name follows the '!' in single quotes and upper case.
                                if (ProcessStation == 1)
                                {
                                    m_Node.Append('[');
                                    m_Node.Append(ExportedSupbooks[supbookindex]);
                                    m_Node.Append(']');

                                }
                                else
                                {
                                    string[] ss = Supbook.GetLinkedData();
                                    m_Node.Append(ss[0]);
                                    m_Node.Append("|");
                                    m_Node.Append(ss[1]);
                                }
                                m_Node.Append("!");
                                ExternName extname = (ExternName)Supbook.ExternNameList[nameindex - 1];
                                m_Node.Append('\'');
                                m_Node.Append(extname.Name.ToUpper());
                                m_Node.Append('\'');
                            }
                            else
                            {
                                // Any other supbook type ends the conversion with null.
                                return null;
                            }
                        }
                        // Skips the name index and the two bytes after it.
                        iPos += 4;
                        break;

                    // 3D cell reference: a 16-bit external-sheet index, then the cell's row,
                    // column and flags.
                    case 0x3a://Ref3D
                    case 0x5a:
                    case 0x7a:
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        int sheetindex = BitConverter.ToUInt16(data, iPos);

                        // References to the sheet given as extSheetIndex are written without a
                        // prefix, and -1 always keeps the prefix. str is set to "" then, so the
                        // check below still reads the cell.
                        if (extSheetIndex  == -1 || extSheetIndex  != sheetindex)
                        {
                           str = FormulaHelper.GetSheetName(sheetindex, m_Sheets, ProcessStation, ExportedSupbooks);
                            m_Node.Append(str);
                            m_Node.Append('!');
                        }
                        else
                        {
                            str = "";
                        }
                        // In numbered mode a sheet name that starts with '#' stands for a
                        // reference that cannot be resolved. The cell part is then skipped and
                        // nothing follows the '!'.
                        if (!(ProcessStation == 1 && str != "" && str[0] == '#'))
                        {
                            iPos = iPos + 2;

                            // refToCurrent decides whether relative parts are resolved against the
                            // current cell or written as stored.
                            if (refToCurrent)
                            {
                                m_Node.Append(GetRefCell(data, iPos, row, column));
                            }
                            else
                            {

                                m_Node.Append(GetCell(data, iPos));
                            }
                            iPos = iPos + 4;
                        }
                        else
                        {
                            // Skips the sheet index and the four cell bytes together, so the next
                            // token stays aligned.
                            iPos = iPos + 6;
                        }
                        break;

                    case 0x3b: //Area3D
                    case 0x5b:
                    case 0x7b:
                        // 3D area reference: same rules as the 3D cell reference, with eight bytes
                        // of area data after the sheet index.
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        int sheetindex1 = BitConverter.ToUInt16(data, iPos);
                        if (extSheetIndex == -1 || extSheetIndex != sheetindex1)
                        {
                            str = FormulaHelper.GetSheetName(sheetindex1, m_Sheets, ProcessStation, ExportedSupbooks);
                            m_Node.Append(str);
                            m_Node.Append('!');
                        }
                        else
                        {
                            str = "";
                        }

                        if (!(ProcessStation == 1 && str != "" && str[0] == '#'))
                        {
                            iPos = iPos + 2;
                            m_Node.Append(GetCellArea(data, iPos, row, column, refToCurrent));
                            iPos = iPos + 8;
                        }
                        else
                        {
                            // Skips the sheet index and the eight area bytes.
                            iPos = iPos + 10;
                        }
                        break;

                    // 3D reference error: writes the sheet name followed by "!#REF!". When the
                    // name already starts with '#', only '!' is added. Six bytes follow the token
                    // in both cases.
                    case 0x3c://RefError3D
                    case 0x5c:
                    case 0x7c:
                        posList.Add(m_Node.Length);
                        iPos++;
                        int sheetindex2 = BitConverter.ToUInt16(data, iPos);
                        str = FormulaHelper.GetSheetName(sheetindex2, m_Sheets, ProcessStation, ExportedSupbooks);
                        m_Node.Append(str);
                        if (str[0] != '#')
                            m_Node.Append("!#REF!");
                        else
                            m_Node.Append('!');
                        iPos = iPos + 6;
                        break;

                    // 3D area error: same output as the cell form, with ten bytes skipped after
                    // the token.
                    case 0x3d:  //AreaError3D
                    case 0x5d:
                    case 0x7d:
                        posList.Add(m_Node.Length);
                        iPos++;
                        int sheetindex3 = BitConverter.ToUInt16(data, iPos);
                        str = FormulaHelper.GetSheetName(sheetindex3, m_Sheets, ProcessStation, ExportedSupbooks);
                        m_Node.Append(str);
                        if (str[0] != '#')
                            m_Node.Append("!#REF!");
                        else
                            m_Node.Append('!');
                        iPos = iPos + 10;
                        break;

                    case 0x1c: //Error
                        posList.Add(m_Node.Length);
                        iPos = iPos + 1;
                        // The error code byte is turned into text such as "#N/A" by
                        // FormulaNodeError; two bytes in all.
                        m_Node.Append(FormulaNodeError.GetErrorString(data[iPos]));
                        iPos = iPos + 1;
                        break;

                    default:    //Handle Error
                        // A token this method does not know ends the conversion with null, not
                        // with a partial formula.
                        return null;
                }
            }
            // By now only one stack entry is left for a well-formed stream. The leading '=' is
            // added in front of the finished text.
            m_Node.Insert(0, '=');
            posList = null;
            return m_Node.ToString();
        }

        /// <summary>
        /// Writes formula text from a FormulaTree by visiting it in order. It appends to the
        /// caller's builder and adds no leading '='. Each node's Token array starts with its token
        /// code, so operands are read from offset 1. Node supplies operator or function text, and
        /// Children supplies the sub-expressions.
        /// </summary>
        internal void ConvertFormulaDataToString(StringBuilder formula, FormulaTree notation, int row, int column, bool refToCurrent)
        {
            int i = 0;

            byte[] data = notation.Token;
            string elem;
            ushort temp;
            double temp1;
            object[][] array;
            int m;
            switch (data[0])
            {
                // Binary operators are written as left child, then the operator text from Node,
                // then right child. The tree shape already fixes the order, so no stack of offsets
                // is needed.
                case 0x03: //+
                case 0x04: //-
                case 0x05: //*
                case 0x06: //"/"
                case 0x07: //^
                case 0x08: //"&"
                case 0x09: //"<"
                case 0x0a: //"<="
                case 0x0b: //"="
                case 0x0c: //">="
                case 0x0d: //">"
                case 0x0e: //"<>"
                case 0x0f: //" "
                case 0x10: //","
                case 0x11: //":"
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    formula.Append(notation.Node);
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[1], row, column, refToCurrent);
                    break;
                // Unary plus and minus come before their single child.
                case 0x12://id
                case 0x13:
                    formula.Append(notation.Node);
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    break;
                // Percent comes after its single child.
                case 0x14: //"%"
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    formula.Append(notation.Node);
                    break;

                case 0x15:
                    formula.Append("(");
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    formula.Append(")");

                    break;

                // An empty argument writes nothing.
                case 0x16:
                    break;

                // The string constant is decoded exactly as in the stream path. Here i starts at
                // the token byte, so the count byte is at offset 1 and the flag at offset 2.
                case 0x17: //const String
                    try
                    {
                        elem = null;
                        i = i + 1;
                        m = data[i];
                        if (data[i + 1] == 0x00)
                        {
                            byte[] tempByte = new byte[2 * m];
                            for (int ii = 0; ii < 2 * m; ii++)
                            {
                                if (ii % 2 == 0)
                                {
                                    byte temp2 = data[ii / 2 + i + 2];
                                    if (temp2 != 0) tempByte[ii] = temp2; else tempByte[ii] = (byte)',';
                                }
                            }
                            elem = Encoding.Unicode.GetString(tempByte, 0, tempByte.Length);
                            i = i + m + 2;
                        }
                        else
                        {
                            elem = Encoding.Unicode.GetString(data, i + 2, 2 * m);
                            i = i + 2 * m + 2;
                        }
                        formula.Append("\"");
                        if (!string.IsNullOrEmpty(elem))
                        {
                            elem = elem.Replace("\"", "\"\"");
                            formula.Append(elem);
                        }
                        formula.Append("\"");
                    }
                    catch
                    {
                        throw new CellsException(ExceptionType.Formula, "Invalid formula");
                    }

                    break;

                case 0x18: // Extend
                    // i is still 0 here, which is the offset GetExtend expects for the token byte.
                    // No table reference is a pivot source in this path.
                    elem = GetExtend(data, ref i, row, column, false);
                    formula.Append(elem);
                    break;

                case 0x19: //Attr
                    // An attribute node with both text and children is written as
                    // Node(children...). Otherwise it writes nothing.
                    if (notation.Node != null && notation.Children.Count > 0)
                    {
                        formula.Append(notation.Node);
                        formula.Append("(");
                        for (int j = 0; j < notation.Children.Count; j++)
                        {
                            ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[j], row, column, refToCurrent);
                        }
                        formula.Append(")");
                    }
                    break;

                case 0x1d: //BOOL
                    // Boolean value byte at offset 1: zero is FALSE, any other value TRUE.
                    if (data[1] == 0)
                        formula.Append("FALSE");
                    else
                        formula.Append("TRUE");

                    break;

                case 0x1e: //Integer
                    // Unsigned 16-bit integer at offset 1.
                    temp = BitConverter.ToUInt16(data, 1);
                    formula.Append(PalFormatter.IntToStr(temp));

                    break;

                case 0x1f:
                    temp1 = BitConverter.ToDouble(data, 1);
                    // Same formatting split as the stream path: values of at least 1E21 or with
                    // magnitude at most 1E-21 use the general format.
                    if (temp1 >= 1E21 || Math.Abs(temp1) <= (double)1E-21)
                        formula.Append(PalFormatter.DoubleToStrG(temp1));
                    else
                        formula.Append(NumberHelper.DoubleToAllPoints(temp1));

                    break;

                case 0x20: //Array Constant //Direct Value
                case 0x40:
                case 0x60:
                    // The first child holds the values as rows of objects. No braces are written
                    // here.
                    array = (notation.Children == null || notation.Children.Count == 0) ? null : (object[][])notation.Children[0];

                    // Columns are joined with ',' and rows with ';', so [[1,2],[3,4]] becomes
                    // "1,2;3,4".
                    for (int i1 = 0; i1 < array.Length; i1++)
                    {
                        for (int j1 = 0; j1 < array[i1].Length; j1++)
                        {
                            formula.Append(array[i1][j1]);
                            if (j1 != array[i1].Length - 1) formula.Append(',');
                        }
                        if (i1 != array.Length - 1) formula.Append(';');
                    }
                    i = i + 8;
                    break;

                case 0x21: //function
                case 0x41:
                case 0x61:
                case 0x22: //function
                case 0x42:
                case 0x62:
                    // Both function kinds write the name from Node and append each child's text in
                    // order between parentheses.
                    formula.Append(notation.Node);
                    formula.Append("(");
                    for (int j = 0; j < notation.Children.Count; j++)
                    {
                        ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[j], row, column, refToCurrent);
                    }
                    formula.Append(")");
                    break;

                case 0x23:
                case 0x43:
                case 0x63:
                    // The 1-based name index sits right after the token byte.
                    GetName(formula, data, 1);

                    break;

                case 0x24:
                case 0x44:
                case 0x64: // Reference  not Complete
                    // The cell is written as stored; refToCurrent is not consulted for plain
                    // references.
                    formula.Append(GetCell(data, 1));
                    break;

                case 0x25:
                case 0x45:
                case 0x65:// Area  not Complete
                    formula.Append(GetCellArea(data, 1, row, column, refToCurrent));
                    break;

                // These reference kinds produce no text in this path.
                case 0x26:    //Ref Not Complete
                case 0x46:
                case 0x66:// <RefError
                    break;

                case 0x27:    //Area Not Complete
                case 0x47:
                case 0x67: // <AreaError
                    break;

                case 0x28:
                case 0x48:
                case 0x68:
                    break;

                case 0x29:
                case 0x49:
                case 0x69:
                    break;

                case 0x2a:
                case 0x4a:
                case 0x6a:    //RefError
                    // Only the plain reference error is listed here. Area-error tokens reach the
                    // default branch and write nothing.
                    formula.Append("#REF!");
                    break;

                case 0x2c:
                case 0x4c:
                case 0x6c:
                    formula.Append(GetRefCell(data, 1, row, column));
                    break;

                case 0x2d:
                case 0x4d:
                case 0x6d:
                    formula.Append(GetCellArea(data, 1, row, column, true));
                    break;

                // Same lookup as the stream path: local name, add-in, external workbook or DDE
                // link. The only difference is that the result goes to the caller's builder.
                case 0x39://NameX
                case 0x59:
                case 0x79:
                    i = i + 1;

                    int xtiIndex = BitConverter.ToUInt16(data, i);
                    int supbookindex = m_Sheets.ExternSheets.FindSupbook(xtiIndex);
                    SupbookData Supbook = null;
                    if (m_Sheets.SupbookList != null && supbookindex < m_Sheets.SupbookList.Count)
                    {
                        Supbook = m_Sheets.SupbookList[supbookindex];
                        if (Supbook.IsInternal)
                            Supbook = null;
                    }
                    i += 2;
                    int nameindex = BitConverter.ToUInt16(data, i);
                    if (Supbook == null)
                    {
                        Name name = m_Sheets.m_Names[nameindex - 1];
                        if (name.SheetIndex == 0)
                            formula.Append(name.Text);
                        else
                        {
                            string str = m_Sheets[name.SheetIndex - 1].Name;
                            if (str.IndexOf(' ') != -1 || str.IndexOf('-') != -1 || str.IndexOf('&') != -1 || NumberHelper.IsNumber(str) || XlsFormulaHelper2.CheckCellRowColumnName(str))
                                str = "'" + str + "'";
                            formula.Append(str + "!" + name.Text);
                        }
                    }
                    else
                    {
                        if (Supbook.IsAddIn)
                        {
                            ExternName extname = (ExternName)Supbook.ExternNameList[nameindex - 1];
                            formula.Append(extname.Name.ToUpper());
                        }
                        else if (Supbook.Type == SupbookType.External)
                        {
                            string tempSheetName = null;

                            if (Supbook.SheetNamesList != null)
                            {

                                // This local shadows no parameter here; it is the sheet position
                                // within the external book.
                                int extSheetIndex = m_Sheets.ExternSheets.FindSheet(xtiIndex, supbookindex);
                                if (extSheetIndex >= 0 && extSheetIndex < Supbook.SheetNamesList.Length)
                                {
                                    tempSheetName = Supbook.SheetNamesList[extSheetIndex];
                                }
                            }

                            if (ProcessStation == 1)
                            {
                                bool needQuote = tempSheetName != null && InternalHelper.NeedQuote(tempSheetName);
                                if (needQuote)
                                {
                                    formula.Append('\'');
                                }
                                formula.Append('[');
                                formula.Append(ExportedSupbooks[supbookindex]);
                                formula.Append(']');

                                if (tempSheetName != null)
                                {
                                    formula.Append(tempSheetName);
                                }

                                if (needQuote)
                                {
                                    formula.Append('\'');
                                }
                            }
                            else
                            {
                                formula.Append('\'');
                                if (tempSheetName != null)
                                {
                                    formula.Append('[');
                                }

                                formula.Append(Supbook.URL);

                                if (tempSheetName != null)
                                {
                                    formula.Append(']');
                                    formula.Append(tempSheetName);
                                }

                                formula.Append('\'');
                            }

                            formula.Append("!");
                            ExternName extname = (ExternName)Supbook.ExternNameList[nameindex - 1];
                            formula.Append(extname.Name.ToUpper());
                        }
                        else if (Supbook.Type == SupbookType.DDELink)
                        {
                            if (ProcessStation == 1)
                            {
                                formula.Append('[');
                                formula.Append(ExportedSupbooks[supbookindex]);
                                formula.Append(']');
                            }
                            else
                            {
                                string[] ss = Supbook.GetLinkedData();
                                formula.Append(ss[0]);
                                formula.Append("|");
                                formula.Append(ss[1]);
                            }
                            formula.Append("!");
                            ExternName extname = (ExternName)Supbook.ExternNameList[nameindex - 1];
                            formula.Append('\'');
                            formula.Append(extname.Name.ToUpper());
                            formula.Append('\'');
                        }
                        else
                        {
                            // An unsupported supbook type leaves the builder as it was for this
                            // node.
                            return;
                        }
                    }
                    i += 4;
                    break;

                case 0x3a://Ref3D
                case 0x5a:
                case 0x7a:
                    // 3D reference in tree form: the sheet prefix is always written, because no
                    // sheet index is excluded in this path.
                    i = i + 1;
                    int sheetindex = BitConverter.ToUInt16(data, i);

                    elem = FormulaHelper.GetSheetName(sheetindex, m_Sheets, ProcessStation, ExportedSupbooks);
                    formula.Append(elem);
                    formula.Append('!');
                    // A sheet name starting with '#' skips the cell part whatever the output mode,
                    // unlike the stream path, which does this only in numbered mode.
                    if (!(elem != "" && elem[0] == '#'))
                    {
                        i = i + 2;
                        // Cells are written as stored, even when refToCurrent is set.
                        formula.Append(GetCell(data, i));
                        i = i + 4;
                    }
                    else
                    {
                        i = i + 6;
                    }

                    break;

                case 0x3b: //Area3D
                case 0x5b:
                case 0x7b:
                    i = i + 1;
                    int sheetindex1 = BitConverter.ToUInt16(data, i);
                    elem = FormulaHelper.GetSheetName(sheetindex1, m_Sheets, ProcessStation, ExportedSupbooks);
                    formula.Append(elem);
                    formula.Append('!');
                    if (!(elem != "" && elem[0] == '#'))
                    {
                        i = i + 2;
                        // Areas honour refToCurrent, so relative parts can be resolved against row
                        // and column.
                        formula.Append(GetCellArea(data, i, row, column, refToCurrent));
                        i = i + 8;
                    }
                    else
                    {
                        i = i + 10;
                    }
                    break;

                case 0x3c://RefError3D
                case 0x5c:
                case 0x7c:
                case 0x3d:  //AreaError3D
                case 0x5d:
                case 0x7d:
                    // Both 3D error kinds are written as "#REF!" without a sheet prefix.
                    formula.Append("#REF!");
                    break;
                case 0x1c: //Error
                    i = i + 1;
                    // Error code byte at offset 1.
                    formula.Append(FormulaNodeError.GetErrorString(data[i]));
                    
                    i = i + 1;
                    break;
                default:    //Handle Error
                    // Unknown tokens write nothing and stop this branch of the walk.
                    return;
            }
        }

        /// <summary>
        /// Decodes an extended token. pos points at the token byte, and the subtype is the byte
        /// after it. pos is moved past the whole token through ref. Kinds it does not handle give
        /// "#REF!".
        /// </summary>
        private string GetExtend(byte[] data, ref int pos, int currentRow, int currentColumn, bool isPivotSource)
        {
            int extenddata;
            switch (data[pos + 1])
            {
                case 0x19:
                    // The extra-data cursor is handed to TableFormulaHelper by ref and copied
                    // back. A table reference that reads data after the token part keeps later
                    // array constants aligned.
                    int addTokenCount = m_ArrayPos;
                    string tempStr = TableFormulaHelper.ToString(m_Sheets, cell, data, pos, currentRow, currentColumn, ProcessStation, isPivotSource, this.ExportedSupbooks, ref addTokenCount);
                    m_ArrayPos = addTokenCount;
                    // The table token is fourteen bytes long whatever TableFormulaHelper returned.
                    pos += 14;

                    return tempStr;

                case 0x1d:
                    // A 32-bit value at pos + 2 identifies the item. It is rendered by the current
                    // pivot calculated item or pivot cache, and without either it gives "#REF!".
                    extenddata = BitConverter.ToInt32(data, pos + 2);
                    pos = pos + 6;
                    if (m_Sheets.CurrentPivotCacheObject != null)
                    {
                        if (m_Sheets.CurrentPivotCacheObject is PivotCalculatedItem)
                        {
                            PivotCalculatedItem item = (PivotCalculatedItem)m_Sheets.CurrentPivotCacheObject;
                            // The flag tells the calculated item whether numbered output mode is
                            // active.
                            string pivotF = item.ToSxNameFormula(extenddata, ProcessStation == 1);
                            return pivotF;
                        }
                        else if (m_Sheets.CurrentPivotCacheObject is PivotCache)
                        {
                            PivotCache cache = (PivotCache)m_Sheets.CurrentPivotCacheObject;
                            string pivotF = cache.GetSxNameFormula(extenddata);
                            return pivotF;
                        }
                    }
                    return "#REF!"; 

                case 0x07:
                    // Whole-column range: the column index is the byte at the original pos + 4,
                    // and it is written twice around ':'. Six bytes are consumed.
                    pos = pos + 6;
                    int tmpNumber = data[pos - 2];
                    string colLstr = CellsHelper.ColumnIndexToName(tmpNumber);
                    return colLstr + ":" + colLstr;

                case 0x06:
                    // Whole-row range: the 16-bit row at the original pos + 2 is written twice
                    // around ':'. Six bytes are consumed.
                    pos = pos + 6;
                    int rowLstr = BitConverter.ToUInt16(data, pos - 4);
                    string actRowStr = CellsHelper.RowIndexToName(rowLstr);
                    return actRowStr + ":" + actRowStr;
                default:
                    // Unknown subtypes consume one byte and give "#REF!".
                    pos = pos + 1;
                    break;
            }
            return "#REF!";
        }

        /// <summary>
        /// Writes an array constant as {…} from the extra data at m_ArrayPos and pushes its start
        /// as one operand. The cursor is left just past the last value, ready for the next array
        /// constant.
        /// </summary>
        private void GetArrayData(byte[] data, ArrayList posList)
        {
            posList.Add((int)m_Node.Length);
            m_Node.Append('{');
            // Sizes are stored minus one. A column byte of 1 and a row value of 2 mean 2 columns
            // and 3 rows, so the values take the form {a,b;c,d;e,f}.
            int c = data[m_ArrayPos] + 1;
            m_ArrayPos++;
            int r = BitConverter.ToUInt16(data, m_ArrayPos) + 1;
            m_ArrayPos += 2;
            int i;
            for (int row = 0; row < r; row++)
            {
                for (int column = 0; column < c; column++)
                {
                    switch (data[m_ArrayPos])
                    {
                        // Empty value: nine bytes, no text, only the separator.
                        case 0x00:
                            m_ArrayPos = m_ArrayPos + 9;
                            if (column != c - 1) m_Node.Append(',');
                            break;

                        // Number: a type byte and an 8-byte double, always in the general format.
                        case 0x01:
                            m_ArrayPos++;
                            double dbl = BitConverter.ToDouble(data, m_ArrayPos);
                            m_Node.Append(PalFormatter.DoubleToStrG(dbl));
                            m_ArrayPos = m_ArrayPos + 8;
                            if (column != c - 1) m_Node.Append(',');
                            break;

                        // String: a type byte, a 16-bit character count and a flag byte, then the
                        // characters. A count of 0 gives "" and consumes only those three bytes.
                        case 0x02:
                            m_ArrayPos++;
                            i = BitConverter.ToUInt16(data, m_ArrayPos);
                            m_Node.Append("\"");
                            if (i != 0)
                            {

                                string str = null;
                                // A zero flag means one byte per character, decoded as ASCII, so
                                // bytes above 127 become '?'. Otherwise 2 bytes per character as
                                // UTF-16.
                                if (data[m_ArrayPos + 2] == 0x00)
                                {
                                    str = Encoding.ASCII.GetString(data, m_ArrayPos + 3, i);
                                    m_ArrayPos = m_ArrayPos + 3 + i;
                                }
                                else
                                {
                                    str = Encoding.Unicode.GetString(data, m_ArrayPos + 3, i * 2);//utf-16
                                    m_ArrayPos = m_ArrayPos + 3 + i * 2;
                                }
                                if (!string.IsNullOrEmpty(str))
                                {
                                    // Embedded quotes are doubled, as in string tokens.
                                    str = str.Replace("\"", "\"\"");
                                }
                                m_Node.Append(str);
                            }
                            else
                                m_ArrayPos = m_ArrayPos + 3;
                            m_Node.Append("\"");
                            if (column != c - 1) m_Node.Append(',');
                            break;

                        case 0x04:
                            // Boolean: the byte after the type is 1 for TRUE, anything else FALSE;
                            // nine bytes in all.
                            m_Node.Append(data[m_ArrayPos + 1] == 0x01 ? "TRUE" : "FALSE");
                            if (column != c - 1) m_Node.Append(',');
                            m_ArrayPos = m_ArrayPos + 9;
                            break;

                        case 0x10:
                            // Error: the code byte after the type is turned into error text; nine
                            // bytes in all.
                            m_Node.Append(FormulaNodeError.GetErrorString(data[m_ArrayPos + 1]));
                            if (column != c - 1) m_Node.Append(',');
                            m_ArrayPos = m_ArrayPos + 9;
                            break;

                        // Type 0x03 and unknown types write nothing and do not move the cursor.
                        case 0x03:
                            break;

                        default:
                            break;
                    }
                }
                // Rows are separated by ';' and values inside a row by ','. For example, one row
                // holding 1 and "a" gives {1,"a"}.
                if (row != r - 1) m_Node.Append(';');
            }
            m_Node.Append('}');
        }

        /// <summary>
        /// Handles an attribute token and returns the position of the next token. pos points at the
        /// attribute type byte, one past the token.
        /// </summary>
        private int GetAttr(byte[] data, int pos, ArrayList posList)
        {
            switch (data[pos])
            {
                // A one-argument sum attribute wraps the top operand, so "A1:A3" becomes
                // "SUM(A1:A3)". The stack entry still marks the start of the call.
                case 0x10:
                    int insertPos1 = (int)posList[posList.Count - 1];
                    m_Node.Insert(insertPos1, "SUM(");
                    m_Node.Append(")");
                    pos = pos + 3;
                    break;

                // After the three-byte header, a 16-bit count is read at the new position and that
                // many more bytes are skipped. For example, a value of 6 moves pos from p to p +
                // 9.
                case 0x04:
                    pos = pos + 3;
                    int skipNumber = BitConverter.ToUInt16(data, pos);
                    pos = pos + skipNumber;
                    break;

                default:
                    // All other attributes produce no text and take three bytes.
                    pos = pos + 3;
                    break;
            }

            return pos;
        }

        /// <summary>
        /// Writes an area from eight bytes: first row, last row, first column, first flags, last
        /// column, last flags. Flag bit 0x80 marks a relative row and 0x40 a relative column, and
        /// relative parts get no '$'. With refToCurrent, relative parts are treated as offsets from
        /// the current cell.
        /// </summary>
        private string GetCellArea(byte[] data, int pos, int currentRow, int currentColumn, bool refToCurrent)
        {
            ushort tmpRow1;
            byte tmpColumn1;
            ushort tmpRow = BitConverter.ToUInt16(data, pos);
            byte tmpColumn = data[pos + 4];

            int actRow;
            // Adding the current row wraps at 65536, so a stored 65535 acts as -1. For example,
            // 65535 + 5 = 65540 becomes row 4.
            if (tmpRow + currentRow > 65535)
                actRow = tmpRow + currentRow - 65536;
            else
                actRow = tmpRow + currentRow;

            int actCol;
            // Columns wrap at 256 the same way: a stored 255 with current column 3 gives 258 - 256
            // = 2.
            if (tmpColumn + currentColumn > 255)
                actCol = tmpColumn + currentColumn - 256;
            else
                actCol = tmpColumn + currentColumn;

            StringBuilder formula = new StringBuilder();
            bool r1Status = true;
            bool c1Status = true;
            if ((data[pos + 5] & 0x80) != 0)
            {
                r1Status = false;
                // The stored value is replaced by the computed one only when the part is relative
                // and refToCurrent is set. Otherwise the stored value is written unchanged.
                if (refToCurrent) tmpRow = (ushort)actRow;
            }
            if ((data[pos + 5] & 0x40) != 0)
            {
                c1Status = false;
                if (refToCurrent) tmpColumn = (byte)actCol;
            }

            tmpRow1 = BitConverter.ToUInt16(data, pos + 2);
            tmpColumn1 = data[pos + 6];
            if (tmpRow1 + currentRow > 65535)
                actRow = tmpRow1 + currentRow - 65536;
            else
                actRow = tmpRow1 + currentRow;
            if (tmpColumn1 + currentColumn > 255)
                actCol = tmpColumn1 + currentColumn - 256;
            else
                actCol = tmpColumn1 + currentColumn;

            bool r2Status = true;
            bool c2Status = true;
            if ((data[pos + 7] & 0x80) != 0)
            {
                r2Status = false;
                if (refToCurrent) tmpRow1 = (ushort)actRow;
            }
            if ((data[pos + 7] & 0x40) != 0)
            {
                c2Status = false;
                if (refToCurrent) tmpColumn1 = (byte)actCol;
            }

            // Rows 0 to 65535 cover whole columns, written without row numbers. Columns 0 and 2,
            // both absolute, give "$A:$C". This check uses the rows after any resolution above.
            if (tmpRow == 0)
            {
                if (tmpRow1 == 65535)
                {
                    if (c1Status)
                    {
                        formula.Append("$");
                    }
                    CellsHelper.ColumnIndexToName(formula, tmpColumn);
                    formula.Append(':');
                    if (c2Status)
                    {
                        formula.Append("$");
                    }
                    CellsHelper.ColumnIndexToName(formula, tmpColumn1);
                    return formula.ToString();
                }
            }
            // Columns 0 to 255 cover whole rows, written without columns. Rows 4 and 6, both
            // absolute, give "$5:$7". Whole columns are tested first, so an area that covers both
            // is written in column form.
            if (tmpColumn == 0)
            {
                if (tmpColumn1 == 255)
                {
                    if (r1Status)
                    {
                        formula.Append("$");
                    }
                    formula.Append(PalFormatter.IntToStr(tmpRow + 1));
                    formula.Append(':');
                    if (r2Status)
                    {
                        formula.Append("$");
                    }
                    formula.Append(PalFormatter.IntToStr(tmpRow1 + 1));
                    return formula.ToString();
                }
            }
            // General form with 1-based rows. Rows 0 to 1 and columns 0 to 1 with no relative
            // flags give "$A$1:$B$2"; with both parts relative and refToCurrent off, the result is
            // "A1:B2".
            if (c1Status)
            {
                formula.Append('$');
            }
            CellsHelper.ColumnIndexToName(formula, tmpColumn);
            if (r1Status)
            {
                formula.Append('$');
            }
            formula.Append(PalFormatter.IntToStr(tmpRow + 1));
            formula.Append(':');
            if (c2Status)
            {
                formula.Append('$');
            }
            CellsHelper.ColumnIndexToName(formula, tmpColumn1);
            if (r2Status)
            {
                formula.Append('$');
            }
            formula.Append(PalFormatter.IntToStr(tmpRow1 + 1));
            return formula.ToString();
        }

        /// <summary>
        /// Writes a reference whose relative parts are offsets from the current cell: row, column
        /// and flag byte at pos. Relative parts are always resolved and written without '$'.
        /// Absolute parts keep '$' and their stored value.
        /// </summary>
        private string GetRefCell(byte[] data, int pos, int currentRow, int currentColumn)
        {
            ushort tmpRow = BitConverter.ToUInt16(data, pos);
            byte tmpColumn = data[pos + 2];
            int actRow;
            int actCol;
            byte relFlag = data[pos + 3];
            StringBuilder formula = new StringBuilder();
            // Flag bit 0x40 clear means an absolute column.
            if ((relFlag & 0x40) == 0)
            {
                formula.Append('$');
                CellsHelper.ColumnIndexToName(formula, tmpColumn);
            }
            else
            {
                // Column offsets wrap at 256. For example, stored column 1 with current column 3
                // gives index 4, and with an absolute stored row 0 the result is "E$1".
                if (tmpColumn + currentColumn > 255)
                    actCol = tmpColumn + currentColumn - 256;
                else
                    actCol = tmpColumn + currentColumn;
                CellsHelper.ColumnIndexToName(formula, actCol);
            }
            if ((relFlag & 0x80) == 0)
            {
                formula.Append('$');
                formula.Append(PalFormatter.IntToStr(tmpRow + 1));
            }
            else
            {
                // Row offsets wrap at 65536. A stored 65534 (that is, -2) with current row 10
                // gives index 8, written as row 9.
                if (tmpRow + currentRow > 65535)
                    actRow = tmpRow + currentRow - 65536;
                else
                    actRow = tmpRow + currentRow;
                formula.Append(PalFormatter.IntToStr(actRow + 1));
            }
            return formula.ToString();
        }

        /// <summary>
        /// Writes a cell from stored row, column and flags. The flags only choose the '$' markers;
        /// the coordinates are never shifted. Row 4, column 2 with both relative bits set gives
        /// "C5".
        /// </summary>
        private string GetCell(byte[] data, int pos)
        {
            ushort row = BitConverter.ToUInt16(data, pos);
            byte column = data[pos + 2];
            bool rAbs=true, cAbs=true;
            byte relFlag = data[pos + 3];         
            if ((relFlag & 0x40) != 0)
                cAbs=false;
            if ((relFlag & 0x80) != 0)
                rAbs=false;
            return CellsHelper.CellIndexToName(row, column, rAbs, cAbs);
        }

        /// <summary>
        /// Builds a call to a function whose name is itself the lowest of the operands. data[pos]
        /// counts that name plus the real arguments. For example, the text "MYFN12" with stack
        /// [0,4,5] and a count of 3 becomes "MYFN(1,2)", and the stack shrinks to [0], the start of
        /// the call.
        /// </summary>
        private void GetUserFunction(byte[] data, int pos, ArrayList posList)
        {
            int insertpos;
            int parCount = data[pos] - 1;
            // Commas are inserted from the top operand downward. Each insertion is at a higher
            // offset than the entries still to be used, so those offsets stay valid.
            for (int m = 1; m < parCount; m++)
            {
                insertpos = (int)posList[posList.Count - m];
                m_Node.Insert(insertpos, ',');
            }
            // This is the first real argument. When there are no arguments, the index equals Count
            // and the '(' goes at the end of the text.
            int ipos = posList.Count - parCount;
            if (ipos < posList.Count)
                insertpos = (int)posList[ipos];
            else
            {
                insertpos = m_Node.Length;
            }
            m_Node.Insert(insertpos, "(");
            if (data[pos] - 1 > 0)
            {
                // Removes the argument entries and keeps the name operand's entry as the start of
                // the whole call.
                posList.RemoveRange(posList.Count - data[pos] + 1, data[pos] - 1);
            }

            m_Node.Append(")");
        }

        /// <summary>
        /// Inserts "function(" before the last paramCount operands and separates them with commas.
        /// A zero count pushes a new entry at the end of the text. The closing ')' is left to the
        /// caller; GetFixFunction appends it once after its switch.
        /// </summary>
        private void GetFunction(string function, int paramCount, ArrayList posList)
        {
            int insertPos = 0;
            for (int m = 1; m < paramCount; m++)
            {
                insertPos = (int)posList[posList.Count - m];
                m_Node.Insert(insertPos, ',');
            }
            int ipos = posList.Count - paramCount;
            if (ipos < posList.Count)
                insertPos = (int)posList[ipos];
            else
            {
                insertPos = m_Node.Length;
                posList.Add(insertPos);
            }
            m_Node.Insert(insertPos, function + "(");
            if (paramCount - 1 > 0)
            {
                // After removal, the top entry is the first argument's start, which is also where
                // the name was inserted, so it now marks the whole call.
                posList.RemoveRange(posList.Count - paramCount + 1, paramCount - 1);
            }
        }

        /// <summary>
        /// Builds a variable-argument call. pos points at the argument count byte, and the 16-bit
        /// function index follows it. For example, "A1B1" with stack [0,2] and SUM with 2 arguments
        /// becomes "SUM(A1,B1)" with stack [0].
        /// </summary>
        private void GetVarFunction(byte[] data, int pos, ArrayList posList)
        {
            int temp;
            ushort r = BitConverter.ToUInt16(data, pos + 1);
            // Index 0xFF means the function name is an operand on the stack, not a built-in
            // function.
            if (r == 0xFF)
            {
                GetUserFunction(data, pos, posList);
            }
            else
            {

                // Commas go in front of every argument but the first, working down from the top so
                // that the lower offsets stay valid.
                for (int m = 1; m < data[pos]; m++)
                {
                    temp = (int)posList[posList.Count - m];
                    m_Node.Insert(temp, ',');
                }
                // With zero arguments nothing is on the stack for this call, so the current end is
                // pushed. The name then lands at the end, and ")" closes it as "NAME()".
                int index = posList.Count - data[pos];
                if (index < posList.Count)
                    temp = (int)posList[index];
                else
                {
                    temp = m_Node.Length;
                    posList.Add(temp);
                }
                // Common functions are named here directly. Every name is inserted at the first
                // argument's start, which that entry then marks as the start of the call.
                switch (r)
                {
                    case 0x00: //COUNT
                        m_Node.Insert(temp, "COUNT(");
                        break;

                    case 0x01: //IF
                        m_Node.Insert(temp, "IF(");
                        break;

                    case 0x04: // SUM
                        m_Node.Insert(temp, "SUM(");
                        break;

                    case 0x05: //AVERAGE
                        m_Node.Insert(temp, "AVERAGE(");
                        break;

                    case 0x06:// MIN
                        m_Node.Insert(temp, "MIN(");
                        break;

                    case 0x07:// MAX
                        m_Node.Insert(temp, "MAX(");
                        break;

                    case 0x08:// ROW
                        m_Node.Insert(temp, "ROW(");
                        break;

                    case 0x09:// Column
                        m_Node.Insert(temp, "COLUMN(");
                        break;

                    case 0x0b:
                        m_Node.Insert(temp, "NPV(");
                        break;

                    case 0x0c:
                        m_Node.Insert(temp, "STDEV(");
                        break;

                    case 0x0d:
                        m_Node.Insert(temp, "DOLLAR(");
                        break;

                    case 0x0e:
                        m_Node.Insert(temp, "FIXED(");
                        break;

                    case 0x1c:
                        m_Node.Insert(temp, "LOOKUP(");
                        break;

                    case 0x1d:
                        m_Node.Insert(temp, "INDEX(");
                        break;

                    case 0x24:
                        m_Node.Insert(temp, "AND(");
                        break;

                    case 0x25:
                        m_Node.Insert(temp, "OR(");
                        break;

                    case 0x2e:
                        m_Node.Insert(temp, "VAR(");
                        break;

                    case 0x31:
                        m_Node.Insert(temp, "LINEST(");
                        break;

                    case 0x32:
                        m_Node.Insert(temp, "TREND(");
                        break;

                    case 0x33:
                        m_Node.Insert(temp, "LOGEST(");
                        break;

                    case 0x34:
                        m_Node.Insert(temp, "GROWTH(");
                        break;

                    case 0x38:
                        m_Node.Insert(temp, "PV(");
                        break;

                    case 0x39:
                        m_Node.Insert(temp, "FV(");
                        break;

                    case 0x3a:
                        m_Node.Insert(temp, "NPER(");
                        break;

                    case 0x3b:
                        m_Node.Insert(temp, "PMT(");
                        break;

                    case 0x3e:
                        m_Node.Insert(temp, "IRR(");
                        break;

                    case 0x40:
                        m_Node.Insert(temp, "MATCH(");
                        break;

                    case 0x46:
                        m_Node.Insert(temp, "WEEKDAY(");
                        break;

                    case 0x4e:
                        m_Node.Insert(temp, "OFFSET(");
                        break;

                    case 0x52:
                        m_Node.Insert(temp, "SEARCH(");
                        break;

                    case 0x64:
                        m_Node.Insert(temp, "CHOOSE(");
                        break;

                    case 0x65:
                        m_Node.Insert(temp, "HLOOKUP(");
                        break;

                    case 0x66:
                        m_Node.Insert(temp, "VLOOKUP(");
                        break;

                    case 0x6d:
                        m_Node.Insert(temp, "LOG(");
                        break;

                    case 0x73:
                        m_Node.Insert(temp, "LEFT(");
                        break;

                    case 0x74:
                        m_Node.Insert(temp, "RIGHT(");
                        break;

                    case 0x78:
                        m_Node.Insert(temp, "SUBSTITUTE(");
                        break;

                    case 0x7c:
                        m_Node.Insert(temp, "FIND(");
                        break;

                    case 0x7d:
                        m_Node.Insert(temp, "CELL(");
                        break;

                    case 0x90:
                        m_Node.Insert(temp, "DDB(");
                        break;

                    case 0x94:
                        m_Node.Insert(temp, "INDIRECT(");
                        break;

                    case 0xa7:
                        m_Node.Insert(temp, "IPMT(");
                        break;

                    case 0xa8:
                        m_Node.Insert(temp, "PPMT(");
                        break;

                    case 0xa9:
                        m_Node.Insert(temp, "COUNTA(");
                        break;

                    case 0xb7:
                        m_Node.Insert(temp, "PRODUCT(");
                        break;

                    case 0xc1:
                        m_Node.Insert(temp, "STDEVP(");
                        break;

                    case 0xc2:
                        m_Node.Insert(temp, "VARP(");
                        break;

                    case 0xc5:
                        m_Node.Insert(temp, "TRUNC(");
                        break;

                    case 0xcc:
                        m_Node.Insert(temp, "DOLLAR(");
                        break;

                    case 0xd8:
                        m_Node.Insert(temp, "RANK(");
                        break;

                    case 0xdb:
                        m_Node.Insert(temp, "ADDRESS(");
                        break;

                    case 0xdc:
                        m_Node.Insert(temp, "DAYS360(");
                        break;

                    case 0xe3:
                        m_Node.Insert(temp, "MEDIAN(");
                        break;

                    case 0xe4:
                        m_Node.Insert(temp, "SUMPRODUCT(");
                        break;

                    case 0x10d:
                        m_Node.Insert(temp, "AVEDEV(");
                        break;

                    case 0x10e:
                        m_Node.Insert(temp, "BETADIST(");
                        break;

                    case 0x110:
                        m_Node.Insert(temp, "BETAINV(");
                        break;

                    case 0x13d:
                        m_Node.Insert(temp, "PROB(");
                        break;

                    case 0x13e:
                        m_Node.Insert(temp, "DEVSQ(");
                        break;

                    case 0x13f:
                        m_Node.Insert(temp, "GEOMEAN(");
                        break;

                    case 0x140:
                        m_Node.Insert(temp, "HARMEAN(");
                        break;

                    case 0x141:
                        m_Node.Insert(temp, "SUMSQ(");
                        break;

                    case 0x142:
                        m_Node.Insert(temp, "KURT(");
                        break;

                    case 0x143:
                        m_Node.Insert(temp, "SKEW(");
                        break;

                    case 0x144:
                        m_Node.Insert(temp, "ZTEST(");
                        break;

                    case 0x149:
                        m_Node.Insert(temp, "PERCENTRANK(");
                        break;

                    case 0x14a:
                        m_Node.Insert(temp, "MODE(");
                        break;

                    case 0x150:
                        m_Node.Insert(temp, "CONCATENATE(");
                        break;

                    case 0x158:
                        m_Node.Insert(temp, "SUBTOTAL(");
                        break;

                    case 0x159:
                        m_Node.Insert(temp, "SUMIF(");
                        break;

                    case 0x162:
                        m_Node.Insert(temp, "ROMAN(");
                        break;

                    case 0x166:
                        m_Node.Insert(temp, "GETPIVOTDATA(");
                        break;

                    case 0x167:
                        m_Node.Insert(temp, "HYPERLINK(");
                        break;

                    case 0x169:
                        m_Node.Insert(temp, "AVERAGEA(");
                        break;

                    case 0x16b:
                        m_Node.Insert(temp, "MINA(");
                        break;

                    case 0x16c:
                        m_Node.Insert(temp, "STDEVPA(");
                        break;

                    case 0x16e:
                        m_Node.Insert(temp, "STDEVA(");
                        break;

                    case 0x16f:
                        m_Node.Insert(temp, "VARA(");
                        break;

                    default:
                        // Other indexes are looked up in FunctionInfo. For an index it does not
                        // know, the commas already inserted stay, but no name or parentheses are
                        // added and the argument entries remain on the stack.
                        FunctionInfo fi = FunctionInfo.GetFunction(r);

                        if (fi != null)
                            m_Node.Insert(temp, fi.Name + "(");
                        else
                            return;
                        break;
                }
                // Keeps only the first entry of the call on the stack. A one-argument or
                // zero-argument call needs no removal.
                if (data[pos] - 1 > 0)
                {
                    posList.RemoveRange(posList.Count - data[pos] + 1, data[pos] - 1);
                }
                m_Node.Append(")");
            }
        }

        /// <summary>
        /// Builds a fixed-argument call from the 16-bit function index at pos. Each case knows its
        /// own argument count. One-argument functions insert their name at the top operand's start.
        /// Zero-argument functions push the current end and append their name. Longer calls insert
        /// commas, then the name, and reduce the stack to one entry marking the call. Every case
        /// that reaches the end gets its ')' appended there.
        /// </summary>
        private void GetFixFunction(byte[] data, int pos, ArrayList posList)
        {
            int temp;
            ushort attr = BitConverter.ToUInt16(data, pos);

            switch (attr)
            {
                case 0x02:
                    temp = (int)posList[posList.Count - 1];
                    // One-argument pattern: the name goes before the top operand, the entry keeps
                    // marking the start, and the shared ')' closes it. For example, "A1" becomes
                    // "ISNA(A1)".
                    m_Node.Insert(temp, "ISNA(");
                    break;

                case 0x03:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISERROR(");
                    break;

                case 0x0a:
                    // Zero-argument pattern: a new operand starts at the current end, so the
                    // result is "NA()" after the shared ')'.
                    temp = m_Node.Length;
                    posList.Add(temp);
                    m_Node.Append("NA(");
                    break;

                case 0x0f:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "SIN(");
                    break;

                case 0x10:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "COS(");
                    break;

                case 0x11:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "TAN(");
                    break;

                case 0x12:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ATAN(");
                    break;

                case 0x13:
                    temp = m_Node.Length;
                    posList.Add(temp);
                    m_Node.Append("PI(");
                    break;

                case 0x14:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "SQRT(");
                    break;

                case 0x15:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "EXP(");
                    break;

                case 0x16:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "LN(");
                    break;

                case 0x17:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "LOG10(");
                    break;

                case 0x18:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ABS(");
                    break;

                case 0x19:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "INT(");
                    break;

                case 0x1a:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "SIGN(");
                    break;

                // Two-argument pattern: a comma before the top operand, then the name before the
                // one under it. For example, "A12" with stack [0,2] gives "ROUND(A1,2)" and stack
                // [0].
                case 0x1b:
                    // With fewer than two operands the call is not built. The method returns
                    // before the shared ')' and leaves the text and stack unchanged.
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "ROUND(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        // The surviving entry already holds the first argument's start, which
                        // equals temp. Writing temp again keeps it pointing at the start of the
                        // call.
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x1e:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "REPT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                // Three-argument pattern: commas before the top two operands, working downward,
                // then the name before the third from the top. For example, "A123" with stack
                // [0,2,3] gives "MID(A1,2,3)".
                case 0x1f:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "MID(");

                    // Dropping the top two entries leaves the first argument's entry, which is
                    // also the start of the call.
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;

                case 0x20:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "LEN(");

                    break;

                case 0x21:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "VALUE(");
                    break;

                case 0x22:
                    temp = m_Node.Length;
                    posList.Add(temp);
                    m_Node.Append("TRUE(");
                    break;

                case 0x23:
                    temp = m_Node.Length;
                    posList.Add(temp);
                    m_Node.Append("FALSE(");
                    break;

                case 0x26:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "NOT(");
                    break;

                case 0x27:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "MOD(");
                    // Removes the first argument's entry and keeps the second's. That survivor is
                    // then set to temp, so the single remaining entry still marks the start of
                    // "MOD(".
                    posList.RemoveRange(posList.Count - 2, 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x28:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DCOUNT(");
                    // Removes the entries of the first two arguments and keeps the third's. The
                    // overwrite below points the survivor back at the start of the call.
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x29:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DSUM(");
                    posList.RemoveRange(posList.Count - 3, 2);

                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x2a:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DAVERAGE(");
                    posList.RemoveRange(posList.Count - 3, 2);

                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x2b:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DMIN(");
                    // Dropping the top two entries leaves the first argument's entry, which
                    // already equals temp, so no overwrite is needed.
                    posList.RemoveRange(posList.Count - 2, 2);

                    break;

                case 0x2c:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DMAX(");
                    posList.RemoveRange(posList.Count - 2, 2);

                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    else
                    {
                        posList.Add(temp);
                    }
                    break;

                case 0x2d:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DSTDEV(");
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x2f:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DVAR(");
                    posList.RemoveRange(posList.Count - 3, 2);

                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x30:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "TEXT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x3f:
                    temp = m_Node.Length;
                    posList.Add(temp);
                    m_Node.Append("RAND(");
                    break;

                case 0x41:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DATE(");
                    posList.RemoveRange(posList.Count - 2, 2);

                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    else
                    {
                        posList.Add(temp);
                    }
                    break;

                case 0x42:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "TIME(");
                    posList.RemoveRange(posList.Count - 3, 2);

                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x43:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "DAY(");
                    break;

                case 0x44:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "MONTH(");
                    break;

                case 0x45:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "YEAR(");
                    break;

                case 0x47:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "HOUR(");

                    break;

                case 0x48:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "MINUTE(");
                    break;

                case 0x49:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "SECOND(");
                    break;

                case 0x4a:
                    temp = m_Node.Length;
                    posList.Add(temp);
                    m_Node.Append("NOW(");
                    break;

                case 0x4b:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "AREAS(");
                    break;

                case 0x4c:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ROWS(");
                    break;

                case 0x4d:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "COLUMNS(");
                    break;

                case 0x53:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "TRANSPOSE(");
                    break;

                case 0x61:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');

                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "ATAN2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x62:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ASIN(");
                    break;

                case 0x63:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ACOS(");
                    break;

                case 0x69:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISREF(");
                    break;

                case 0x6f:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "CHAR(");
                    break;

                case 0x70:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "LOWER(");
                    break;

                case 0x71:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "UPPER(");
                    break;

                case 0x72:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "PROPER(");
                    break;

                case 0x75:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "EXACT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x76:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "TRIM(");
                    break;

                case 0x77:
                    // Four-argument pattern: three commas from the top down, the name before the
                    // fourth operand from the top, then the top three entries removed. The
                    // survivor is the start of the call.
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    m_Node.Insert(temp, "REPLACE(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x79:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "CODE(");
                    break;

                case 0x7e:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISERR(");
                    break;

                case 0x7f:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISTEXT(");
                    break;

                case 0x80:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISNUMBER(");
                    break;

                case 0x81:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISBLANK(");
                    break;

                case 0x82:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "T(");
                    break;

                case 0x83:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "N(");
                    break;

                case 0x8c:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "DATEVALUE(");
                    break;

                case 0x8d:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "TIMEVALUE(");
                    break;

                case 0x8e:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "SLN(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x8f:
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    m_Node.Insert(temp, "SYD(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xa3:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "MDETERM(");
                    break;

                case 0xa4:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "MINVERSE(");
                    break;

                case 0xa5:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "MMULT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xb8:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "FACT(");
                    break;

                case 0xbd:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DPRODUCT(");
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xbe:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISNONTEXT(");
                    break;

                case 0xc3:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DSTDEVP(");
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xc4:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DVARP(");
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xc6:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ISLOGICAL(");
                    break;

                case 0xc7:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DCOUNTA(");
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xd4:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "ROUNDUP(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xd5:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "ROUNDDOWN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xd6:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ASC(");
                    break;

                case 0xd7:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "WIDECHAR(");
                    break;

                case 0xdd:
                    temp = m_Node.Length;
                    m_Node.Append("TODAY(");
                    posList.Add(temp);
                    break;

                case 0xe5:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "SINH(");
                    break;

                case 0xe6:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "COSH(");
                    break;

                case 0xe7:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "TANH(");
                    break;

                case 0xe8:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ASINH(");
                    break;

                case 0xe9:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ACOSH(");
                    break;

                case 0xea:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "ATANH(");
                    break;

                case 0xeb:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "DGET(");
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0xfc:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "FREQUENCY(");
                    posList.RemoveAt(posList.Count - 1);
                    // The remaining top entry is the first argument's start, where the name was
                    // just inserted, so it already marks the call.
                    break;

                case 0x111:
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    // The name is inserted before the fourth operand from the top, and the same
                    // four-argument reduction follows.
                    m_Node.Insert(temp, "BINOMDIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x112:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "CHIDIST(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x113:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "CHIINV(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x114:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "COMBIN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x115:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "CONFIDENCE(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x116:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "CRITBINOM(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x117:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "EVEN(");
                    break;

                case 0x118:
                    if (posList.Count < 3) return;

                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "EXPONDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;

                case 0x119:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "FDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);

                    break;

                case 0x11a:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "FINV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;

                case 0x11b:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "FISHER(");
                    break;

                case 0x11c:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "FISHERINV(");
                    break;

                case 0x11e:
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    // Four arguments with the top three entries removed; the survivor is the first
                    // argument's start and needs no overwrite.
                    m_Node.Insert(temp, "GAMMADIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    break;

                case 0x11f:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "GAMMAINV(");
                    posList.RemoveRange(posList.Count - 2, 2);

                    break;

                case 0x11d:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "FLOOR(");
                    posList.RemoveAt(posList.Count - 1);
                    break;

                case 0x120:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "CEILING(");
                    posList.RemoveAt(posList.Count - 1);
                    break;

                case 0x121:
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    m_Node.Insert(temp, "HYPGEOMDIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    break;

                case 0x122:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "LOGNORMDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;

                case 0x123:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "LOGINV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;

                case 0x124:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "NEGBINOMDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);

                    break;

                case 0x125:
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    m_Node.Insert(temp, "NORMDIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    break;

                case 0x126:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "NORMSDIST(");
                    break;

                case 0x127:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "NORMINV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x128:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "NORMSINV(");

                    break;

                case 0x129:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "STANDARDIZE(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x12a:
                    temp = (int)posList[posList.Count - 1];

                    m_Node.Insert(temp, "ODD(");
                    break;

                case 0x12b:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "PERMUT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x12c:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "POISSON(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x12d:
                    if (posList.Count < 3) return;

                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "TDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x12e:
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    m_Node.Insert(temp, "WEIBULL(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x12f:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "SUMXMY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x130:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "SUMX2MY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x131:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "SUMX2PY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x132:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "CHITEST(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x133:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "CORREL(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x134:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "COVAR(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x135:
                    if (posList.Count < 3) return;
                    for (int k = 1; k < 3; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 3];
                    m_Node.Insert(temp, "FORECAST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x136:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "FTEST(");
                    posList.RemoveAt(posList.Count - 1);

                    break;

                case 0x137:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "INTERCEPT(");
                    posList.RemoveAt(posList.Count - 1);

                    break;

                case 0x138:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "PEARSON(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x139:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "RSQ(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x13a:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "STEYX(");
                    posList.RemoveAt(posList.Count - 1);

                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x13b:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "SLOPE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x13c:
                    if (posList.Count < 4) return;
                    for (int k = 1; k < 4; k++)
                    {
                        temp = (int)posList[posList.Count - k];
                        m_Node.Insert(temp, ',');
                    }
                    temp = (int)posList[posList.Count - 4];
                    m_Node.Insert(temp, "TTEST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x145:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "LARGE(");
                    posList.RemoveAt(posList.Count - 1);

                    break;

                case 0x146:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "SMALL(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x147:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "QUARTILE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x148:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "PERCENTILE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x14b:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "TRIMMEAN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }
                    break;

                case 0x14c:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "TINV(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x151:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "POWER(");
                    posList.RemoveAt(posList.Count - 1);

                    break;

                case 0x156:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "RADIANS(");
                    break;

                case 0x157:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "DEGREES(");
                    break;

                case 0x15a:
                    if (posList.Count < 2) return;
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, ',');
                    temp = (int)posList[posList.Count - 2];
                    m_Node.Insert(temp, "COUNTIF(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                    {
                        posList[posList.Count - 1] = temp;
                    }

                    break;

                case 0x15b:
                    temp = (int)posList[posList.Count - 1];
                    m_Node.Insert(temp, "COUNTBLANK(");
                    break;

                case 0x15f:
                    // DATEDIF and DATESTRING go through GetFunction with fixed counts of 3 and 1.
                    // The shared ')' below closes them.
                    GetFunction("DATEDIF", 3, posList);
                    break;

                case 0x160:
                    GetFunction("DATESTRING", 1, posList);
                    break;
                default:
                    // Other indexes use FunctionInfo and assume MaxParam arguments. A name
                    // FunctionInfo does not know leaves the operands untouched.
                    FunctionInfo fi = FunctionInfo.GetFunction(attr);
                    int paramCount;
                    if (fi != null)
                    {
                        // Too few operands for MaxParam ends the call early, without a name or
                        // ')'.
                        if (posList.Count < fi.MaxParam) return;
                        paramCount = fi.MaxParam;
                        for (int k = 1; k < paramCount; k++)
                        {
                            temp = (int)posList[posList.Count - k];
                            m_Node.Insert(temp, ',');
                        }
                        if (posList.Count > 0)
                        {
                            temp = (int)posList[posList.Count - paramCount];
                        }
                        else
                        {
                            // With an empty stack, which is possible only when MaxParam is 0, the
                            // name is inserted at the start of the text.
                            temp = 0;
                        }
                        m_Node.Insert(temp, fi.Name + "(");
                        if (paramCount > 1)
                        {
                            posList.RemoveRange(posList.Count - paramCount + 1, paramCount - 1);
                        }
                        // After the reduction, the top entry is set to the call's start, or a new
                        // entry is pushed when the stack is empty. Either way exactly one entry
                        // stands for the call.
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = temp;
                        else
                        {
                            posList.Add(temp);
                        }
                    }
                    else
                    {
                        return;
                    }
                    break;
            }
            // Closes every call built by a case that reached the break. Cases that returned early
            // add no ')'.
            m_Node.Append(")");
        }
        #endregion
    }
}
