/*
 * Turns a binary, reverse-Polish formula token stream into R1C1-style formula text that starts
 * with '='. ConvertFormulaDataToString walks the tokens once. Each operand's text is appended to
 * the shared buffer m_Node, and the operand's start offset is pushed onto a local stack, posList.
 * Operators and function calls do not build a tree: they insert their symbols, commas and names at
 * the saved offsets and then pop the offsets they consumed. Cell references go through GetCell,
 * GetCellArea, GetRefCell and GetRefCellArea, and functions go through GetFixFunction,
 * GetVarFunction and GetUserFunction. Constant arrays are read by GetArrayData through a second
 * cursor, m_ArrayPos, which points past the token bytes; each conversion resets m_Node and
 * m_ArrayPos, so calls on one instance must not overlap.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells.Tables;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel.Formula2003
{
    /// <summary>
    /// Holds the per-conversion state shared by the decoding helpers: the output buffer, the
    /// workbook used to resolve names and sheets, and the cursor into constant data. The
    /// operand-offset stack is created per call and passed to the helpers explicitly.
    /// </summary>
    internal class XlsBin2RCString
    {
        /// <summary>
        /// Output buffer the formula text is built in. Offsets kept in posList index into it. An
        /// insert shifts all text after its position, so every stack entry above the insertion
        /// point becomes stale; that is why operators and functions pop those entries right after
        /// inserting.
        /// </summary>
        private StringBuilder m_Node;
		[CXXRawPointerMember]
        private WorksheetCollection m_Sheets;
        /// <summary>
        /// Set by callers and only read here. It is passed through to TableFormulaHelper for table
        /// tokens and compared with 1 when a pivot calculated item formats its name reference.
        /// </summary>
        internal int ProcessStation;
        /// <summary>
        /// Byte length of the token stream for the current conversion. It is 0 when the stream is
        /// taken to run to the end of the buffer.
        /// </summary>
        private int m_Length;
        /// <summary>
        /// Read cursor into the constant data stored after the token bytes. GetArrayData and table
        /// tokens advance it, so successive array tokens consume successive blocks. A value of 0
        /// means no end of the token stream is known.
        /// </summary>
        private int m_ArrayPos;

        internal XlsBin2RCString(WorksheetCollection sheets)
        {
            m_Node = new StringBuilder();
            m_Sheets = sheets;
        }

        /// <summary>
        /// Appends the text of a workbook-level name. The 16-bit index at pos is one-based, so a
        /// stored 1 selects m_Names[0].
        /// </summary>
        private void GetName(byte[] data, int pos)
        {
            int sheet = BitConverter.ToUInt16(data, pos) - 1;
            m_Node.Append(m_Sheets.m_Names[sheet].Text);
        }

        /// <summary>
        /// Decodes an extended token: data[pos] is the token byte and data[pos+1] its subtype. The
        /// method advances pos past the whole token through the ref parameter and returns the text
        /// without touching m_Node, so the caller pushes the operand offset itself. Unrecognised
        /// subtypes produce "#REF!".
        /// </summary>
        private string GetExtend(byte[] data, ref int pos, int currentRow, int currentColumn, bool isPivotSource)
        {
            int index;
            switch (data[pos + 1])
            {
                case 0x19:
                    // TableFormulaHelper receives the array cursor by ref through a local copy,
                    // and the new value is stored back. Any trailing data it consumes is therefore
                    // not read again by later array tokens. This token occupies 14 bytes: 2 header
                    // bytes and 12 bytes of payload.
                    int tempPos = m_ArrayPos;
                    string str = TableFormulaHelper.ToString(m_Sheets, null, data, pos, currentRow, currentColumn, ProcessStation, isPivotSource, null, ref tempPos);
                    m_ArrayPos = tempPos;
                    pos = pos + 2 + 12;
                    return str;

                case 0x1D:
                    // A 32-bit index follows the two header bytes, 6 bytes in all. The text comes
                    // from whichever pivot object the sheet collection is currently processing.
                    // With no such object, or with an object of another type, the result is
                    // "#REF!".
                    index = BitConverter.ToInt32(data, pos + 2);
                    pos = pos + 2 + 4;
                    if (m_Sheets.CurrentPivotCacheObject != null)
                    {
                        if (m_Sheets.CurrentPivotCacheObject is Pivot.PivotCalculatedItem)
                        {
                            Pivot.PivotCalculatedItem item = (Pivot.PivotCalculatedItem)m_Sheets.CurrentPivotCacheObject;
                            // ProcessStation == 1 is passed to the calculated item's formatter as
                            // a boolean switch.
                            string temp = item.ToSxNameFormula(index, ProcessStation == 1);
                            return temp;
                        }
                        if (m_Sheets.CurrentPivotCacheObject is Pivot.PivotCache)
                        {
                            Pivot.PivotCache item = (Pivot.PivotCache)m_Sheets.CurrentPivotCacheObject;
                            string temp = item.GetSxNameFormula(index);
                            return temp;
                        }
                    }
                    return "#REF!";

                case 0x07:
                    // The token is 6 bytes long. After pos is advanced, the column byte sits at
                    // pos - 2, that is the original pos + 4. The column name is then written on
                    // both sides of ':', so a name X gives "X:X".
                    pos = pos + 2 + 4;
                    int tempColindex = data[pos - 2];
                    string temcolName = CellsHelper.ColumnIndexToName(tempColindex);
                    return temcolName + ":" + temcolName;

                case 0x06:

                    // Also 6 bytes. The 16-bit row index sits at the original pos + 2, which is
                    // read after the advance as pos - 4. The row name is repeated on both sides of
                    // ':'.
                    pos = pos + 2 + 4;
                    int temprot = BitConverter.ToUInt16(data, pos - 4);
                    string temRowName = CellsHelper.RowIndexToName(temprot);
                    return temRowName + ":" + temRowName;
            }
            pos = pos + 1;
            return "#REF!";
        }

        /// <summary>
        /// Converts the formula stored on a cell. The cell's bytes start with a 16-bit token
        /// length, so the first token is at offset 2. When that token is 0x01, the formula is held
        /// in a range header reached through the cell's FormulaCell data, and the header's
        /// expression bytes are converted instead.
        /// </summary>
        internal string ConvertFormulaDataToString(Cell cell)
        {
            int pos = 2;
            byte[] data = cell.BinaryFormula;
            if (data[pos] == 0x01)
            {
                FormulaCellRangeHeader fcd = ((FormulaCell)cell.CellData.Value).GetHeader(cell.InCells);
                if (fcd != null)
                {
                    // The header's expression uses the same length-prefixed layout, hence -1, -1.
                    // refToCurrent is true unless the header belongs to an array formula. When it
                    // is true, relative parts of area references are printed from their stored
                    // values without subtracting the cell position.
                    return ConvertFormulaDataToString(-1, -1, ((FormulaCellExp)fcd).ExpFormula, cell.Row, cell.Column, !fcd.IsInArrayFormula);
                }
                // Without a header no text can be produced, so null is returned, the same result
                // as for an unsupported token.
                return null;
            }
            // Ordinary formula: the tokens are converted straight from the cell's own
            // length-prefixed bytes. The cell's row and column are the base for relative
            // references.
            return ConvertFormulaDataToString(-1, data, cell.Row, cell.Column, false);
        }

        /// <summary>
        /// Overload without an explicit size. Passing pos -1 means the buffer carries its own
        /// 16-bit length prefix; any other pos means the tokens run from there to the end of data.
        /// </summary>
        internal string ConvertFormulaDataToString(int pos, byte[] data, int row, int column, bool refToCurrent)
        {
            return ConvertFormulaDataToString(pos, -1, data, row, column, refToCurrent);
        }

        /// <summary>
        /// Core conversion loop, run as a stack machine over reverse-Polish tokens. Each operand
        /// token pushes the offset where its text starts and appends that text. Each operator or
        /// function uses the pushed starts of its operands to insert separators and names, then
        /// removes the offsets it consumed. The leftmost operand's offset is left behind and now
        /// covers the whole result. Any token that cannot be rendered makes the method return null
        /// instead of partial text.
        /// </summary>
        internal string ConvertFormulaDataToString(int pos0, int size, byte[] data, int row, int column, bool refToCurrent)
        {
            int pos;
            // Explicit size: tokens run from pos0 to pos0 + size - 1, and the constant data for
            // array tokens follows immediately. Example: pos0 10 and size 5 give tokens at 10..14,
            // with array data and the loop bound at 15.
            if (size != -1)
            {
                m_Length = size;
                m_ArrayPos = pos0 + size;
                pos = pos0;
            }
            else if (pos0 == -1)
            {
                // Length-prefixed buffer: the first two bytes give the token length. Example: a
                // prefix of 7 puts tokens at offsets 2..8, with array data and the loop bound at
                // 9.
                pos = 2;
                m_Length = BitConverter.ToUInt16(data, 0);
                m_ArrayPos = pos + m_Length;
            }
            else
            {
                // Start offset without a size: no bound is known, so only the end of data or a
                // returning token stops the loop.
                m_Length = 0;
                m_ArrayPos = 0;
                pos = pos0;
            }
            // The bound is copied before the loop because array tokens move m_ArrayPos forward as
            // they read. The loop must still stop at the end of the token bytes, not at the end of
            // whatever array data has been read so far.
            int endPos = m_ArrayPos;
            // A fresh buffer per call, so text from an earlier conversion on this instance never
            // carries over.
            m_Node = new StringBuilder(256);
            int index;
            // Stack of start offsets in m_Node, one per operand not yet consumed. The top entry's
            // operand always runs to the end of m_Node, which is why postfix symbols and closing
            // brackets can simply be appended.
            ArrayList posList = new ArrayList();
            string temp;
            string sheetName;
            while (pos < data.Length)
            {
                if (m_ArrayPos != 0)
                {
                    if (pos >= endPos)
                    {
                        break;
                    }
                }
                // Each case below advances pos by the full size of its token. A wrong size would
                // make every following byte be read as the wrong kind of token.
                switch (data[pos])
                {
                    // These token bytes have no text form here. A leading 0x01 is redirected by
                    // the Cell overload before this loop, and meeting either byte inside the loop
                    // makes the conversion return null.
                    case 0x01:
                    case 0x02:
                        return null;

                    // Binary operators insert their symbol at the start of the right operand and
                    // then pop that offset, leaving the left operand's offset to span the whole
                    // expression. Example: "R1C1" at 0 and "2" at 4 give the stack [0,4]. '+' is
                    // inserted at 4, the text becomes "R1C1+2", and the stack becomes [0]. No
                    // brackets are added for precedence; explicit parenthesis tokens supply them.
                    case 0x03:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '+');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x04:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '-');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x05:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '*');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x06:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '/');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x07:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '^');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x08:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '&');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x09:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '<');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x0A:
                        index = (int)posList[posList.Count - 1];
                        // Two-character comparison symbols use the same insertion point. Inserting
                        // a string instead of a char leaves the stack handling unchanged.
                        m_Node.Insert(index, "<=");
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x0B:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '=');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x0C:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, ">=");
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x0D:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, '>');
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x0E:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, "<>");
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x0F:
                        index = (int)posList[posList.Count - 1];
                        // A single space is placed between the two operands, with the same pop as
                        // the arithmetic operators, so "R1C1:R5C1" and "R2C1:R2C5" become one
                        // operand joined by a blank.
                        m_Node.Insert(index, " ");
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x10:
                        index = (int)posList[posList.Count - 1];
                        // Joins two operands with ',' into one operand, popping the right offset
                        // just as for arithmetic.
                        m_Node.Insert(index, ",");
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x11:
                        index = (int)posList[posList.Count - 1];
                        // Joins two references with ':' into a single range operand.
                        m_Node.Insert(index, ":");
                        posList.RemoveAt(posList.Count - 1);
                        pos++;
                        break;
                    case 0x12:
                        index = (int)posList[posList.Count - 1];
                        // Unary plus and minus prefix the top operand and keep its offset, because
                        // the result is still one operand that now starts at the sign. Example:
                        // with stack [0], "R1C1" becomes "-R1C1" and the stack stays [0].
                        m_Node.Insert(index, "+");
                        pos++;
                        break;
                    case 0x13:
                        index = (int)posList[posList.Count - 1];
                        m_Node.Insert(index, "-");
                        pos++;
                        break;
                    case 0x14:
                        // Percent is postfix, and the top operand already ends at the end of
                        // m_Node, so appending is enough and no offset changes.
                        m_Node.Append("%");
                        pos++;
                        break;
                    case 0x15:
                        index = (int)posList[posList.Count - 1];
                        // Wraps the top operand in parentheses. Its offset now points at '(' and
                        // still marks the operand's start, so later operators treat the bracketed
                        // text as one unit.
                        m_Node.Insert(index, "(");
                        m_Node.Append(")");
                        pos++;
                        break;
                    case 0x16:
                        // Empty operand: an offset is pushed with no text, so a later call places
                        // a comma in front of nothing and prints an empty argument. Example:
                        // "R1C1", empty, "2" give stack [0,4,4]. A three-argument IF then inserts
                        // commas at 4 twice and "IF(" at 0, producing "IF(R1C1,,2)".
                        posList.Add(m_Node.Length);
                        pos++;
                        break;
                    case 0x17:
                        pos++;
                        // String layout after the tag: a length byte at pos, a flag byte at pos+1,
                        // then the characters. Flag 0 means one byte per character. These bytes
                        // are widened into little-endian UTF-16 by leaving every odd byte zero,
                        // and zero bytes are replaced.
                        byte dataLength = data[pos];
                        if (data[pos + 1] == 0)
                        {
                            byte[] temdata = new byte[2 * dataLength];
                            for (int i = 0; i < 2 * dataLength; i++)
                            {
                                if (i % 2 == 0)
                                {
                                    byte tt = data[i / 2 + pos + 2];
                                    if (tt != 0)
                                        temdata[i] = tt;
                                    else
                                        temdata[i] = 44;//','
                                }
                            }
                            temp = Encoding.Unicode.GetString(temdata, 0, temdata.Length);
                            // A single-byte string takes 1 + 2 + length bytes in all. The UTF-16
                            // branch below takes 1 + 2 + 2 × length, so a 3-character UTF-16
                            // string occupies 9 bytes.
                            pos = pos + 2 + dataLength;
                        }
                        else
                        {
                            temp = Encoding.Unicode.GetString(data, pos + 2, 2 * dataLength);
                            pos = pos + 2 * dataLength + 2;
                        }
                        // The offset is recorded before the opening quote, so both quotes belong
                        // to the operand. Embedded quotes are doubled below, for example say "x"
                        // becomes "say ""x""".
                        posList.Add(m_Node.Length);
                        m_Node.Append("\"");
                        if (!string.IsNullOrEmpty(temp))
                        {
                            //防止字符串中包含引号
                            temp = temp.Replace("\"", "\"\"");
                            m_Node.Append(temp);
                        }
                        m_Node.Append("\"");
                        break;
                    case 0x18:
                        // GetExtend advances pos itself. The returned text is then pushed as a
                        // single operand.
                        string extend = GetExtend(data, ref pos, row, column, false);
                        posList.Add(m_Node.Length);
                        m_Node.Append(extend);
                        break;
                    case 0x19:
                        // The attribute type is the byte after the tag. GetAttr consumes it
                        // together with two data bytes and may wrap the top operand.
                        pos++;
                        GetAttr(data, ref pos, posList);
                        break;

                    case 0x1c:
                        // Error literal: one code byte follows the tag and is turned into text by
                        // FormulaNodeError. The token is 2 bytes in all.
                        posList.Add(m_Node.Length);
                        pos++;
                        m_Node.Append(FormulaNodeError.GetErrorString(data[pos]));
                        pos++;
                        break;
                    case 0x1D:
                        pos++;
                        posList.Add(m_Node.Length);
                        // Boolean literal: a zero byte prints FALSE and any other value prints
                        // TRUE. The token is 2 bytes in all.
                        if (data[pos] == 0x00)
                        {
                            m_Node.Append("FALSE");
                        }
                        else
                        {
                            m_Node.Append("TRUE");
                        }
                        pos++;
                        break;
                    case 0x1E:
                        // Unsigned 16-bit integer literal in the range 0 to 65535, 3 bytes in all.
                        ushort item = BitConverter.ToUInt16(data, pos + 1);
                        posList.Add(m_Node.Length);
                        m_Node.Append(PalFormatter.IntToStr(item));
                        pos += 3;
                        break;
                    case 0x1f:
                        double value = BitConverter.ToDouble(data, pos + 1);
                        posList.Add(m_Node.Length);
                        // Numbers at or above 1e+21, and numbers whose magnitude is at most 1e-21
                        // (zero included), are formatted by DoubleToStrG. All other numbers go
                        // through NumberHelper.DoubleToAllPoints. The token is 9 bytes: one tag
                        // byte and an 8-byte double.
                        if (value >= 1e+21 || Math.Abs(value) <= 1e-21)
                        {
                            m_Node.Append(PalFormatter.DoubleToStrG(value));
                        }
                        else
                        {
                            m_Node.Append(NumberHelper.DoubleToAllPoints(value));
                        }
                        pos += 9;
                        break;
                    case 0x20:
                    case 0x40:
                    case 0x60:
                        if (m_ArrayPos == 0)
                            m_ArrayPos = pos + 1;
                        // The array's values are not inside the token. GetArrayData reads them at
                        // m_ArrayPos and pushes the operand itself. The token is 8 bytes: the tag
                        // plus 7 bytes that are not read here.
                        GetArrayData(data, posList);
                        pos += 8;
                        break;
                    case 0x21:
                    case 0x41:
                    case 0x61:
                        // Fixed-argument function: a 16-bit function number follows the tag, 3
                        // bytes in all. The number alone decides how many operands are taken.
                        pos++;
                        GetFixFunction(data, pos, posList);
                        pos += 2;
                        break;
                    case 0x22:
                    case 0x42:
                    case 0x62:
                        // Variable-argument function: an argument-count byte, then a 16-bit
                        // function number, 4 bytes in all.
                        pos++;
                        GetVarFunction(data, pos, posList);
                        pos = pos + 3;
                        break;
                    case 0x23:
                    case 0x43:
                    case 0x63:
                        // Workbook name reference, 5 bytes: the tag, a 16-bit one-based name index
                        // and two bytes that are not read.
                        posList.Add(m_Node.Length);
                        pos++;
                        GetName(data, pos);
                        pos = pos + 4;
                        break;
                    case 0x24:
                    case 0x44:
                    case 0x64:
                        // Single-cell reference, 5 bytes: the tag, a 16-bit row, a column byte and
                        // a flag byte. It is rendered relative to the row and column passed in.
                        posList.Add(m_Node.Length);
                        pos++;
                        m_Node.Append(GetCell(data, pos, row, column));
                        pos += 4;
                        break;
                    case 0x25:
                    case 0x45:
                    case 0x65:
                        // Area reference, 9 bytes: two 16-bit rows, then a column byte and a flag
                        // byte for each corner.
                        posList.Add(m_Node.Length);
                        pos++;
                        m_Node.Append(GetCellArea(data, pos, row, column, refToCurrent));
                        pos += 8;
                        break;

                    case 0x26:
                    case 0x27:
                    case 0x28:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                        // These tokens produce no text. Only their 7 bytes are skipped, so the
                        // operand stack is untouched.
                        pos += 7;
                        break;
                    case 0x29:
                    case 0x49:
                    case 0x69:
                        // These produce no text either; 3 bytes are skipped.
                        pos += 3;
                        break;
                    case 0x2A:
                    case 0x4A:
                    case 0x6A:
                        posList.Add(m_Node.Length);
                        // Cell and area references that cannot be resolved print as #REF!. They
                        // consume 5 and 9 bytes, the same as the valid cell and area tokens, and
                        // each pushes one operand.
                        m_Node.Append("#REF!");
                        pos += 5;
                        break;
                    case 0x2B:
                    case 0x4B:
                    case 0x6B:
                        posList.Add(m_Node.Length);
                        m_Node.Append("#REF!");
                        pos += 9;
                        break;
                    case 0x2D:
                    case 0x4D:
                    case 0x6D:
                        posList.Add(m_Node.Length);
                        pos++;
                        // Area reference stored as offsets from the formula's base cell.
                        // GetRefCellArea decodes it, and the token is 9 bytes.
                        m_Node.Append(GetRefCellArea(data, pos, row, column));
                        pos += 8;
                        break;
                    case 0x2C:
                    case 0x4C:
                    case 0x6C:
                        posList.Add(m_Node.Length);
                        pos++;
                        // Cell reference stored as offsets: the row is at pos, and the column and
                        // flags are at pos + 2. The token is 5 bytes.
                        m_Node.Append(GetRefCell(data, pos, pos + 2, row, column));
                        pos += 4;
                        break;
                    case 0x39:
                    case 0x59:
                    case 0x79:
                        posList.Add(m_Node.Length);
                        pos++;
                        // External name. The 16-bit index is mapped to a supporting book. If the
                        // book falls outside the list or is marked internal, externSb stays null,
                        // which means a name of this workbook.
                        int supbookIndex = BitConverter.ToUInt16(data, pos);
                        int suppbookindex = m_Sheets.ExternSheets.FindSupbook(supbookIndex);
                        SupbookData externSb = null;
                        if (m_Sheets.SupbookList != null && suppbookindex < m_Sheets.SupbookList.Count)
                        {
                            externSb = m_Sheets.SupbookList[suppbookindex];
                            if (externSb.IsInternal)
                                externSb = null;
                        }
                        pos = pos + 2;
                        int name = BitConverter.ToUInt16(data, pos);
                        if (externSb == null)//Internal
                        {
                            // The name index is one-based. SheetIndex 0 means workbook scope and
                            // prints the bare name. Otherwise SheetIndex - 1 selects the owning
                            // sheet, whose name becomes the prefix.
                            Name n = m_Sheets.m_Names[name - 1];
                            if (n.SheetIndex == 0)
                                m_Node.Append(n.Text);
                            else
                            {
                                string nSheetName = m_Sheets[n.SheetIndex - 1].Name;
                                // The sheet name is wrapped in single quotes when it contains a
                                // space, '-' or '&', when it parses as a number, or when
                                // XlsFormulaHelper2.CheckCellRowColumnName accepts it. Example: a
                                // sheet named "My Data" gives 'My Data'!Total.
                                if (!(nSheetName.IndexOf(' ') == -1 && nSheetName.IndexOf('-') == -1
                                    && nSheetName.IndexOf('&') == -1 && !NumberHelper.IsNumber(nSheetName))
                                    || XlsFormulaHelper2.CheckCellRowColumnName(nSheetName))
                                    nSheetName = "'" + nSheetName + "'";
                                m_Node.Append(nSheetName + "!" + n.Text);
                            }
                        }
                        else//External
                        {
                            if (externSb.IsAddIn)
                            {
                                // Add-in functions print only the upper-cased extern name, so
                                // myfunc becomes MYFUNC.
                                ExternName externName = (ExternName)externSb.ExternNameList[name - 1];
                                m_Node.Append(externName.Name.ToUpper());
                            }
                            else if (externSb.Type == SupbookType.External)
                            {
                                string sheetName2 = null;
                                if (externSb.SheetNamesList != null)
                                {
                                    // The sheet of an external workbook is looked up through the
                                    // same extern-sheet index. An out-of-range result leaves
                                    // sheetName2 null. Output is 'URL'!NAME without a sheet, or
                                    // '[URL]Sheet'!NAME with one.
                                    int ind3 = m_Sheets.ExternSheets.FindSheet(supbookIndex);
                                    if (ind3 >= 0 && ind3 < externSb.SheetNamesList.Length)
                                    {
                                        sheetName2 = externSb.SheetNamesList[ind3];
                                    }
                                }
                                m_Node.Append('\'');
                                if (null != sheetName2)
                                {
                                    m_Node.Append('[');
                                }
                                m_Node.Append(externSb.URL);
                                if (null != sheetName2)
                                {
                                    m_Node.Append(']');
                                    m_Node.Append(sheetName2);
                                }
                                m_Node.Append('\'');
                                m_Node.Append("!");
                                ExternName en = (ExternName)externSb.ExternNameList[name - 1];
                                m_Node.Append(en.Name.ToUpper());
                            }
                            else if (externSb.Type == SupbookType.DDELink)
                            {
                                // Link-data book: the first two linked strings are joined by '|',
                                // followed by '!' and the quoted, upper-cased name. For example,
                                // strings A and B give A|B!'NAME'.
                                string[] linkData = externSb.GetLinkedData();
                                m_Node.Append(linkData[0]);
                                m_Node.Append("|");
                                m_Node.Append(linkData[1]);
                                m_Node.Append("!");
                                ExternName externName = (ExternName)externSb.ExternNameList[name - 1];
                                m_Node.Append('\'');
                                m_Node.Append(externName.Name.ToUpper());
                                m_Node.Append('\'');
                            }
                            else
                            {
                                // Any other supporting-book type cannot be rendered, so the whole
                                // conversion returns null.
                                return null;
                            }
                        }
                        // The token totals 7 bytes: the tag, a 16-bit book index, a 16-bit name
                        // index and two unread bytes.
                        pos = pos + 4;
                        break;
                    case 0x3A:
                    case 0x5A:
                    case 0x7A:
                        posList.Add(m_Node.Length);
                        pos++;
                        // 3-D cell reference: a 16-bit sheet index, then the 4 cell bytes read by
                        // GetCell. When the sheet name starts with '#', only that name and '!' are
                        // written and the cell bytes are skipped. Both paths consume 7 bytes.
                        int sheet = BitConverter.ToUInt16(data, pos);
                        sheetName = FormulaHelper.GetSheetName(sheet, m_Sheets, 0, null);
                        m_Node.Append(sheetName);
                        m_Node.Append('!');

                        if (sheetName == "" || sheetName[0] != '#')
                        {
                            pos = pos + 2;
                            m_Node.Append(GetCell(data, pos, row, column));
                            pos += 4;
                        }
                        else
                        {
                            pos = pos + 6;
                        }
                        break;
                    case 0x3B:
                    case 0x5B:
                    case 0x7B:
                        // 3-D area: the same pattern with the 8 area bytes, 11 bytes either way.
                        // refToCurrent is passed on, so an area in a range header keeps its stored
                        // offsets.
                        posList.Add(m_Node.Length);
                        pos++;
                        sheet = BitConverter.ToUInt16(data, pos);
                        sheetName = FormulaHelper.GetSheetName(sheet, m_Sheets, 0, null);
                        m_Node.Append(sheetName);
                        m_Node.Append('!');

                        if (sheetName == "" || sheetName[0] != '#')
                        {
                            pos = pos + 2;
                            m_Node.Append(GetCellArea(data, pos, row, column, refToCurrent));
                            pos += 8;
                        }
                        else
                        {
                            pos = pos + 10;
                        }
                        break;

                    case 0x3C:
                    case 0x5C:
                    case 0x7C:
                        // 3-D unresolvable cell reference, always 7 bytes. A sheet name that does
                        // not start with '#' is followed by '!#REF!'; one that starts with '#' is
                        // followed by '!' only.
                        posList.Add(m_Node.Length);
                        pos++;
                        sheet = BitConverter.ToUInt16(data, pos);
                        sheetName = FormulaHelper.GetSheetName(sheet, m_Sheets, 0, null);
                        m_Node.Append(sheetName);
                        if (sheetName[0] != '#')
                        {
                            m_Node.Append("!#REF!");
                        }
                        else
                        {
                            m_Node.Append('!');
                        }
                        pos = pos + 6;
                        break;
                    case 0x3D:
                    case 0x5D:
                    case 0x7D:
                        // The area form of the same token, always 11 bytes.
                        posList.Add(m_Node.Length);
                        pos++;
                        sheet = BitConverter.ToUInt16(data, pos);
                        sheetName = FormulaHelper.GetSheetName(sheet, m_Sheets, 0, null);
                        m_Node.Append(sheetName);
                        if (sheetName[0] != '#')
                        {
                            m_Node.Append("!#REF!");
                        }
                        else
                        {
                            m_Node.Append('!');
                        }
                        pos = pos + 10;
                        break;

                    default:
                        // An unknown token byte makes the method return null rather than partial
                        // text.
                        return null;
                }
            }
            // '=' is added only at the end, so the offsets recorded during the loop stay aligned
            // with the buffer while they are in use.
            m_Node.Insert(0, '=');
            posList = null;
            return m_Node.ToString();
        }

        /// <summary>
        /// Renders a constant array as {a,b;c,d}: values within a row are joined by ',' and rows by
        /// ';'. The block at m_ArrayPos starts with a column-count byte and a 16-bit row count,
        /// both stored minus one, so bytes 1 and 0 mean 2 columns and 1 row. m_ArrayPos is left
        /// just after the block, so the next array token reads the following one.
        /// </summary>
        private void GetArrayData(byte[] data, ArrayList posList)
        {
            posList.Add(m_Node.Length);
            m_Node.Append('{');
            int cols = data[m_ArrayPos] + 1;
            m_ArrayPos++;
            int rows = BitConverter.ToUInt16(data, m_ArrayPos) + 1;
            m_ArrayPos += 2;
            for (int j = 0; j < rows; j++)
            {
                for (int i = 0; i < cols; i++)
                {
                    // Each value starts with a type byte. Empty, number, boolean and error values
                    // take 9 bytes each. Strings take 4 + length bytes when single-byte and 4 + 2
                    // × length bytes when UTF-16.
                    switch (data[m_ArrayPos])
                    {
                        // An empty element writes nothing but its separator, so an empty middle
                        // value gives {1,,2}.
                        case 0x00:
                            m_ArrayPos += 9;
                            if (i != cols - 1)
                                m_Node.Append(',');
                            break;
                        case 0x01:
                            m_ArrayPos++;
                            // The invariant culture keeps '.' as the decimal separator, so ','
                            // stays unambiguous as the column separator inside the braces.
                            m_Node.Append(BitConverter.ToDouble(data, m_ArrayPos).ToString(System.Globalization.CultureInfo.InvariantCulture));
                            m_ArrayPos += 8;
                            if (i != cols - 1)
                                m_Node.Append(',');
                            break;
                        case 0x02:
                            m_ArrayPos++;
                            int length = BitConverter.ToUInt16(data, m_ArrayPos);
                            m_Node.Append("\"");
                            if (length != 0)
                            {
                                string str = null;
                                // The flag byte after the length selects the encoding: 0 means one
                                // byte per character read as ASCII, anything else means UTF-16
                                // with two bytes per character.
                                if (data[m_ArrayPos + 2] == 0)
                                {
                                    str = Encoding.ASCII.GetString(data, m_ArrayPos + 3, length);
                                    m_ArrayPos += 3 + length;
                                }
                                else
                                {
                                    str = Encoding.Unicode.GetString(data, m_ArrayPos + 3, length * 2);
                                    m_ArrayPos += 3 + length * 2;
                                }
                                if (!string.IsNullOrEmpty(str))
                                {
                                    // Embedded quotes are doubled, so a value of a"b becomes
                                    // "a""b" inside the array.
                                    str = str.Replace("\"", "\"\"");
                                }
                                m_Node.Append(str);
                            }
                            else
                            {
                                // A zero-length string still carries its length and flag bytes,
                                // and is printed as an empty literal "".
                                m_ArrayPos += 3;
                            }
                            m_Node.Append("\"");
                            if (i != cols - 1)
                                m_Node.Append(',');
                            break;
                        case 0x04:
                            m_Node.Append(data[m_ArrayPos + 1] == 0x01 ? "TRUE" : "FALSE");
                            if (i != cols - 1)
                                m_Node.Append(',');
                            m_ArrayPos += 9;
                            break;
                        case 0x10:
                            m_Node.Append(FormulaNodeError.GetErrorString(data[m_ArrayPos + 1]));
                            if (i != cols - 1)
                                m_Node.Append(',');
                            m_ArrayPos += 9;
                            break;
                        case 0x03:
                            break;
                    }
                }
                if (j != rows - 1)
                    m_Node.Append(';');
            }
            m_Node.Append('}');
        }

        /// <summary>
        /// pos points at the attribute type byte that follows the token. Type 0x10 wraps the top
        /// operand in SUM( ), so "R1C1:R3C1" becomes "SUM(R1C1:R3C1)". The operand's offset stays
        /// where it was and now marks the 'S', so the call remains one operand.
        /// </summary>
        private void GetAttr(byte[] data, ref int pos, ArrayList posList)
        {
            switch (data[pos])
            {
                case 0x10:
                    int index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "SUM(");
                    m_Node.Append(")");
                    pos = pos + 1 + 2;
                    break;
                case 0x04:
                    pos = pos + 1 + 2;
                    int count = BitConverter.ToUInt16(data, pos);
                    pos = pos + count;
                    break;
                default:
                    // Any other attribute type leaves the text alone; only the type byte and its
                    // two data bytes are skipped.
                    pos = pos + 1 + 2;
                    break;
            }
        }

        /// <summary>
        /// Writes a zero-based column index of at most 255 as letters. column / 26 selects the
        /// first letter, if there is one, and column % 26 selects the last. Examples: 27 gives 1
        /// and 1, so "AB"; 255 gives 9 and 21, so "IV"; 3 gives "D".
        /// </summary>
        private void CreateColumnName(byte column, StringBuilder cellArea)
        {
            byte temp1 = (byte)(column / 26);
            byte temp2 = (byte)(column % 26);
            if (temp1 > 0)
            {
                char c1 = (char)(temp1 + 64);
                char c2 = (char)(temp2 + 65);
                cellArea.Append(c1);
                cellArea.Append(c2);
            }
            else
            {
                cellArea.Append((char)(temp2 + 65));
            }
        }

        /// <summary>
        /// Renders an 8-byte area in R1C1 form. Rows are at pos and pos+2, columns at pos+4 and
        /// pos+6, and flag bytes at pos+5 and pos+7. Absolute parts print as one-based numbers, and
        /// relative parts print as [offset], with nothing printed for a zero offset. With
        /// refToCurrent, relative values are taken as offsets already; otherwise the current row or
        /// column is subtracted.
        /// </summary>
        private string GetCellArea(byte[] data, int pos, int currentRow, int currentColumn, bool refToCurrent)
        {
            int fromRow = BitConverter.ToUInt16(data, pos);
            int toRow = BitConverter.ToUInt16(data, pos + 2);
            int fromCol = data[pos + 4];
            int toCol = data[pos + 6];
            // The relativity handing.
            StringBuilder cellArea = new StringBuilder();
            // fr, fc, tr and tc stay true while the from/to row/column is absolute. A set 0x80 bit
            // makes the row relative and a set 0x40 bit makes the column relative.
            bool fr = true;
            bool fc = true;
            bool tr = true;
            bool tc = true;
            if ((data[pos + 5] & 0x80) != 0x00)
            {
                fr = false;
            }
            if ((data[pos + 5] & 0x40) != 0x00)
            {
                fc = false;
            }
            if ((data[pos + 7] & 0x80) != 0x00)
            {
                tr = false;
            }
            if ((data[pos + 7] & 0x40) != 0x00)
            {
                tc = false;
            }

            // Rows 0 to 65535 cover whole columns, so only the column parts are written. Absolute
            // columns 1 and 3 give "C2:C4". Relative columns 5 and 7, seen from column 3, give
            // "C[2]:C[4]".
            if (fromRow == 0 && toRow == 65535)// Full column
            {
                cellArea.Append('C');
                if (fc)
                {
                    cellArea.Append(PalFormatter.IntToStr(fromCol + 1));
                }
                else
                {
                    // With refToCurrent, the stored column is printed as the offset itself, so a
                    // stored 2 gives C[2] and a stored 0 gives a bare C.
                    if (refToCurrent)
                    {
                        if (fromCol != 0)
                        {
                            cellArea.Append('[');
                            cellArea.Append(PalFormatter.IntToStr(fromCol));
                            cellArea.Append(']');
                        }
                    }
                    else if (fromCol - currentColumn != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(fromCol - currentColumn));
                        cellArea.Append(']');
                    }
                }
                cellArea.Append(':');
                cellArea.Append('C');
                if (tc)
                {
                    cellArea.Append(PalFormatter.IntToStr(toCol + 1));
                }
                else
                {
                    if (refToCurrent)
                    {
                        if (toCol != 0)
                        {
                            cellArea.Append('[');
                            cellArea.Append(PalFormatter.IntToStr(toCol));
                            cellArea.Append(']');
                        }
                    }
                    else if (toCol - currentColumn != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(toCol - currentColumn));
                        cellArea.Append(']');
                    }
                }
            }
            else if (fromCol == 0 && toCol == 255)// Full row
            {
                cellArea.Append('R');
                if (fr)
                {
                    cellArea.Append(fromRow + 1);
                }
                else
                {
                    if (refToCurrent)
                    {
                        if (fromRow != 0)
                        {
                            cellArea.Append('[');
                            cellArea.Append(PalFormatter.IntToStr(fromRow));
                            cellArea.Append(']');
                        }
                    }
                    else if (fromRow - currentRow != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(fromRow - currentRow));
                        cellArea.Append(']');
                    }
                }
                cellArea.Append(':');
                cellArea.Append('R');
                if (tr)
                {
                    cellArea.Append(PalFormatter.IntToStr(toRow + 1));
                }
                else
                {
                    if (refToCurrent)
                    {
                        if (toRow != 0)
                        {
                            cellArea.Append('[');
                            cellArea.Append(PalFormatter.IntToStr(toRow));
                            cellArea.Append(']');
                        }
                    }
                    else if (toRow - currentRow != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(toRow - currentRow));
                        cellArea.Append(']');
                    }
                }
            }
            else//common situation
            {
                // General case: both corners get a row part and a column part. Example: a relative
                // from-row 4 with current row 9 and refToCurrent false gives R[-5]. An absolute
                // from-column 0 gives C1, so that corner reads "R[-5]C1".
                cellArea.Append('R');
                if (fr)
                {
                    cellArea.Append(PalFormatter.IntToStr(fromRow + 1));
                }
                else
                {
                    if (!refToCurrent)
                    {
                        fromRow = fromRow - currentRow;
                    }
                    if (fromRow != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(fromRow));
                        cellArea.Append(']');
                    }
                }
                cellArea.Append('C');
                if (fc)
                {
                    cellArea.Append(PalFormatter.IntToStr(fromCol + 1));
                }
                else
                {
                    if (!refToCurrent)
                    {
                        fromCol = fromCol - currentColumn;
                    }
                    if (fromCol != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(fromCol));
                        cellArea.Append(']');
                    }
                }
                cellArea.Append(':');
                cellArea.Append('R');
                if (tr)
                {
                    cellArea.Append(PalFormatter.IntToStr(toRow + 1));
                }
                else
                {

                    if (!refToCurrent)
                    {
                        toRow = toRow - currentRow;
                    }
                    if (toRow != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(toRow));
                        cellArea.Append(']');
                    }
                }
                cellArea.Append('C');
                if (tc)
                {
                    cellArea.Append(PalFormatter.IntToStr(toCol + 1));
                }
                else
                {
                    if (!refToCurrent)
                    {
                        toCol = toCol - currentColumn;
                    }
                    if (toCol != 0)
                    {
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(toCol));
                        cellArea.Append(']');
                    }
                }
            }
            return cellArea.ToString();
        }

        /// <summary>
        /// Renders one corner of an offset-based reference. The flag bits live in the byte after
        /// the column (columnPos + 1): 0x80 marks a relative row and 0x40 a relative column.
        /// Relative offsets are stored unsigned, so a value whose sum with the current position
        /// passes the last row or column is made negative by subtracting 65536 or 256.
        /// </summary>
        private string GetRefCell(byte[] data, int rowPos, int columnPos, int currentRow, int currentColumn)
        {
            StringBuilder cell = new StringBuilder();
            cell.Append('R');
            if ((data[columnPos + 1] & 0x80) == 0x00)
            {
                cell.Append(BitConverter.ToUInt16(data, rowPos) + 1);
            }
            else
            {
                int y = BitConverter.ToUInt16(data, rowPos);
                // Example: a stored 65535 with current row 3 sums past 65535, so y becomes -1 and
                // prints R[-1]. A stored 2 prints R[2], and a stored 0 prints a bare R.
                if (y + currentRow > 65535)
                {
                    //overflow
                    y = y - 65535 - 1;
                }
                if (y != 0)
                {
                    cell.Append('[');
                    cell.Append(PalFormatter.IntToStr(y));
                    cell.Append(']');
                }
            }
            cell.Append('C');
            if ((data[columnPos + 1] & 0x40) == 0x00)
            {
                cell.Append(PalFormatter.IntToStr(data[columnPos] + 1));
            }
            else
            {
                int x = data[columnPos];
                // Example: a stored 254 with current column 5 sums to 259, which is above 255, so
                // x becomes -2 and prints C[-2].
                if (x + currentColumn > 255)
                {
                    x = x - 255 - 1;
                }
                if (x != 0)
                {
                    cell.Append('[');
                    cell.Append(PalFormatter.IntToStr(x));
                    cell.Append(']');
                }
            }
            return cell.ToString();
        }

        /// <summary>
        /// Renders an offset-based area. Whole-row or whole-column areas with absolute bounds get
        /// the compact R..:R.. or C..:C.. forms. Every other area is printed as two corners through
        /// GetRefCell: the first from the row at pos and the column at pos+4, the second from pos+2
        /// and pos+6.
        /// </summary>
        private string GetRefCellArea(byte[] data, int pos, int currentRow, int currentColumn)
        {
            int fromRow = BitConverter.ToUInt16(data, pos);
            int toRow = BitConverter.ToUInt16(data, pos + 2);
            int fromCol = data[pos + 4];
            int toCol = data[pos + 6];

            StringBuilder cellArea = new StringBuilder();
            //The relativity handing.
            bool fr = true;
            bool fc = true;
            bool tr = true;
            bool tc = true;
            if ((data[pos + 5] & 0x80) != 0x00)
            {
                fr = false;
            }
            if ((data[pos + 5] & 0x40) != 0x00)
            {
                fc = false;
            }
            if ((data[pos + 7] & 0x80) != 0x00)
            {
                tr = false;
            }
            if ((data[pos + 7] & 0x40) != 0x00)
            {
                tc = false;
            }
            // A whole row requires both columns to be absolute and to span 0 to 255.
            if (fc && tc)
            {
                if (fromCol == 0 && toCol == 255)// Full row
                {
                    cellArea.Append('R');
                    if (fr)
                    {
                        cellArea.Append(PalFormatter.IntToStr(fromRow + 1));
                    }
                    else
                    {
                        cellArea.Append('[');
                        // A relative row is read here as a signed 16-bit value, so a stored 0xFFFF
                        // prints R[-1] and a stored 2 prints R[2]. Unlike the corner form, a zero
                        // offset still prints [0].
                        cellArea.Append(PalFormatter.IntToStr(BitConverter.ToInt16(data, pos)));
                        cellArea.Append(']');
                    }
                    cellArea.Append(':');
                    cellArea.Append('R');
                    if (tr)
                    {
                        cellArea.Append(PalFormatter.IntToStr(toRow + 1));
                    }
                    else
                    {
                        cellArea.Append('[');
                        // The to-row is read the same way from the second 16-bit field, so a
                        // stored 3 gives R[3].
                        cellArea.Append(PalFormatter.IntToStr(BitConverter.ToInt16(data, pos + 2)));
                        cellArea.Append(']');
                    }
                    return cellArea.ToString();
                }
            }
            else if (fr && tr)
            {
                // A whole column requires both rows to be absolute and to span 0 to 65535.
                if (fromRow == 0 && toRow == 65535)// Full column
                {
                    cellArea.Append('C');
                    if (fc)
                    {
                        cellArea.Append(PalFormatter.IntToStr(fromCol + 1));
                    }
                    else
                    {
                        int temp1 = data[pos + 4];
                        if (temp1 >= 127) temp1 = (temp1 - 255) - 1;
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(temp1));
                        cellArea.Append(']');
                    }

                    cellArea.Append(':');
                    cellArea.Append('C');
                    if (tc)
                    {
                        cellArea.Append(PalFormatter.IntToStr(toCol + 1));
                    }
                    else
                    {
                        int temp1 = data[pos + 6];
                        if (temp1 >= 127) temp1 = (temp1 - 255) - 1;
                        cellArea.Append('[');
                        cellArea.Append(PalFormatter.IntToStr(temp1));
                        cellArea.Append(']');
                    }
                    return cellArea.ToString();
                }
            }
            // Fallback for every other area, for example "R[1]C:R[3]C[2]". Each corner is decoded
            // independently with its own flag byte.
            cellArea.Append(GetRefCell(data, pos, pos + 4, currentRow, currentColumn));
            cellArea.Append(':');
            cellArea.Append(GetRefCell(data, pos + 2, pos + 6, currentRow, currentColumn));
            return cellArea.ToString();
        }

        /// <summary>
        /// Renders a 4-byte cell reference: a 16-bit row, a column byte, and a flag byte whose 0x80
        /// bit makes the row relative and whose 0x40 bit makes the column relative. Relative parts
        /// print their difference from the current cell and are left out when it is zero. Example:
        /// row 2, relative, from current row 4 gives R[-2]; absolute column 0 gives C1; together
        /// "R[-2]C1".
        /// </summary>
        private string GetCell(byte[] data, int pos, int currentRow, int currentColumn)
        {
            ushort row = BitConverter.ToUInt16(data, pos);
            byte column = data[pos + 2];
            bool fr = true;
            bool fc = true;
            byte bytemp = data[pos + 3];
            if ((bytemp & 0x40) != 0x00)
                fc = false;
            if ((bytemp & 0x80) != 0x00)
                fr = false;
            StringBuilder cell = new StringBuilder();
            cell.Append('R');
            if (fr)
            {
                cell.Append(PalFormatter.IntToStr(row + 1));
            }
            else
            {
                if (row - currentRow != 0)
                {
                    cell.Append('[');
                    cell.Append(PalFormatter.IntToStr(row - currentRow));
                    cell.Append(']');
                }
            }
            cell.Append('C');
            if (fc)
            {
                cell.Append(PalFormatter.IntToStr(column + 1));
            }
            else
            {
                if (column - currentColumn != 0)
                {
                    cell.Append('[');
                    cell.Append(PalFormatter.IntToStr(column - currentColumn));
                    cell.Append(']');
                }
            }
            return cell.ToString();
        }

        /// <summary>
        /// Builds a call in which the first of the data[pos] operands is the function name itself.
        /// Commas go between the remaining arguments but not after the name, and '(' is inserted at
        /// the first real argument. Example: count 3 and stack [0,1,5] over "FR1C12". ',' at 5
        /// gives "FR1C1,2", '(' at 1 gives "F(R1C1,2", the two argument offsets are dropped, and
        /// ')' closes "F(R1C1,2)".
        /// </summary>
        private void GetUserFunction(byte[] data, int pos, ArrayList posList)
        {
            // The loop runs count - 2 times, once per gap between real arguments. Commas are
            // inserted from the top operand downward, so each insert only shifts text above
            // offsets already used.
            for (int i = 1; i < data[pos] - 1; i++)
            {
                int tempIndex = (int)posList[posList.Count - i];
                m_Node.Insert(tempIndex, ',');
            }
            int index;
            // When only the name is on the stack there is no argument offset, so '(' goes at the
            // end and the call prints as F().
            if (posList.Count - data[pos] + 1 < posList.Count)
                index = (int)posList[posList.Count - data[pos] + 1];
            else
            {
                index = m_Node.Length;
                posList.Add(index);
            }
            m_Node.Insert(index, "(");
            // All argument offsets are dropped, leaving the name's offset as the start of the
            // whole call.
            if (data[pos] - 1 > 0)
            {
                posList.RemoveRange(posList.Count - data[pos] + 1, data[pos] - 1);
            }
            m_Node.Append(")");
        }

        /// <summary>
        /// data[pos] is the argument count, and the 16-bit function number follows. Number 0xff
        /// hands the call to GetUserFunction. Otherwise commas are inserted before each of the last
        /// count - 1 operands, top first, so earlier offsets stay valid. The name is then inserted
        /// at the first argument and the consumed offsets are removed.
        /// </summary>
        private void GetVarFunction(byte[] data, int pos, ArrayList posList)
        {
            int index;
            ushort type = BitConverter.ToUInt16(data, pos + 1);
            if (type == 0xff)
            {
                GetUserFunction(data, pos, posList);
                return;
            }
            // Example: count 2 over "R1C1" at 0 and "R2C2" at 4 inserts one comma at 4, giving
            // "R1C1,R2C2". The name then goes at offset 0.
            for (int i = 1; i < data[pos]; i++)
            {
                int tempIndex = (int)posList[posList.Count - i];
                m_Node.Insert(tempIndex, ',');
            }
            // With zero arguments no operand offset exists. The name goes at the end and that
            // position is pushed as a new operand, so the result prints as "NAME()".
            if (posList.Count - data[pos] < posList.Count)
                index = (int)posList[posList.Count - data[pos]];
            else
            {
                index = m_Node.Length;
                posList.Add(index);
            }
            // The listed numbers map straight to names. Each name is inserted at the first
            // argument's start, so it precedes all arguments and the commas already placed.
            switch (type)
            {
                case 0:
                    m_Node.Insert(index, "COUNT(");
                    break;
                case 1:
                    m_Node.Insert(index, "IF(");
                    break;
                case 4:
                    m_Node.Insert(index, "SUM(");
                    break;
                case 5:
                    m_Node.Insert(index, "AVERAGE(");
                    break;
                case 6:
                    m_Node.Insert(index, "MIN(");
                    break;
                case 7:
                    m_Node.Insert(index, "MAX(");
                    break;
                case 8:
                    m_Node.Insert(index, "ROW(");
                    break;
                case 9:
                    m_Node.Insert(index, "COLUMN(");
                    break;
                case 11:
                    m_Node.Insert(index, "NPV(");
                    break;
                case 12:
                    m_Node.Insert(index, "STDEV(");
                    break;
                case 13:
                    m_Node.Insert(index, "DOLLAR(");
                    break;
                case 14:
                    m_Node.Insert(index, "FIXED(");
                    break;
                case 28:
                    m_Node.Insert(index, "LOOKUP(");
                    break;
                case 29:
                    m_Node.Insert(index, "INDEX(");
                    break;
                case 36:
                    m_Node.Insert(index, "AND(");
                    break;
                case 37:
                    m_Node.Insert(index, "OR(");
                    break;
                case 46:
                    m_Node.Insert(index, "VAR(");
                    break;
                case 49:
                    m_Node.Insert(index, "LINEST(");
                    break;
                case 50:
                    m_Node.Insert(index, "TREND(");
                    break;
                case 51:
                    m_Node.Insert(index, "LOGEST(");
                    break;
                case 52:
                    m_Node.Insert(index, "GROWTH(");
                    break;
                case 56:
                    m_Node.Insert(index, "PV(");
                    break;
                case 57:
                    m_Node.Insert(index, "FV(");
                    break;
                case 59:
                    m_Node.Insert(index, "PMT(");
                    break;
                case 62:
                    m_Node.Insert(index, "IRR(");
                    break;
                case 64:
                    m_Node.Insert(index, "MATCH(");
                    break;
                case 70:
                    m_Node.Insert(index, "WEEKDAY(");
                    break;
                case 78:
                    m_Node.Insert(index, "OFFSET(");
                    break;
                case 82:
                    m_Node.Insert(index, "SEARCH(");
                    break;
                case 100:
                    m_Node.Insert(index, "CHOOSE(");
                    break;
                case 101:
                    m_Node.Insert(index, "HLOOKUP(");
                    break;
                case 102:
                    m_Node.Insert(index, "VLOOKUP(");
                    break;
                case 109:
                    m_Node.Insert(index, "LOG(");
                    break;
                case 115:
                    m_Node.Insert(index, "LEFT(");
                    break;
                case 116:
                    m_Node.Insert(index, "RIGHT(");
                    break;
                case 120:
                    m_Node.Insert(index, "SUBSTITUTE(");
                    break;
                case 124:
                    m_Node.Insert(index, "FIND(");
                    break;
                case 125:
                    m_Node.Insert(index, "CELL(");
                    break;
                case 144:
                    m_Node.Insert(index, "DDB(");
                    break;
                case 148:
                    m_Node.Insert(index, "INDIRECT(");
                    break;
                case 169:
                    m_Node.Insert(index, "COUNTA(");
                    break;
                case 183:
                    m_Node.Insert(index, "PRODUCT(");
                    break;
                case 193:
                    m_Node.Insert(index, "STDEVP(");
                    break;
                case 194:
                    m_Node.Insert(index, "VARP(");
                    break;
                case 197:
                    m_Node.Insert(index, "TRUNC(");
                    break;
                case 204:
                    m_Node.Insert(index, "DOLLAR(");
                    break;
                case 216:
                    m_Node.Insert(index, "RANK(");
                    break;
                case 219:
                    m_Node.Insert(index, "ADDRESS(");
                    break;
                case 220:
                    m_Node.Insert(index, "DAYS360(");
                    break;
                case 227:
                    m_Node.Insert(index, "MEDIAN(");
                    break;
                case 228:
                    m_Node.Insert(index, "SUMPRODUCT(");
                    break;
                case 269:
                    m_Node.Insert(index, "AVEDEV(");
                    break;
                case 270:
                    m_Node.Insert(index, "BETADIST(");
                    break;
                case 272:
                    m_Node.Insert(index, "BETAINV(");
                    break;
                case 317:
                    m_Node.Insert(index, "PROB(");
                    break;
                case 318:
                    m_Node.Insert(index, "DEVSQ(");
                    break;
                case 319:
                    m_Node.Insert(index, "GEOMEAN(");
                    break;
                case 320:
                    m_Node.Insert(index, "HARMEAN(");
                    break;
                case 321:
                    m_Node.Insert(index, "SUMSQ(");
                    break;
                case 322:
                    m_Node.Insert(index, "KURT(");
                    break;
                case 323:
                    m_Node.Insert(index, "SKEW(");
                    break;
                case 324:
                    m_Node.Insert(index, "ZTEST(");
                    break;
                case 329:
                    m_Node.Insert(index, "PERCENTRANK(");
                    break;
                case 330:
                    m_Node.Insert(index, "MODE(");
                    break;
                case 336:
                    m_Node.Insert(index, "CONCATENATE(");
                    break;
                case 344:
                    m_Node.Insert(index, "SUBTOTAL(");
                    break;
                case 345:
                    m_Node.Insert(index, "SUMIF(");
                    break;
                case 354:
                    m_Node.Insert(index, "ROMAN(");
                    break;
                case 358:
                    m_Node.Insert(index, "GETPIVOTDATA(");
                    break;
                case 359:
                    m_Node.Insert(index, "HYPERLINK(");
                    break;
                case 361:
                    m_Node.Insert(index, "AVERAGEA(");
                    break;
                case 363:
                    m_Node.Insert(index, "MINA(");
                    break;
                case 364:
                    m_Node.Insert(index, "STDEVPA(");
                    break;
                case 366:
                    m_Node.Insert(index, "STDEVA(");
                    break;
                case 367:
                    m_Node.Insert(index, "VARA(");
                    break;
                default:

                    // Numbers not listed above are looked up in FunctionInfo. When the lookup
                    // fails, the method returns before the name and ')' are written, leaving only
                    // the inserted commas.
                    FunctionInfo info = FunctionInfo.GetFunction(type);
                    if (info != null)
                    {
                        m_Node.Insert(index, info.Name + "(");
                    }
                    else
                    {
                        return;
                    }
                    break;
            }
            // All argument offsets except the first are removed. The first now marks the start of
            // the name, so it covers the whole call as one operand.
            if (data[pos] - 1 > 0)
            {
                posList.RemoveRange(posList.Count - data[pos] + 1, data[pos] - 1);
            }
            m_Node.Append(")");
        }

        /// <summary>
        /// Fixed-argument functions: the 16-bit number at pos decides the name and how many
        /// operands are taken. One-argument functions insert the name before the top operand and
        /// leave the stack as it is. Zero-argument functions push the current end and append the
        /// name. Multi-argument functions insert commas from the top down, insert the name at the
        /// first argument and pop the rest. The closing ')' is appended for every case that does
        /// not return early.
        /// </summary>
        private void GetFixFunction(byte[] data, int pos, ArrayList posList)
        {
            int index;
            ushort type = BitConverter.ToUInt16(data, pos);
            FunctionInfo info;
            switch (type)
            {
                case 0x02:
                    index = (int)posList[posList.Count - 1];
                    // One-argument form: the name goes before the top operand, whose offset now
                    // marks the name and so covers the call. "R1C1" becomes "ISNA(R1C1)" once the
                    // final ')' is appended.
                    m_Node.Insert(index, "ISNA(");
                    break;
                case 0x03:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ISERROR(");
                    break;
                case 0x0A:
                    // Zero-argument call: the new operand starts at the current end, and the final
                    // ')' turns "NA(" into "NA()".
                    posList.Add(m_Node.Length);
                    m_Node.Append("NA(");
                    break;
                case 0x0F:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "SIN(");
                    break;
                case 0x10:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "COS(");
                    break;
                case 0x11:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "TAN(");
                    break;
                case 0x12:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ATAN(");
                    break;
                case 0x13:
                    posList.Add(m_Node.Length);
                    m_Node.Append("PI(");
                    break;
                case 0x14:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "SQRT(");
                    break;
                case 0x15:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "EXP(");
                    break;
                case 0x16:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "LN(");
                    break;
                case 0x17:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "LOG10(");
                    break;
                case 0x18:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ABS(");
                    break;
                case 0x19:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "INT(");
                    break;
                case 0x1A:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "SIGN(");
                    break;
                case 0x1b:
                    // With too few operands the method returns before touching the text, so
                    // neither the name nor ')' is written.
                    if (posList.Count < 2) return;
                    // Example: "R1C1" at 0 and "2" at 4 give "R1C12". ',' at 4 makes "R1C1,2",
                    // "ROUND(" at 0 makes "ROUND(R1C1,2", one offset is popped leaving [0], and
                    // the final ')' completes "ROUND(R1C1,2)".
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "ROUND(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x1e:
                    if (posList.Count < 2) return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "REPT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x1f:
                    if (posList.Count < 3) return;
                    // Commas are inserted at the last two operand starts, top first, because
                    // inserting at a later offset does not move earlier ones. Example: "R1C1", "2"
                    // and "3" at [0,4,5]. Commas at 5 and then 4 give "R1C1,2,3", "MID(" goes at
                    // 0, and the stack drops to [0].
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "MID(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x20:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "LEN(");
                    break;
                case 0x21:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "VALUE(");
                    break;
                case 0x22:
                    posList.Add(m_Node.Length);
                    m_Node.Append("TRUE(");
                    break;
                case 0x23:
                    posList.Add(m_Node.Length);
                    m_Node.Append("FALSE(");
                    break;
                case 0x26:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "NOT(");
                    break;
                case 0x27:
                    if (posList.Count < 2) return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "MOD(");
                    // Removing the second-to-top entry and then overwriting the new top with index
                    // leaves the same stack as popping the top: one entry, at the start of "MOD(".
                    posList.RemoveRange(posList.Count - 2, 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x28:
                    if (posList.Count < 3) return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DCOUNT(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x29:
                    if (posList.Count < 3) return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DSUM(");
                    posList.RemoveRange(posList.Count - 3, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x2A:
                    if (posList.Count < 3) return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DAVERAGE(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x2B:
                    if (posList.Count < 3) return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DMIN(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x2C:
                    if (posList.Count < 3) return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DMAX(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    else
                        posList.Add(index);
                    break;
                case 0x2D:
                    if (posList.Count < 3) return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DSTDEV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x2f:
                    if (posList.Count < 3) return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DVAR(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x30:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "TEXT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x3f:
                    posList.Add(m_Node.Length);
                    m_Node.Append("RAND(");
                    break;
                case 0x41:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DATE(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    else
                        posList.Add(index);
                    break;
                case 0x42:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "TIME(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x43:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "DAY(");
                    break;
                case 0x44:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "MONTH(");
                    break;
                case 0x45:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "YEAR(");
                    break;
                case 0x47:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "HOUR(");
                    break;
                case 0x48:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "MINUTE(");
                    break;
                case 0x49:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "SECOND(");
                    break;
                case 0x4A:
                    posList.Add(m_Node.Length);
                    m_Node.Append("NOW(");
                    break;
                case 0x4B:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "AREAS(");
                    break;
                case 0x4C:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ROWS(");
                    break;
                case 0x4D:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "COLUMNS(");
                    break;
                case 0x53:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "TRANSPOSE(");
                    break;
                case 0x61:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "ATAN2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x62:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ASIN(");
                    break;
                case 0x63:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ACOS(");
                    break;
                case 0x69:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ISREF(");
                    break;
                case 0x6f:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "CHAR(");
                    break;
                case 0x70:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "LOWER(");
                    break;
                case 0x71:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "UPPER(");
                    break;
                case 0x72:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "PROPER(");
                    break;
                case 0x75:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "EXACT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x76:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "TRIM(");
                    break;
                case 0x77:
                    // Four-argument form: commas go before the last three operands and the name
                    // goes at the fourth from the top, then three offsets are removed. Example:
                    // "R1C1", "1", "2" and "R2C2" at [0,4,5,6]. Commas at 6, 5 and 4 give
                    // "R1C1,1,2,R2C2", "REPLACE(" goes at 0, and the stack returns to [0].
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "REPLACE(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x79:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "CODE(");
                    break;
                case 0x7F:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ISTEXT(");
                    break;
                case 0x80:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ISNUMBER(");
                    break;
                case 0x81:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ISBLANK(");
                    break;
                case 0x82:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "T(");
                    break;
                case 0x83:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "N(");
                    break;
                case 0x8C:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "DATEVALUE(");
                    break;
                case 0x8D:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "TIMEVALUE(");
                    break;
                case 0x8E:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "SLN(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x8F:
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "SYD(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xA3:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "MDETERM(");
                    break;
                case 0xA4:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "MINVERSE(");
                    break;
                case 0xA5:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "MMULT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xB8:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "FACT(");
                    break;
                case 0xBD:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DPRODUCT(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xBE:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ISNONTEXT(");
                    break;
                case 0xc3:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DSTDEVP(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xc4:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DVARP(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xc6:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ISLOGICAL(");
                    break;
                case 0xc7:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DCOUNTA(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xd4:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "ROUNDUP(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xd5:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "ROUNDDOWN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xD6:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ASC(");
                    break;
                case 0xD7:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "WIDECHAR(");
                    break;
                case 0xDD:
                    // Same as the other zero-argument calls: the start offset is taken from the
                    // current end before "TODAY(" is appended.
                    index = m_Node.Length;
                    m_Node.Append("TODAY(");
                    posList.Add(index);
                    break;
                case 0xe5:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "SINH(");
                    break;
                case 0xe6:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "COSH(");
                    break;
                case 0xe7:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "TANH(");
                    break;
                case 0xe8:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ASINH(");
                    break;
                case 0xe9:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ACOSH(");
                    break;
                case 0xea:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ATANH(");
                    break;
                case 0xeb:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "DGET(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0xfc:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "FREQUENCY(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x111:
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "BINOMDIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x112:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "CHIDIST(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x113:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "CHIINV(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x114:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "COMBIN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x115:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "CONFIDENCE(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x116:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "CRITBINOM(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x117:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "EVEN(");
                    break;
                case 0x118:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "EXPONDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x119:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "FDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x11a:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "FINV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x11b:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "FISHER(");
                    break;
                case 0x11c:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "FISHERINV(");
                    break;
                case 0x11e:
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "GAMMADIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    break;
                case 0x11f:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "GAMMAINV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x11d:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "FLOOR(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x120:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "CEILING(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x121:
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "HYPGEOMDIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    break;
                case 0x122:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "LOGNORMDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x123:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "LOGINV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x124:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "NEGBINOMDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    break;
                case 0x125:
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "NORMDIST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    break;
                case 0x126:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "NORMSDIST(");
                    break;
                case 0x127:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "NORMINV(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x128:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "NORMSINV(");
                    break;
                case 0x129:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "STANDARDIZE(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x12a:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "ODD(");
                    break;
                case 0x12b:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "PERMUT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x12c:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "POISSON(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x12d:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "TDIST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x12e:
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "WEIBULL(");

                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x12f:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "SUMXMY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x130:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "SUMX2MY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x131:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "SUMX2PY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x132:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "CHITEST(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x133:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "CORREL(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x134:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "COVAR(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x135:
                    if (posList.Count < 3)
                        return;
                    for (int j = 1; j < 3; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 3];
                    m_Node.Insert(index, "FORECAST(");
                    posList.RemoveRange(posList.Count - 2, 2);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x136:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "FTEST(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x137:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "INTERCEPT(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x138:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "PEARSON(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x139:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "RSQ(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x13a:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "STEYX(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x13b:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "SLOPE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x13c:
                    if (posList.Count < 4)
                        return;
                    for (int j = 1; j < 4; j++)
                    {
                        index = (int)posList[posList.Count - j];
                        m_Node.Insert(index, ',');
                    }
                    index = (int)posList[posList.Count - 4];
                    m_Node.Insert(index, "TTEST(");
                    posList.RemoveRange(posList.Count - 3, 3);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x145:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "LARGE(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x146:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "SMALL(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x147:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "QUARTILE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x148:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "PERCENTILE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x14b:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "TRIMMEAN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x14c:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "TINV(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x151:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "POWER(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x156:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "RADIANS(");
                    break;
                case 0x157:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "DEGREES(");
                    break;
                case 0x15A:
                    if (posList.Count < 2)
                        return;
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, ',');
                    index = (int)posList[posList.Count - 2];
                    m_Node.Insert(index, "COUNTIF(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = index;
                    break;
                case 0x15B:
                    index = (int)posList[posList.Count - 1];
                    m_Node.Insert(index, "COUNTBLANK(");
                    break;
                default:

                    // Other numbers use FunctionInfo.MaxParam as the operand count, so a function
                    // with MaxParam 2 behaves like the two-argument cases above. An unknown
                    // number, or fewer operands on the stack than MaxParam, returns with the text
                    // unchanged.
                    info = FunctionInfo.GetFunction(type);
                    if (info != null)
                    {
                        if (posList.Count < info.MaxParam)
                            return;
                        // Commas are inserted before the last MaxParam - 1 operands, top first, so
                        // the offsets still to be used are not shifted.
                        for (int i = 1; i < info.MaxParam; i++)
                        {
                            index = (int)posList[posList.Count - i];
                            m_Node.Insert(index, ',');
                        }
                        index = (int)posList[posList.Count - info.MaxParam];
                        m_Node.Insert(index, info.Name + "(");
                        // All but the first argument offset are removed; with a single parameter
                        // there is nothing to drop.
                        if (info.MaxParam > 1)
                        {
                            posList.RemoveRange(posList.Count - info.MaxParam + 1, info.MaxParam - 1);
                        }
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = index;
                    }
                    else
                    {
                        return;
                    }
                    break;
            }
            // Closes the call. The top operand always ends at the end of m_Node, so ')' lands
            // right after the last argument.
            m_Node.Append(")");
        }
    }
}
