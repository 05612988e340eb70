/*
 * Turns a formula stored as binary tokens, with four-byte row fields and two-byte column fields,
 * back into formula text. It works either from a flat token stream or from a parsed FormulaTree.
 * The flat path in ConvertFormulaDataToString walks the tokens in postfix order. It appends each
 * operand to the shared m_Node builder and records where that operand starts on a stack, so
 * operators and function names are later spliced in front of operands that are already written.
 * Names, sheets and external links are looked up through m_Sheets, and array constants and table
 * data are read from a separate block past the tokens, tracked by m_ArrayPos. Callers that write
 * files call InitExported2007 first, which switches ProcessStation to Save and fills
 * ExportedSupbooks, and call ClearExported2007 afterwards.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Helper;
namespace Aspose.Cells.FormulaModel.Formula2007
{
    /// <summary>
    /// One instance is reused across conversions. m_Node, data, m_Length, m_ArrayPos and cell are
    /// all overwritten by each call, and the helpers write into m_Node directly. Calls on one
    /// instance must therefore not overlap, and a result must be taken as a string before the next
    /// conversion starts.
    /// </summary>
    internal class XlsxBin2String
    {
        /// <summary>
        /// Conversion mode: FormulaConversionType.Save while a file is being written (set by
        /// InitExported2007), and None after ClearExported2007. Save mode changes the output in
        /// several places. External workbooks print as a bracketed number instead of their URL,
        /// workbook-scoped names of this workbook get a [0]! prefix, _xlfn. and _XLL. prefixes are
        /// added, and a leading _xlfn. on user function names is kept rather than stripped.
        /// </summary>
        internal int ProcessStation = 0;
        /// <summary>
        /// Maps a supbook index, used as a boxed int key, to the number printed inside brackets
        /// when saving. It is filled only by InitExported2007 and is null outside save mode.
        /// Looking up an index with no entry returns null, which GetExName treats as "no exported
        /// link number".
        /// </summary>
        Hashtable ExportedSupbooks;
        /// <summary>
        /// Output buffer for the flat token conversion. A fresh builder replaces it at the start of
        /// each ConvertFormulaDataToString(pos0, ...) call. GetExName, GetArrayData, GetAttr and
        /// every function helper write into it rather than into a passed-in builder.
        /// </summary>
        System.Text.StringBuilder m_Node;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMemberAttribute()]
        internal WorksheetCollection m_Sheets;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMemberAttribute()]
        Cell cell;
        /// <summary>
        /// Length in bytes of the current token stream. It is zero when the stream simply runs to
        /// the end of the byte array.
        /// </summary>
        int m_Length;
        /// <summary>
        /// Read cursor into the extra data block that follows the token stream. It is used for
        /// array constants and table references. GetArrayData and GetExtend both advance it, so
        /// those blocks must be consumed in the same order in which their tokens appear in the
        /// stream.
        /// </summary>
        protected int m_ArrayPos;
        /// <summary>
        /// Byte array currently being converted. GetSheetName(int) reads sheet indexes from it, so
        /// it must be set by the flat conversion before that method runs.
        /// </summary>
        protected byte[] data;

        /// <summary>
        /// Drops the references to the sheets, the link map, the cell and the output buffer so they
        /// can be collected, and tells the runtime not to run a finalizer for this object.
        /// Afterwards any conversion that looks up names, sheets or links fails, because m_Sheets
        /// is null.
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
        /// Tests bit 0x80 of the flag byte, which is the high byte of a two-byte column field. When
        /// the bit is set, the reference writers print the row without '$'. For example, the byte
        /// 0xC0 has both this bit and the column bit set, so neither part of the address gets a
        /// dollar sign.
        /// </summary>
        internal static bool IsRelativeRow(byte option)
        {
            return (option & 0x80) != 0;
        }
        /// <summary>
        /// Same test for bit 0x40, the column flag. GetCell, GetCellArea and the relative writers
        /// check the same two bits inline.
        /// </summary>
        internal static bool IsRelativeColumn(byte option)
        {
            return (option & 0x40) != 0;
        }

        /// <summary>
        /// Switches to save mode and builds ExportedSupbooks. For XLSB, every supbook i is numbered
        /// i + 1, internal ones included. For other formats, internal supbooks and external ones
        /// without a URL get no number, and later numbers shift down to stay consecutive. With
        /// supbooks [A, internal, B], A maps to 1 and B, at index 2, maps to 2 instead of 3.
        /// </summary>
        internal void InitExported2007()
        {
            this.ProcessStation = FormulaConversionType.Save;
            // A new table is created on every call, so numbers from an earlier save are discarded.
            this.ExportedSupbooks = new Hashtable();
            if (this.m_Sheets.Workbook.FileFormat == FileFormatType.Xlsb)
            {
                // One-to-one numbering: the key and the printed number differ only by one.
                for (int i = 0; i < this.m_Sheets.SupbookList.Count; i++)
                {
                    this.ExportedSupbooks.Add(i, i + 1);
                }
            }
            else
            {
                // k counts the supbooks skipped so far. Subtracting it from i + 1 closes the gaps
                // those skipped supbooks leave.
                int k = 0;
                for (int i = 0; i < this.m_Sheets.SupbookList.Count; i++)
                {
                    SupbookData sup = this.m_Sheets.SupbookList[i];
                    if (sup.IsInternal)
                        k++;
                    else
                    {
                        // An external supbook with a null or blank URL is counted as skipped, like
                        // an internal one, and gets no entry. GetExName then finds no number for
                        // it.
                        if (sup.URL == null || sup.URL.Trim() == "")
                            k++;
                        else
                        {
                            this.ExportedSupbooks.Add(i, (i + 1 - k));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves save mode and drops the link map. Later conversions print URLs and file names
        /// instead of bracketed numbers.
        /// </summary>
        internal void ClearExported2007()
        {
            this.ProcessStation = FormulaConversionType.None;
            this.ExportedSupbooks = null;
        }

        /// <summary>
        /// True only between InitExported2007 and ClearExported2007. GetName uses it to decide
        /// whether to add the _xlfn. prefix.
        /// </summary>
        bool IsSavingXlsx
        {
            get
            {
                return ProcessStation == FormulaConversionType.Save;
            }
        }

        /// <summary>
        /// Binds the converter to one worksheet collection. ProcessStation starts at 0, and
        /// ExportedSupbooks stays null until InitExported2007 is called.
        /// </summary>
        internal XlsxBin2String(WorksheetCollection sheets)
        {
            this.m_Node = new StringBuilder();
            this.m_Sheets = sheets;
        }


        /// <summary>
        /// Writes an external or workbook name reference. Output goes to m_Node rather than to sb.
        /// pos points at a two-byte extern sheet index followed by a four-byte, 1-based name index.
        /// The extern sheet decides the supbook. An internal supbook, or none, means a defined name
        /// of this workbook. Otherwise the supbook type selects add-in, linked-workbook or DDE
        /// syntax. A missing or error extern sheet prints #REF! and nothing of the name.
        /// </summary>
        internal virtual void GetExName(StringBuilder sb, byte[] data, int pos)
        {
            int index = BitConverter.ToUInt16(data, pos);
            ExternalSheet xti = m_Sheets.ExternSheets[index];
            if (xti == null || xti.IsError)
            {
                m_Node.Append("#REF!");
                return;
            }
            int itab = xti.SupbookIndex;
            SupbookData sup = null;
            // An index past the end of the supbook list, or an internal supbook, leaves sup null,
            // and the token is then read as a name defined in this workbook.
            if (m_Sheets.SupbookList != null && itab < m_Sheets.SupbookList.Count)
            {
                sup = m_Sheets.SupbookList[itab];
                if (sup.IsInternal) sup = null;
            }

            // Step over the two-byte extern sheet index to reach the four-byte name index.
            pos += 2;
            int externIndex = BitConverter.ToInt32(data, pos);
            if (sup == null)
            {
                // Name indexes are 1-based, so a stored 1 selects the first entry of m_Names.
                Name name = m_Sheets.m_Names[externIndex - 1];
                // SheetIndex 0 marks a workbook-scoped name. In save mode it gets the [0]! prefix.
                // Otherwise it is prefixed with the workbook's file name without its folder,
                // giving for example Book1.xlsx!Rate, or 'Book1.xlsx'!Rate when
                // InternalHelper.NeedQuoteOfName asks for quotes. With no file name, the bare name
                // is written.
                if (name.SheetIndex == 0)
                {
                    if (ProcessStation == FormulaConversionType.Save)
                    {
                        m_Node.Append("[0]!");
                    }
                    else
                    {
                        string fileName = m_Sheets.Workbook.FileName;
                        if (!StringHelper.IsEmpty(fileName))
                        {
                            fileName = Aspose.Cells.Internal.Porting.PalPathUtil.GetFileName(fileName);
                            if (InternalHelper.NeedQuoteOfName(fileName))
                            {
                                m_Node.Append('\'');
                                m_Node.Append(fileName);
                                m_Node.Append('\'');
                            }
                            else
                            {
                                m_Node.Append(fileName);
                            }
                            m_Node.Append('!');
                        }
                    }
                    m_Node.Append(name.Text);
                }
                else
                {
                    // Sheet-scoped names take their prefix from FormulaHelper.GetSheetName, called
                    // with the extern sheet index. In save mode, a result of "#REF" (without '!')
                    // replaces the whole reference with #REF! and drops the name.
                    string sheetName = FormulaHelper.GetSheetName(index, m_Sheets, ProcessStation, ExportedSupbooks);
                    if (ProcessStation == FormulaConversionType.Save && sheetName == "#REF")
                        m_Node.Append("#REF!");
                    else
                        m_Node.Append(sheetName + "!" + name.Text);
                }
            }
            else
            {
                // Add-in names are written upper-cased with no sheet prefix. When saving, names
                // that FunctionInfo.IsXlsxAddIn recognizes also get the _XLL. prefix.
                if (sup.IsAddIn)
                {
                    ExternName name = (ExternName)sup.ExternNameList[(int)(externIndex - 1)];
                    if (ProcessStation == FormulaConversionType.Save && FunctionInfo.IsXlsxAddIn(name.Name))
                    {
                        m_Node.Append("_XLL.");
                    }
                    m_Node.Append(name.Name.ToUpper());
                }
                else if (sup.Type == SupbookType.External || sup.Type == SupbookType.OLELink)// link to external: same or different Excel file
                {
                    // The sheet comes from the supbook's own sheet list, at the extern sheet's
                    // FirstSheet position. A missing list or an out-of-range position leaves the
                    // sheet null, and the name is then printed at book level.
                    string sheet = null;
                    if (sup.SheetNamesList != null)
                    {
                        int i = xti.FirstSheet;
                        if (i >= 0 && i < sup.SheetNamesList.Length)
                        {
                            sheet = sup.SheetNamesList[i];
                        }
                    }

                    bool hasSheet = true;
                    // Save mode writes the supbook's number from ExportedSupbooks in brackets, for
                    // example [1]Data. The prefix is wrapped in apostrophes when
                    // InternalHelper.NeedQuote says the sheet name needs them. When the supbook
                    // has no number and no sheet is known, nothing is written and the trailing '!'
                    // is suppressed.
                    if (ProcessStation == FormulaConversionType.Save)
                    {
                        if (ExportedSupbooks[itab] != null || sheet != null)
                        {
                            // Quoting depends only on the sheet name; without a sheet the
                            // bracketed number is never quoted.
                            bool needQuote = sheet != null && InternalHelper.NeedQuote(sheet);
                            if (needQuote)
                            {
                                m_Node.Append('\'');
                            }
                            m_Node.Append('[');
                            m_Node.Append(ExportedSupbooks[itab]);
                            m_Node.Append(']');
                            if (sheet != null)
                            {
                                m_Node.Append(sheet);
                            }
                            if (needQuote)
                            {
                                m_Node.Append('\'');
                            }
                        }
                        else
                        {
                            hasSheet = false;
                        }
                    }
                    else//convert
                    {
                        // Outside save mode the URL stands in for the number. This gives
                        // '[Book2.xlsx]Data' with a sheet and 'Book2.xlsx' without one.
                        // Apostrophes inside the URL are doubled so the quoted prefix ends at the
                        // right place. With neither a sheet nor a URL, no prefix and no '!' are
                        // written.
                        if (sheet == null && StringHelper.IsEmpty(sup.URL))
                        {
                            hasSheet = false;
                        }
                        else
                        {
                            m_Node.Append('\'');
                            if (sheet != null)
                            {
                                m_Node.Append('[');
                            }
                            string handledString = sup.URL.Replace("'", "''");
                            m_Node.Append(handledString);
                            if (sheet != null)
                            {
                                m_Node.Append(']');
                                m_Node.Append(sheet);
                            }
                            m_Node.Append('\'');
                        }
                    }
                    if (hasSheet)
                    {
                        m_Node.Append("!");
                    }

                    // The external name keeps its case and is quoted when
                    // InternalHelper.NeedQuoteOfName requires it, giving for example [1]Data!Rate
                    // when saving.
                    ExternName name = (ExternName)sup.ExternNameList[(int)(externIndex - 1)];
                    bool needQuoteOfName = name.Name != null && InternalHelper.NeedQuoteOfName(name.Name);
                    if (needQuoteOfName)
                        m_Node.Append('\'');
                    m_Node.Append(name.Name);
                    if (needQuoteOfName)
                        m_Node.Append('\'');
                }
                else if (sup.Type == SupbookType.DDELink)
                {
                    // DDE links print [n]! when saving. Otherwise they print the first two entries
                    // from GetLinkedData joined by '|' and followed by '!'. In this branch the
                    // item name is upper-cased and wrapped in apostrophes.
                    if (ProcessStation == FormulaConversionType.Save)
                    {
                        m_Node.Append('[');
                        m_Node.Append(ExportedSupbooks[itab]);
                        m_Node.Append(']');
                    }
                    else
                    {
                        string[] temp = sup.GetLinkedData();
                        m_Node.Append(temp[0]);
                        m_Node.Append("|");
                        m_Node.Append(temp[1]);
                    }
                    m_Node.Append("!");

                    ExternName name = (ExternName)sup.ExternNameList[(int)(externIndex - 1)];
                    m_Node.Append('\'');
                    m_Node.Append(name.Name.ToUpper());
                    m_Node.Append('\'');
                }
            }
        }

        /// <summary>
        /// Writes a defined-name reference into sb. pos points at a four-byte, 1-based index into
        /// m_Names. An index past the end of the list prints #NAME? instead of a name.
        /// </summary>
        internal virtual void GetName(StringBuilder sb, byte[] data, int pos)
        {
            int index = BitConverter.ToInt32(data, pos);
            // Stored indexes are 1-based; after subtracting one, 0 selects the first name.
            index -= 1;
            if (index >= m_Sheets.m_Names.Count)
            {
                sb.Append("#NAME?");
            }
            else
            {
                string name = m_Sheets.m_Names[index].Text;
                // When saving, names whose text is PERCENTILE.INC or ISFORMULA get the _xlfn.
                // prefix. This is the marker the file format uses for functions that are newer
                // than its base function set.
                if (IsSavingXlsx)
                {
                    switch (name)
                    {
                        case "PERCENTILE.INC":
                        case "ISFORMULA":
                            sb.Append("_xlfn.");
                            break;
                        default:
                            break;
                    }
                }
                sb.Append(name);
            }
        }

        /// <summary>
        /// Entry point for a cell. It reads cell.BinaryFormula, whose first four bytes hold the
        /// token length, and converts it relative to the cell's own row and column. A stream made
        /// of a single 0x1 or 0x2 token is handled here, because the token loop returns null for
        /// both of those types.
        /// </summary>
        internal string ConvertFormulaDataToString(Cell cell)
        {
            // Kept so that GetExtend can pass the cell on to the table reference converter.
            this.cell = cell;
            // Offset 4 is the first token, just past the four-byte length.
            int valueTypePos = 4;
            byte[] data = cell.BinaryFormula;
            // A length byte of 7 with a 0x1 token means this cell's formula is held by a header
            // cell, and the header's ExpFormula is converted instead. It is anchored at this
            // cell's row and column. refToCurrent, which makes 3D references resolve against the
            // anchor, is true only when the header is not part of an array formula.
            if (data[valueTypePos] == 1 && data[0] == 7)
            {
                //FormulaCell
                FormulaCell header = ((FormulaCell)cell.CellData.Value).GetHeader(cell.InCells);
                // With no header there is nothing to convert, and null is returned.
                if (header != null)
                {
                    return ConvertFormulaDataToString(-1, -1, ((FormulaCellExp)header).ExpFormula, cell.Row, cell.Column,
                        !header.IsInArrayFormula, false, -1);
                }
                return null;
            }
            // A 0x2 token marks a multiple-operation cell. Its text {=TABLE(row,col)} is built
            // from the header, and either input is left empty when its flag is not set. With only
            // a row input of B1, this gives {=TABLE(B1,)}.
            if (data[valueTypePos] == 2 && data[0] == 7)
            {
                //multiple operation
                FormulaCellRangeHeader header = ((FormulaCell)cell.CellData.Value).GetHeader(cell.InCells);
                if (header != null)
                {
                    FormulaCellTable multiOp = (FormulaCellTable)header;
                    StringBuilder formula = new StringBuilder();
                    formula.Append("{=TABLE(");
                    if (multiOp.IsRowInputed)
                        formula.Append(multiOp.RowInputCell);
                    formula.Append(",");
                    if (multiOp.IsColumnInputed)
                        formula.Append(multiOp.ColumnInputCell);
                    formula.Append(")}");
                    return formula.ToString();
                }
                return null;
            }
            else
            {
                //computed formula
                return ConvertFormulaDataToString(-1, -1, data, cell.Row, cell.Column, false, false, -1);
            }
        }


        /// <summary>
        /// Renders a parsed FormulaTree recursively into formula. Each node's Token bytes choose
        /// the case, Node holds the node's operator or function text, and Children holds its
        /// operands in left-to-right order. Unlike the flat loop, this path never returns null: an
        /// unhandled type simply adds no text. row and column anchor the relative-to-cell
        /// references, and refToCurrent is passed down to children without being read by any case
        /// here.
        /// </summary>
        internal void ConvertFormulaDataToString(StringBuilder formula, FormulaTree notation, int row, int column, bool refToCurrent)
        {
            int pos = 0;
            // Token holds only this node's bytes, so every offset read below counts from the type
            // byte at position 0.
            byte[] data = notation.Token;
            switch (data[pos])
            {
                default:
                    break;
                case 0x3:
                case 0x4:
                case 0x5:
                case 0x6:
                case 0x7:
                case 0x8:
                case 0x9:
                case 0xA:
                case 0xB:
                case 0xC:
                case 0xD:
                case 0xE:
                case 0xF:
                case 0x10:
                case 0x11: //binary operator
                    // A binary operator prints as the left operand, then the operator text, then
                    // the right operand, with no spaces or parentheses added. Grouping comes only
                    // from explicit 0x15 nodes.
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    formula.Append(notation.Node);
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[1], row, column, refToCurrent);
                    break;
                // Unary plus and minus come before their single operand, giving for example -A1.
                case 0x12: //+
                case 0x13: //-
                    formula.Append(notation.Node);
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    break;
                // Percent follows its operand, giving for example A1%.
                case 0x14: //percent
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    formula.Append(notation.Node);
                    break;
                case 0x15: //(
                    formula.Append("(");
                    ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[0], row, column, refToCurrent);
                    formula.Append(")");
                    break;
                case 0x16: //missing args
                    {
                        break;
                    }
                // String constant: a two-byte character count at offset 1, followed by UTF-16 text
                // at offset 3. Embedded double quotes are doubled, so the text He said "hi" prints
                // as "He said ""hi""". Any failure while reading, such as a count that runs past
                // the end of the token, is reported as an invalid-formula CellsException.
                case 0x17: //string const
                    {
                        try
                        {
                            pos += 1;
                            int len = BitConverter.ToUInt16(data, pos);
                            formula.Append("\"");
                            if (len > 0)
                            {
                                string value = Encoding.Unicode.GetString(data, pos + 2, 2 * len);
                                value = value.Replace("\"", "\"\"");
                                formula.Append(value);
                            }
                            formula.Append("\"");
                        }
                        catch
                        {
                            throw new CellsException(ExceptionType.Formula, "Invalid formula.");
                        }
                        break;
                    }
                // GetExtend moves pos past the token, but pos is not read again in this method;
                // only the returned text is used.
                case 0x18: //External Cell Reference, extend
                    {
                        string extend = GetExtend(data, ref pos, row, column, false);
                        formula.Append(extend);
                        break;
                    }
                // An attribute node that has both a name and children prints as a call,
                // Node(children...). Other attribute nodes write nothing.
                case 0x19: //AttrSpace
                    {
                        if (notation.Node != null && notation.Children.Count > 0)
                        {
                            formula.Append(notation.Node);
                            formula.Append("(");
                            for (int i = 0; i < notation.Children.Count; i++)
                                ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[i], row, column, refToCurrent);
                            formula.Append(")");
                        }
                        break;
                    }
                // The boolean value is the byte right after the type byte; any non-zero value
                // prints TRUE.
                case 0x1D: // bool
                    {
                        if (data[1] == 0)
                            formula.Append("FALSE");
                        else
                            formula.Append("TRUE");
                        break;
                    }
                // Integer constants are unsigned 16-bit values, so they range from 0 to 65535.
                case 0x1E: // int
                    {
                        ushort value = BitConverter.ToUInt16(data, 1);
                        formula.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((int)value));
                        break;
                    }
                // Values of 1E+21 and above, and values whose magnitude is at most 1E-21 (zero
                // included), are formatted with DoubleToStrG. Everything else goes through
                // NumberHelper.DoubleToAllPoints.
                case 0x1F: // double
                    {
                        double d1 = BitConverter.ToDouble(data, 1);
                        if (d1 >= 1E+21 || Math.Abs(d1) <= 1E-21)
                            formula.Append(Aspose.Cells.Internal.Porting.PalFormatter.DoubleToStrG(d1));
                        else
                            formula.Append(NumberHelper.DoubleToAllPoints(d1));
                        break;
                    }
                // Array constants take their values from Children[0], a jagged object array. Rows
                // are separated by ';' and values within a row by ','. A 2 by 2 array of the
                // strings a, b, c and d prints {a,b;c,d}. Null entries leave an empty slot between
                // separators, doubles go through DoubleToAllPoints, and any other value uses its
                // ToString.
                case 0x20: // array
                case 0x40:
                case 0x60:
                    {
                        object[][] array = notation.Children != null && notation.Children.Count != 0 ? (object[][])(notation.Children[0]) : null;
                        formula.Append('{');
                        for (int i = 0; i < array.Length; i++)
                        {
                            for (int j = 0; j < array[i].Length; j++)
                            {
                                if (array[i][j] != null)
                                {
                                    if (array[i][j] is double)
                                    {
                                        formula.Append(NumberHelper.DoubleToAllPoints((double)(array[i][j])));
                                    }
                                    else
                                    {
                                        formula.Append(array[i][j].ToString());
                                    }
                                }
                                if (j != array[i].Length - 1)
                                    formula.Append(',');
                            }
                            if (i != array.Length - 1)
                                formula.Append(';');
                        }
                        formula.Append('}');
                        pos += 8;
                        break;
                    }
                // A function call prints Node, '(', each child in order, then ')'. The children
                // are written back to back; this case inserts no commas between them.
                case 0x21: //func
                case 0x22:
                case 0x41://var func
                case 0x42:
                case 0x61:
                case 0x62:
                    {
                        formula.Append(notation.Node);
                        formula.Append("(");
                        for (int i = 0; i < notation.Children.Count; i++)
                        {
                            ConvertFormulaDataToString(formula, (FormulaTree)notation.Children[i], row, column, refToCurrent);
                        }
                        formula.Append(")");
                        break;
                    }
                // Name, cell and area nodes read their operand bytes starting at offset 1, just
                // past the type byte, using the same helpers as the flat loop.
                case 0x23: //name
                case 0x43:
                case 0x63:
                    {
                        GetName(formula, data, 1);
                        break;
                    }
                case 0x24: //cell (Ref)
                case 0x44:
                case 0x64:
                    {
                        GetCell(formula, data, 1);
                        break;
                    }
                case 0x25: //cell area
                case 0x45:
                case 0x65:
                    {
                        GetCellArea(formula, data, 1);
                        break;
                    }
                // These token families contribute no text in the tree form.
                case 0x26:
                case 0x46:
                case 0x66:
                    {
                        break;
                    }
                case 0x27:
                case 0x47:
                case 0x67:
                    {
                        break;
                    }
                case 0x28:
                case 0x48:
                case 0x68:
                    {
                        break;
                    }
                case 0x29:
                case 0x49:
                case 0x69:
                    {
                        break;
                    }
                case 0x2A://ref # error
                case 0x4A:
                case 0x6A:
                    {
                        formula.Append("#REF!");
                        break;
                    }
                // Relative-to-cell references resolve against the row and column passed in, so the
                // same node prints a different address for each anchoring cell.
                case 0x2C://ref cell deleted relative
                case 0x4C:
                case 0x6C:
                    {
                        GetRefCell(formula, data, 1, row, column);
                        break;
                    }
                case 0x2D://ref cell area deleted relative
                case 0x4D:
                case 0x6D:
                    {
                        GetRefCellArea(formula, data, 1, row, column);
                        break;
                    }
                // External names in tree form follow GetExName, with these differences. Add-in
                // names never get _XLL. Only SupbookType.External links are printed, and other
                // types write nothing. The prefix and '!' are written even when neither a number
                // nor a sheet is known. Sheet-scoped local names take the worksheet name directly
                // and quote it themselves.
                case 0x39: //name x
                case 0x59:
                case 0x79:
                    {
                        pos++;
                        int index = BitConverter.ToUInt16(data, pos);
                        ExternalSheet xti = m_Sheets.ExternSheets[index];
                        int itab = xti.SupbookIndex;
                        SupbookData sup = null;
                        if (m_Sheets.SupbookList != null && itab < m_Sheets.SupbookList.Count)
                        {
                            sup = m_Sheets.SupbookList[itab];
                            if (sup.IsInternal) sup = null;
                        }
                        pos += 2;
                        // Four-byte, 1-based index into either this workbook's names or the
                        // supbook's extern name list, depending on whether sup is null.
                        int externIndex = BitConverter.ToInt32(data, pos);//idx
                        if (sup == null)
                        {
                            Name name = m_Sheets.m_Names[externIndex - 1];
                            if (name.SheetIndex == 0)
                                formula.Append(name.Text);
                            else
                            {
                                // SheetIndex is 1-based here, so 1 means the first worksheet. The
                                // name is quoted when it contains a space, '-' or '&', is numeric,
                                // or passes XlsxFormulaHelper2.CheckCellRowColumnName. For
                                // example, a sheet named 123 gives '123'!Total.
                                string sheetName = m_Sheets[name.SheetIndex - 1].Name;
                                if (sheetName.IndexOf(' ') != -1 || sheetName.IndexOf('-') != -1 || sheetName.IndexOf('&') != -1 || NumberHelper.IsNumber(sheetName)
                                    || XlsxFormulaHelper2.CheckCellRowColumnName(sheetName))
                                    sheetName = "'" + sheetName + "'";
                                formula.Append(sheetName + "!" + name.Text);
                            }
                        }
                        else
                        {
                            if (sup.IsAddIn)
                            {
                                ExternName name = (ExternName)sup.ExternNameList[externIndex - 1];
                                formula.Append(name.Name.ToUpper());
                            }
                            else if (sup.Type == SupbookType.External)// link to external(file name in List(1))
                            {
                                string sheet = null;
                                if (sup.SheetNamesList != null)
                                {
                                    int i = xti.FirstSheet;
                                    if (i >= 0 && i < sup.SheetNamesList.Length)
                                    {
                                        sheet = sup.SheetNamesList[i];
                                    }
                                }
                                // Save mode prints [n] from ExportedSupbooks followed by the
                                // sheet, with the whole prefix wrapped in apostrophes when the
                                // sheet name needs quoting.
                                if (ProcessStation == FormulaConversionType.Save)
                                {
                                    bool needQuote = sheet != null && InternalHelper.NeedQuote(sheet);
                                    if (needQuote)
                                        formula.Append('\'');
                                    formula.Append('[');
                                    formula.Append(ExportedSupbooks[itab]);
                                    formula.Append(']');
                                    if (sheet != null)
                                    {
                                        formula.Append(sheet);
                                    }
                                    if (needQuote)
                                        formula.Append('\'');
                                }
                                else
                                {
                                    // Outside save mode the URL is used, with apostrophes doubled,
                                    // and the whole prefix is wrapped in apostrophes:
                                    // '[Book2.xlsx]Data' with a sheet and 'Book2.xlsx' without
                                    // one. The external name that follows is upper-cased.
                                    formula.Append('\'');
                                    if (sheet != null)
                                    {
                                        formula.Append('[');
                                    }
                                    formula.Append(sup.URL != null ? sup.URL.Replace("'", "''") : sup.URL);
                                    if (sheet != null)
                                    {
                                        formula.Append(']');
                                        formula.Append(sheet);
                                    }
                                    formula.Append('\'');
                                }
                                formula.Append("!");
                                ExternName name = (ExternName)sup.ExternNameList[externIndex - 1];
                                formula.Append(name.Name.ToUpper());
                            }
                            else if (sup.Type == SupbookType.DDELink)
                            {
                                if (ProcessStation == FormulaConversionType.Save)
                                {
                                    formula.Append('[');
                                    formula.Append(ExportedSupbooks[itab]);
                                    formula.Append(']');
                                }
                                else
                                {
                                    string[] temp = sup.GetLinkedData();
                                    formula.Append(temp[0]);
                                    formula.Append("|");
                                    formula.Append(temp[1]);
                                }
                                formula.Append("!");
                                ExternName name = (ExternName)sup.ExternNameList[externIndex - 1];
                                formula.Append('\'');
                                formula.Append(name.Name.ToUpper());
                                formula.Append('\'');
                            }
                            else
                            {
                                break;
                            }
                        }
                        pos += 4;
                        break;
                    }
                // 3D cell reference: a two-byte extern sheet index at offset 1, then the six-byte
                // cell at offset 3. A sheet name starting with '#' is an error marker such as
                // "#REF". It becomes #REF! once the '!' is appended, and the cell part is skipped.
                // Unlike the flat loop, the cell is always printed as stored, never relative to
                // row and column.
                case 0x3A: //ref 3d x
                case 0x5A:
                case 0x7A:
                    {
                        pos++;
                        int index = BitConverter.ToUInt16(data, pos);
                        string sheetName = FormulaHelper.GetSheetName(index, m_Sheets, ProcessStation, ExportedSupbooks);
                        formula.Append(sheetName);
                        formula.Append('!');
                        if (sheetName[0] != '#')
                        {
                            pos += 2;
                            GetCell(formula, data, pos);
                            pos += 4;
                        }
                        else
                        {
                            pos += 6;
                        }
                        break;
                    }
                // 3D area: the same structure, with a twelve-byte area after the sheet index.
                case 0x3B: //area 3d x
                case 0x5B:
                case 0x7B:
                    {
                        pos++;
                        int index = BitConverter.ToUInt16(data, pos);
                        string sheetName = FormulaHelper.GetSheetName(index, m_Sheets, ProcessStation, ExportedSupbooks);
                        formula.Append(sheetName);
                        formula.Append('!');
                        if (sheetName[0] != '#')
                        {
                            pos += 2;
                            GetCellArea(formula, data, pos);
                            pos += 8;
                        }
                        else
                        {
                            pos += 10;
                        }
                        break;
                    }
                // Deleted 3D references print only #REF!. The sheet name that the flat loop keeps
                // is dropped here.
                case 0x3C: //ref3d x REF!
                case 0x5C:
                case 0x7C:
                case 0x3D: //area 3d x REF!
                case 0x5D:
                case 0x7D:
                    {
                        formula.Append("#REF!");
                        break;
                    }
                // An error constant maps its one-byte code to text through
                // FormulaNodeError.GetErrorString.
                case 0x1C: //error
                    pos++;
                    formula.Append(FormulaNodeError.GetErrorString(data[pos]));
                    pos++;
                    break;
            }
        }

        /// <summary>
        /// Converts a flat postfix token stream into formula text that starts with '='. pos0 and
        /// size choose the byte range. row and column anchor relative-to-cell references, and
        /// refToCurrent makes 3D references relative to that cell too. isPivotSource is passed on
        /// to table references. extSheetIndex, unless it is -1, names the extern sheet whose
        /// references print without a sheet prefix. The method returns null as soon as it meets a
        /// token type it does not handle.
        /// </summary>
        internal string ConvertFormulaDataToString(int pos0, int size, byte[] data0, int row, int column,
            bool refToCurrent, bool isPivotSource, int extSheetIndex)
        {
            int locPos = pos0;
            this.data = data0;
            int dataLength = this.data.Length;
            // There are three layouts. With an explicit size, the tokens run from pos0 for size
            // bytes and the extra block starts four bytes after them. With pos0 set to -1, a
            // four-byte length prefix comes first: a length of 7 puts the tokens at offsets 4
            // through 10 and the extra block at 15. Otherwise the tokens run from pos0 to the end
            // of the array, and there is no extra block.
            if (size != -1)
            {
                m_Length = size;
                m_ArrayPos = locPos + size + 4;
                dataLength = locPos + size;//start + length
            }
            else if (locPos == -1)
            {
                locPos = 4;
                m_Length = BitConverter.ToInt32(data, 0);
                m_ArrayPos = locPos + m_Length + 4;
                dataLength = locPos + m_Length;
            }
            else
            {
                m_Length = 0;
                m_ArrayPos = 0;
                dataLength = data.Length;
            }
            int arrayHead = this.m_ArrayPos;

            // posList is a stack of start offsets in m_Node, one for each operand that has not
            // been consumed yet. Each operand token pushes the current length before writing its
            // text. Operators and functions then insert their text at recorded offsets and pop the
            // entries they consume, so the top entry always marks where the most recent complete
            // operand begins.
            m_Node = new System.Text.StringBuilder(256);
            // sNum and rval are scratch strings shared by the string case and the 3D reference
            // cases.
            int valPos = 0; string sNum, rval;
            System.Collections.ArrayList posList = new System.Collections.ArrayList();
            // Every case must advance locPos by the exact size of its token. A wrong size shifts
            // the reading of every later token.
            while (locPos < dataLength)
            {
                switch (data[locPos])
                {
                    // An unknown token type abandons the conversion and returns null for the whole
                    // formula. 0x1 and 0x2 do the same here, because the cell entry point turns
                    // those forms into text itself.
                    default:
                        return null;
                    case 0x1: //formula array or condition formatting array
                    case 0x2: //name defined array
                        return null;
                    // Binary operator. The right operand starts at the top offset, so inserting
                    // the operator there places it between the two operands. Popping leaves the
                    // left operand's offset on top, and that offset now marks the start of the
                    // combined expression. Example for the tokens A1, 2, plus: m_Node A12 with
                    // stack [0,2] becomes A1+2 with stack [0].
                    case 0x3: // plus
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '+');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0x4: // minus
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '-');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0x5: // multiply
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '*');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0x6: // divide
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '/');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0x7: // power
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '^');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0x8: // stringjoin
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '&');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0x9: //lt
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '<');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0xa://le
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, "<=");
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0xb: //eq    
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '=');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0xc://ge
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, ">=");
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0xd://gt
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, '>');
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0xe://ne
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, "<>");
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    // Intersection is written as a single space and union as a comma. Both are
                    // inserted exactly like the arithmetic operators, so A1:B5 and B2:C3 intersect
                    // as A1:B5 B2:C3.
                    case 0xf: //intersect
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, " ");
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    case 0x10: //union
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, ",");
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    // The range operator joins two reference operands with ':' when they arrive as
                    // separate tokens.
                    case 0x11: // range
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, ":");
                        posList.RemoveAt(posList.Count - 1);
                        locPos += 1;
                        break;
                    // Unary plus and minus insert before the top operand without popping, because
                    // they consume one operand and produce one: stack [0] over A1 becomes -A1 with
                    // the stack still [0].
                    case 0x12: // plus, value
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, "+");
                        locPos += 1;
                        break;
                    case 0x13: //neg
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, "-");
                        locPos += 1;
                        break;
                    // Percent is appended rather than inserted, because the operand it applies to
                    // is the last one written and so ends at the current end of m_Node.
                    case 0x14: // percent
                        m_Node.Append("%");
                        locPos += 1;
                        break;
                    // Parentheses wrap the top operand in place, with '(' at its start and ')' at
                    // the end. The stack is unchanged because the operand only grows.
                    case 0x15: // (parenthese)
                        valPos = (int)posList[posList.Count - 1];
                        m_Node.Insert(valPos, "(");
                        m_Node.Append(")");
                        locPos += 1;
                        break;
                    // A missing argument pushes an offset but writes nothing, which makes an empty
                    // operand that later commas surround. For ROUND with a missing first argument
                    // and 2: the stack [0,0] over 2 becomes ROUND(,2), and then the closing
                    // parenthesis is added.
                    case 0x16: //missing
                        posList.Add(m_Node.Length);
                        locPos++;
                        break;
                    // The token is 3 + 2*len bytes: the type byte, a two-byte character count,
                    // then UTF-16 text. Embedded quotes are doubled. Any read failure is rethrown
                    // as an invalid-formula CellsException.
                    case 0x17: // string, double quote should be escaped(double)
                        {
                            try
                            {
                                locPos += 1;
                                int len = BitConverter.ToUInt16(data, locPos);
                                posList.Add(m_Node.Length);
                                m_Node.Append("\"");
                                if (len > 0)
                                {
                                    sNum = Encoding.Unicode.GetString(data, locPos + 2, 2 * len);
                                    sNum = sNum.Replace("\"", "\"\"");
                                    m_Node.Append(sNum);
                                }
                                m_Node.Append("\"");
                                locPos += 2 * len + 2;
                            }
                            catch
                            {
                                throw new CellsException(ExceptionType.Formula, "Invalid formula.");
                            }
                            break;
                        }
                    // GetExtend reads the container type and moves locPos past the whole token
                    // itself. The offset is pushed before the returned text is appended.
                    case 0x18:// External 
                        {
                            string extend = GetExtend(data, ref locPos, row, column, isPivotSource);
                            posList.Add(m_Node.Length);
                            m_Node.Append(extend);//external name
                            break;
                        }
                    // Attribute tokens mostly write nothing. GetAttr returns the position after
                    // the token, and a SUM attribute wraps the top operand in place.
                    case 0x19: //AttrSpace
                        locPos += 1;
                        locPos = GetAttr(data, locPos, posList);
                        break;
                    // The boolean token is 2 bytes: the type byte and a value byte, where any
                    // non-zero value prints TRUE.
                    case 0x1D: //bool
                        locPos++;
                        posList.Add(m_Node.Length);
                        if (data[locPos] == 0)
                            m_Node.Append("FALSE");
                        else
                            m_Node.Append("TRUE");
                        locPos += 1;
                        break;
                    // The integer token is 3 bytes: the type byte plus an unsigned 16-bit value
                    // from 0 to 65535.
                    case 0x1E: //int (not include 0x1F) could displayed in int formatting
                        {
                            ushort iNum = BitConverter.ToUInt16(data, locPos + 1);
                            posList.Add(m_Node.Length);
                            m_Node.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((int)iNum));
                            locPos += 3;
                            break;
                        }
                    // The double token is 9 bytes. Values of 1E+21 and above, and values whose
                    // magnitude is at most 1E-21 (zero included), are formatted with DoubleToStrG.
                    // Everything else goes through NumberHelper.DoubleToAllPoints.
                    case 0x1F: //double ptg
                        {
                            double dbl = BitConverter.ToDouble(data, locPos + 1);
                            posList.Add(m_Node.Length);
                            if (dbl >= 1E+21 || Math.Abs(dbl) <= 1E-21)
                                m_Node.Append(Aspose.Cells.Internal.Porting.PalFormatter.DoubleToStrG(dbl));
                            else
                                m_Node.Append(NumberHelper.DoubleToAllPoints(dbl));
                            locPos += 9;
                            break;
                        }
                    // The array's values are not inside the token. GetArrayData reads them from
                    // the extra block at m_ArrayPos, and the 15-byte token itself is stepped over.
                    case 0x20://array
                    case 0x40:
                    case 0x60:
                        {
                            GetArrayData(data, posList);
                            locPos += 15;
                            break;
                        }
                    // Fixed-argument function: a two-byte function index after the type byte, 3
                    // bytes in all. GetFixFunction knows each function's operand count from its
                    // index.
                    case 0x21: //fix func
                    case 0x41: //reference
                    case 0x61: //value
                        locPos += 1;
                        GetFixFunction(data, locPos, posList);
                        locPos += 2;
                        break;
                    // Variable-argument function: a one-byte argument count, then a two-byte
                    // function index, 4 bytes in all.
                    case 0x22: //var func
                    case 0x42:
                    case 0x62:
                        locPos += 1;
                        GetVarFunction(data, locPos, posList);
                        locPos += 3;
                        break;
                    // Defined name: a four-byte index after the type byte, 5 bytes in all.
                    case 0x23: //name
                    case 0x43:
                    case 0x63:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        GetName(m_Node, data, locPos);
                        locPos += 4;
                        break;
                    // Cell reference: a four-byte row and a two-byte column carrying the flags, 7
                    // bytes in all. The stored row and column are printed as they are, not shifted
                    // by the anchoring cell.
                    case 0x24: //ref cell value
                    case 0x44:
                    case 0x64:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        GetCell(m_Node, data, locPos);
                        locPos += 6;
                        break;
                    // Area: two four-byte rows, then two two-byte columns, 13 bytes in all.
                    case 0x25: //area value
                    case 0x45:
                    case 0x65:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        GetCellArea(m_Node, data, locPos);
                        locPos += 12;
                        break;
                    // These four token families are stepped over without writing text or pushing
                    // an offset. They take 7 bytes for 0x26, 0x27 and 0x28, and 3 bytes for 0x29.
                    case 0x26:
                    case 0x46:
                    case 0x66:
                        locPos += 7;
                        break;
                    case 0x27:
                    case 0x47:
                    case 0x67:
                        locPos += 7;
                        break;
                    case 0x28:
                    case 0x48:
                    case 0x68:
                        locPos += 7;
                        break;
                    case 0x29:
                    case 0x49:
                    case 0x69:
                        locPos += 3;
                        break;
                    // Reference errors keep their full size, 7 bytes for a cell and 13 for an
                    // area, so the following tokens stay aligned. They print #REF! as an operand
                    // of their own.
                    case 0x2A://ref # error
                    case 0x4A:
                    case 0x6A:
                        posList.Add(m_Node.Length);
                        m_Node.Append("#REF!");
                        locPos += 7;
                        break;
                    case 0x2B://area # error
                    case 0x4B:
                    case 0x6B:
                        posList.Add(m_Node.Length);
                        m_Node.Append("#REF!");
                        locPos += 13;
                        break;
                    // Relative-to-cell references resolve against row and column, so the same
                    // token prints a different address for each anchoring cell.
                    case 0x2C://ref cell deleted relative
                    case 0x4C:
                    case 0x6C:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        GetRefCell(m_Node, data, locPos, row, column);
                        locPos += 6;
                        break;
                    case 0x2D://area cell ref deleted rel
                    case 0x4D:
                    case 0x6D:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        GetRefCellArea(m_Node, data, locPos, row, column);
                        locPos += 12;
                        break;
                    // External name: a two-byte extern sheet index plus a four-byte name index, 7
                    // bytes in all. GetExName writes the text.
                    case 0x39: //name x external
                    case 0x59:
                    case 0x79:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        GetExName(m_Node, data, locPos);
                        locPos += 6;
                        break;
                    // 3D cell reference: 9 bytes in all, on both the normal path (1 + 2 + 6) and
                    // the error-sheet path (1 + 8).
                    case 0x3A: //ref 3d x
                    case 0x5A:
                    case 0x7A:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        // When the extern sheet index equals extSheetIndex, the sheet prefix is
                        // omitted and the reference prints as if it were local. A value of -1
                        // always keeps the prefix.
                        if (extSheetIndex == -1 || (extSheetIndex != BitConverter.ToInt16(data, locPos)))
                        {
                            rval = GetSheetName(locPos);
                            m_Node.Append(rval);
                            m_Node.Append('!');
                        }
                        else
                        {
                            rval = "";
                        }
                        // An empty rval means the prefix was left out on purpose, not that an
                        // error occurred. Only a sheet name that starts with '#' skips the cell
                        // part.
                        if (rval.Length == 0 || rval[0] != '#')
                        {
                            locPos += 2;
                            // refToCurrent makes the stored row and column resolve against the
                            // anchoring cell, as the 0x2C token does.
                            if (refToCurrent)
                            {
                                GetRefCell(m_Node, data, locPos, row, column);
                            }
                            else
                            {
                                GetCell(m_Node, data, locPos);
                            }
                            locPos += 6;
                        }
                        else
                        {
                            locPos += 8;
                        }
                        break;
                    // 3D area: 15 bytes in all on either path, 1 + 2 + 12 or 1 + 14.
                    case 0x3B: //area 3d x
                    case 0x5B:
                    case 0x7B:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        if (extSheetIndex == -1 || (extSheetIndex != BitConverter.ToInt16(data, locPos)))
                        {
                            rval = GetSheetName(locPos);
                            m_Node.Append(rval);
                            m_Node.Append('!');
                        }
                        else
                        {
                            rval = "";
                        }
                        if (rval.Length == 0 || rval[0] != '#')
                        {
                            locPos += 2;
                            if (refToCurrent)
                            {
                                GetRefCellArea(m_Node, data, locPos, row, column);
                            }
                            else
                            {
                                GetCellArea(m_Node, data, locPos);
                            }
                            locPos += 12;
                        }
                        else
                        {
                            locPos += 14;
                        }
                        break;
                    // Deleted 3D cell reference, 9 bytes. It prints the sheet name followed by
                    // !#REF!, as in Sheet1!#REF!. When the sheet name is itself an error marker,
                    // it prints just that name followed by '!'.
                    case 0x3C: //ref3d x REF! (not appear in printing range!)
                    case 0x5C:
                    case 0x7C:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        rval = GetSheetName(locPos);
                        m_Node.Append(rval);
                        if (rval[0] != '#')
                        {
                            m_Node.Append("!#REF!");
                        }
                        else
                        {
                            m_Node.Append('!');
                        }
                        locPos += 8;
                        break;
                    // Deleted 3D area, 15 bytes, printed the same way. A null or empty sheet name
                    // gives a bare #REF!.
                    case 0x3D: //area 3d x REF!
                    case 0x5D:
                    case 0x7D:
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        rval = GetSheetName(locPos);
                        if (string.IsNullOrEmpty(rval))
                        {
                            m_Node.Append("#REF!");
                        }
                        else
                        {
                            m_Node.Append(rval);
                            if (rval[0] != '#')
                            {
                                m_Node.Append("!#REF!");
                            }
                            else
                            {
                                m_Node.Append('!');
                            }
                        }
                        locPos += 14;
                        break;
                    // Error constant: the type byte plus one error-code byte.
                    case 0x1C://error
                        posList.Add(m_Node.Length);
                        locPos += 1;
                        m_Node.Append(FormulaNodeError.GetErrorString(data[locPos]));
                        locPos += 1;
                        break;
                }
            }
            // The leading '=' is added last, so that every offset recorded in posList stays valid
            // while the tokens are processed.
            m_Node.Insert(0, '=');
            posList = null;
            return m_Node.ToString();
        }
        /// <summary>
        /// Reads the two-byte extern sheet index at pos in the current data array and resolves it
        /// through FormulaHelper.GetSheetName, passing the conversion mode and ExportedSupbooks
        /// along.
        /// </summary>
        internal virtual string GetSheetName(int pos)
        {
            int index = BitConverter.ToUInt16(data, pos);
            return FormulaHelper.GetSheetName(index, m_Sheets, ProcessStation, ExportedSupbooks);
        }

        /// <summary>
        /// Converts an extended token. data[pos+1] is the container type: 0x19 is a table
        /// reference, 0x1D a pivot field reference, and anything else prints #REF!. pos is passed
        /// by reference and left just after the token so the caller's loop can continue. The token
        /// takes 14 bytes for a table reference, 6 for a pivot field and 1 for an unknown
        /// container.
        /// </summary>
        string GetExtend(byte[] data, ref int pos, int currentRow, int currentColumn, bool isPivotSource)
        {
            switch (data[pos + 1])//container value
            {
                case 0x19://list
                    {
                        // The table converter may read further data from the block at m_ArrayPos
                        // and returns the updated offset. Storing that offset makes later array
                        // constants start after it.
                        int offset = m_ArrayPos;
                        string s= Tables.TableFormulaHelper.ToString(m_Sheets, cell, data, pos, currentRow, currentColumn,
                            ProcessStation, isPivotSource, ExportedSupbooks, ref offset);
                        m_ArrayPos = offset;
                        // The token itself is 14 bytes; anything longer was read through the
                        // extra-block offset above.
                        pos += 14;
                        return s;
                    }
                case 0x1D:
                    {
                        // A pivot reference carries a four-byte field index, so the token is 6
                        // bytes. The text comes from the workbook's current pivot object. A
                        // calculated item formats the field for save or display mode, and a pivot
                        // cache formats it directly. With neither, #REF! is returned.
                        int fldIndex = BitConverter.ToInt32(data, pos + 2);
                        pos += 6;

                        if (m_Sheets.CurrentPivotCacheObject != null)
                        {
                            if (m_Sheets.CurrentPivotCacheObject is Pivot.PivotCalculatedItem)
                            {
                                var pItem = (Pivot.PivotCalculatedItem)m_Sheets.CurrentPivotCacheObject;
                                string ss = pItem.ToSxNameFormula(fldIndex, ProcessStation == FormulaConversionType.Save);
                                return ss;
                            }
                            if (m_Sheets.CurrentPivotCacheObject is Pivot.PivotCache)
                            {
                                var pCache = (Pivot.PivotCache)m_Sheets.CurrentPivotCacheObject;
                                string s = pCache.GetSxNameFormula(fldIndex);
                                return s;
                            }
                        }
                        return "#REF!";
                    }
            }
            // An unknown container consumes only the type byte.
            pos += 1;
            return "#REF!";//invalid container
        }

        /// <summary>
        /// Writes an array constant from the extra block at m_ArrayPos: a four-byte row count, a
        /// four-byte column count, then each value preceded by a one-byte type tag. Columns are
        /// separated by ',' and rows by ';'. One row of the strings a and b prints {"a","b"}, and
        /// two rows holding TRUE and FALSE print {TRUE;FALSE}.
        /// </summary>
        void GetArrayData(byte[] data, ArrayList posList)
        {
            posList.Add(m_Node.Length);
            m_Node.Append('{');
            int rows = BitConverter.ToInt32(data, m_ArrayPos);
            m_ArrayPos += 4;
            int columns = BitConverter.ToInt32(data, m_ArrayPos);
            m_ArrayPos += 4;
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    // Value tags: 0x0 is a double (8 bytes of data), 0x1 a string, 0x2 a boolean
                    // and 0x4 an error.
                    switch (data[m_ArrayPos])
                    {
                        case 0x0:
                            //double
                            m_ArrayPos++;
                            double num = BitConverter.ToDouble(data, m_ArrayPos);
                            m_Node.Append(Aspose.Cells.Internal.Porting.PalFormatter.DoubleToStrG(num));
                            m_ArrayPos += 8;
                            if (c != columns - 1)
                                m_Node.Append(',');
                            break;
                        case 0x1:
                            //string
                            m_ArrayPos++;
                            // A string stores a two-byte character count followed by UTF-16 data,
                            // and quotes inside it are doubled. An empty string takes just the two
                            // count bytes and prints as two quote characters.
                            int len = BitConverter.ToUInt16(data, m_ArrayPos);
                            m_Node.Append("\"");
                            if (len != 0)
                            {
                                string s = Encoding.Unicode.GetString(data, m_ArrayPos + 2, len * 2);
                                m_ArrayPos += 2 + len * 2;
                                if (!String.IsNullOrEmpty(s))
                                {
                                    s = s.Replace("\"", "\"\"");
                                }
                                m_Node.Append(s);
                            }
                            else
                            {
                                m_ArrayPos += 2;
                            }
                            m_Node.Append("\"");
                            if (c != columns - 1)
                                m_Node.Append(',');
                            break;
                        case 0x2:
                            // A boolean entry uses the byte after the tag, where only 1 means
                            // TRUE; the entry is 2 bytes.
                            m_Node.Append((data[m_ArrayPos + 1] == 1) ? "TRUE" : "FALSE");
                            if (c != columns - 1)
                                m_Node.Append(',');
                            m_ArrayPos += 2;
                            break;
                        case 0x4:
                            // An error entry reads its code from the byte after the tag and
                            // occupies 5 bytes in total.
                            m_Node.Append(FormulaNodeError.GetErrorString(data[m_ArrayPos + 1]));
                            if (c != columns - 1)
                                m_Node.Append(',');
                            m_ArrayPos += 5;
                            break;
                    }
                }
                if (r != rows - 1)
                {
                    m_Node.Append(';');
                }
            }
            m_Node.Append('}');
        }

        /// <summary>
        /// Handles an attribute token. pos points at the attribute type byte, just after the token
        /// type, and the return value is where the next token starts.
        /// </summary>
        int GetAttr(byte[] data, int pos, ArrayList posList)
        {
            switch (data[pos])
            {
                // 0x10 wraps the most recent operand in SUM( and ), so A1:A5 becomes SUM(A1:A5).
                // The stack is unchanged because the result starts where the operand did. This
                // attribute takes 3 bytes.
                case 0x10:
                    int functionPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(functionPos, "SUM(");
                    m_Node.Append(")");
                    pos += 3;
                    break;
                // 0x04: after the 3 fixed bytes, the 16-bit value found at the new position is
                // added to it, stepping over that many further bytes.
                case 0x04:
                    pos += 3;
                    ushort temp = BitConverter.ToUInt16(data, pos);
                    pos += temp;
                    break;
                // Any other attribute takes 3 bytes and writes nothing.
                default:
                    pos += 3;
                    break;
            }
            return pos;
        }

        /// <summary>
        /// Writes an area from its stored coordinates: rows at pos and pos + 4, columns at pos + 8
        /// and pos + 10, and each column's flag byte at pos + 9 and pos + 11. A clear flag bit adds
        /// '$': 0x40 for the column and 0x80 for the row.
        /// </summary>
        void GetCellArea(StringBuilder sb, byte[] data, int pos)
        {
            int row = BitConverter.ToInt32(data, pos);
            int row2 = BitConverter.ToInt32(data, pos + 4);
            // GetColumn reads the two-byte column field. Its high byte also holds the flags, which
            // are read separately below.
            int col = XlsxFormulaHelper2007.GetColumn(data, pos + 8);
            int col2 = XlsxFormulaHelper2007.GetColumn(data, pos + 10);
            byte option = 0;
            // Rows 0 to 1048575 cover every row of the 1,048,576-row grid, so the area prints in
            // column-only form, such as $A:$C. This check runs first, so a range covering the
            // whole sheet prints as columns A through XFD.
            if (row == 0 && row2 == 1048575)
            {
                option = data[pos + 9];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col);
                sb.Append(":");
                option = data[pos + 11];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col2);
            }
            else if (col == 0 && col2 == 16383)
            {
                option = data[pos + 9];
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row + 1));
                sb.Append(":");
                option = data[pos + 11];
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row2 + 1));
            }
            else
            {
                // Otherwise both corners print in full. Rows are stored 0-based, so row 0 prints
                // as 1.
                option = data[pos + 9];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col);
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row + 1));
                sb.Append(":");
                option = data[pos + 11];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col2);
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row2 + 1));
            }
        }

        /// <summary>
        /// Same layout and the same three output forms as GetCellArea. The difference is that each
        /// corner's row and column are resolved against currentRow and currentColumn by
        /// XlsxFormulaHelper2007, using that corner's own flag byte.
        /// </summary>
        void GetRefCellArea(StringBuilder sb, byte[] data, int pos, int currentRow, int currentColumn)
        {
            byte option = data[pos + 9];
            byte option2 = data[pos + 11];
            // Each corner uses its own flag byte, so one corner can be relative while the other is
            // absolute, as in $A1:B$2.
            int row = XlsxFormulaHelper2007.GetRefRow(data, pos, currentRow, option);
            int row2 = XlsxFormulaHelper2007.GetRefRow(data, pos + 4, currentRow, option2);
            int col = XlsxFormulaHelper2007.GetRefColumn(data, pos + 8, currentColumn, option);
            int col2 = XlsxFormulaHelper2007.GetRefColumn(data, pos + 10, currentColumn, option2);
            // The whole-row and whole-column checks test the resolved values, so a relative area
            // prints in short form only when it resolves to the full grid extent.
            if (row == 0 && row2 == 1048575)
            {
                option = data[pos + 9];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col);
                sb.Append(":");
                option = data[pos + 11];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col2);
            }
            else if (col == 0 && col2 == 16383)
            {
                option = data[pos + 9];
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row + 1));
                sb.Append(":");
                option = data[pos + 11];
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row2 + 1));
            }
            else
            {
                option = data[pos + 9];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col);
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row + 1));
                sb.Append(":");
                option = data[pos + 11];
                if ((option & 0x40) == 0) sb.Append("$");
                CellsHelper.ColumnIndexToName(sb, col2);
                if ((option & 0x80) == 0) sb.Append("$");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row2 + 1));
            }
        }

        /// <summary>
        /// Cell counterpart of GetRefCellArea. The row at pos and the column at pos + 4 are
        /// resolved against the current cell using the flag byte at pos + 5, then printed with a
        /// '$' for each clear flag bit.
        /// </summary>
        void GetRefCell(StringBuilder result, byte[] data, int pos, int currentRow, int currentColumn)
        {
            byte option = data[pos + 5];
            int row = XlsxFormulaHelper2007.GetRefRow(data, pos, currentRow, option);
            int col = XlsxFormulaHelper2007.GetRefColumn(data, pos + 4, currentColumn, option);
            if ((option & 0x40) == 0) result.Append('$');
            CellsHelper.ColumnIndexToName(result, col);
            if ((option & 0x80) == 0) result.Append('$');
            result.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row + 1));
        }

        /// <summary>
        /// Prints the stored cell as it is; the flag byte at pos + 5 only controls the '$' marks.
        /// Row 4 and column 2 print as C5 when both flag bits are set, and as $C$5 when both are
        /// clear. bRelCol and bRelRow are true exactly when the matching '$' is written.
        /// </summary>
        void GetCell(StringBuilder sb, byte[] data, int pos)
        {
            int row = BitConverter.ToInt32(data, pos);
            int col = XlsxFormulaHelper2007.GetColumn(data, pos + 4);
            bool bRelRow = true, bRelCol = true;
            byte option = data[pos + 5];
            if ((option & 0x40) != 0)
                bRelCol = false;
            if ((option & 0x80) != 0)
                bRelRow = false;
            if (bRelCol) sb.Append("$");
            CellsHelper.ColumnIndexToName(sb, col);
            if (bRelRow) sb.Append("$");
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row + 1));
        }

        /// <summary>
        /// Writes a call to a user-defined or add-in function. data[pos] is the argument count
        /// including the function name, which is the operand pushed first, so paramCount is the
        /// real number of arguments. Commas are inserted from the rightmost argument leftward so
        /// that offsets still to be used stay valid. Then '(' goes before the first argument, and
        /// the argument entries are popped, leaving the name's entry as the start of the call.
        /// </summary>
        void GetUserFunction(byte[] data, int pos, ArrayList posList)
        {
            int valPos;
            int paramCount = data[pos] - 1;//param count
            for (int i = 1; i < paramCount; i++)
            {
                valPos = (int)posList[posList.Count - i];
                m_Node.Insert(valPos, ',');
            }
            if (paramCount > 0)
            {
                int paramIndex = posList.Count - paramCount;
                valPos = (int)posList[paramIndex];
                m_Node.Insert(valPos, "(");
                posList.RemoveRange(paramIndex, paramCount);
                // Outside save mode, a leading _xlfn. on the function name is removed. Example:
                // name _xlfn.CONCAT with A1 and B1, stack [0,12,14]. The comma and '(' give
                // _xlfn.CONCAT(A1,B1, stack [0]. Removing the six prefix characters and closing
                // gives CONCAT(A1,B1).
                if (paramIndex > 0 && ProcessStation != FormulaConversionType.Save)
                {
                    int valPos0 = (int)posList[paramIndex - 1];
                    // valPos0 + 6 < valPos makes sure the name is longer than the six-character
                    // prefix before its characters are compared. OR-ing with 0x20 lower-cases
                    // ASCII letters, so XLFN and xlfn both match.
                    if ((valPos0 + 6 < valPos) &&
                        m_Node[valPos0] == '_'
                        && m_Node[valPos0 + 5] == '.'
                        && (m_Node[valPos0 + 1] | 0x20) == 'x'
                        && (m_Node[valPos0 + 2] | 0x20) == 'l'
                        && (m_Node[valPos0 + 3] | 0x20) == 'f'
                        && (m_Node[valPos0 + 4] | 0x20) == 'n')
                    {
                        m_Node.Remove(valPos0, 6);
                    }
                }
            }
            else
            {
                // With no arguments, '(' goes straight after the name, giving NAME().
                m_Node.Append('(');
            }
            m_Node.Append(")");
        }

        /// <summary>
        /// Wraps the last paramCount operands as function( ... ): commas go in from the right, then
        /// the name and '(' go at the first argument's offset. Removing paramCount - 1 entries
        /// leaves the first argument's offset on top to stand for the whole call. The closing ')'
        /// is added by the caller, GetFixFunction.
        /// </summary>
        void GetFunction(string function, int paramCount, ArrayList posList)
        {
            int paramPos = 0;
            for (int j = 1; j < paramCount; j++)//param
            {
                paramPos = (int)posList[posList.Count - j];
                m_Node.Insert(paramPos, ',');
            }
            int pi = posList.Count - paramCount;
            // With a paramCount of 0, pi equals the stack size. The current end is then pushed, so
            // the empty call becomes an operand of its own.
            if (pi < posList.Count)
                paramPos = (int)posList[pi];
            else
            {
                paramPos = m_Node.Length;
                posList.Add(paramPos);
            }
            m_Node.Insert(paramPos, function + "(");
            if (paramCount - 1 > 0)
            {
                posList.RemoveRange(posList.Count - paramCount + 1, paramCount - 1);
            }
        }

        /// <summary>
        /// Writes a variable-argument built-in call. data[pos] is the argument count, and the
        /// two-byte index at pos + 1 picks the function; index 0xFF marks a user-defined function,
        /// handled by GetUserFunction. Example, SUM over A1, B1 and C1: A1B1C1 with stack [0,2,4]
        /// becomes A1,B1,C1, then SUM(A1,B1,C1 with stack [0], and the final ')' completes it.
        /// </summary>
        void GetVarFunction(byte[] data, int pos, ArrayList posList)
        {
            int valPos;
            ushort index = BitConverter.ToUInt16(data, pos + 1);
            if (index == 0xFF)
                GetUserFunction(data, pos, posList);
            else
            {
                // Commas go in front of every argument but the first, working from the rightmost
                // leftward so that the lower offsets are not shifted before they are used.
                for (int i = 1; i < data[pos]; i++)
                {
                    valPos = (int)posList[posList.Count - i];
                    m_Node.Insert(valPos, ',');
                }
                // With zero arguments, pi equals the stack size, so the current end is pushed to
                // mark the call's start, as in GetFunction.
                int pi = posList.Count - data[pos];
                if (pi < posList.Count)
                    valPos = (int)posList[pi];
                else
                {
                    valPos = m_Node.Length;
                    posList.Add(valPos);
                }

                // Frequently used function indexes are named inline; any other index is looked up
                // in FunctionInfo.
                switch (index)
                {
                    case 0:
                        m_Node.Insert(valPos, "COUNT(");
                        break;
                    case 1:
                        m_Node.Insert(valPos, "IF(");
                        break;
                    case 4:
                        m_Node.Insert(valPos, "SUM(");
                        break;
                    case 5:
                        m_Node.Insert(valPos, "AVERAGE(");
                        break;
                    case 6:
                        m_Node.Insert(valPos, "MIN(");
                        break;
                    case 7:
                        m_Node.Insert(valPos, "MAX(");
                        break;
                    case 8:
                        m_Node.Insert(valPos, "ROW(");
                        break;
                    case 9:
                        m_Node.Insert(valPos, "COLUMN(");
                        break;
                    case 11:
                        m_Node.Insert(valPos, "NPV(");
                        break;
                    case 12:
                        m_Node.Insert(valPos, "STDEV(");
                        break;
                    case 13:
                        m_Node.Insert(valPos, "DOLLAR(");
                        break;
                    case 14:
                        m_Node.Insert(valPos, "FIXED(");
                        break;
                    case 28:
                        m_Node.Insert(valPos, "LOOKUP(");
                        break;
                    case 29:
                        m_Node.Insert(valPos, "INDEX(");
                        break;
                    case 36:
                        m_Node.Insert(valPos, "AND(");
                        break;
                    case 37:
                        m_Node.Insert(valPos, "OR(");
                        break;
                    case 46:
                        m_Node.Insert(valPos, "VAR(");
                        break;
                    case 49:
                        m_Node.Insert(valPos, "LINEST(");
                        break;
                    case 50:
                        m_Node.Insert(valPos, "TREND(");
                        break;
                    case 51:
                        m_Node.Insert(valPos, "LOGEST(");
                        break;
                    case 52:
                        m_Node.Insert(valPos, "GROWTH(");
                        break;
                    case 56:
                        m_Node.Insert(valPos, "PV(");
                        break;
                    case 57:
                        m_Node.Insert(valPos, "FV(");
                        break;
                    case 58:
                        m_Node.Insert(valPos, "NPER(");
                        break;
                    case 59:
                        m_Node.Insert(valPos, "PMT(");
                        break;
                    case 62:
                        m_Node.Insert(valPos, "IRR(");
                        break;
                    case 64:
                        m_Node.Insert(valPos, "MATCH(");
                        break;
                    case 70:
                        m_Node.Insert(valPos, "WEEKDAY(");
                        break;
                    case 78:
                        m_Node.Insert(valPos, "OFFSET(");
                        break;
                    case 82:
                        m_Node.Insert(valPos, "SEARCH(");
                        break;
                    case 100:
                        m_Node.Insert(valPos, "CHOOSE(");
                        break;
                    case 101:
                        m_Node.Insert(valPos, "HLOOKUP(");
                        break;
                    case 102:
                        m_Node.Insert(valPos, "VLOOKUP(");
                        break;
                    case 109:
                        m_Node.Insert(valPos, "LOG(");
                        break;
                    case 115:
                        m_Node.Insert(valPos, "LEFT(");
                        break;
                    case 116:
                        m_Node.Insert(valPos, "RIGHT(");
                        break;
                    case 120:
                        m_Node.Insert(valPos, "SUBSTITUTE(");
                        break;
                    case 124:
                        m_Node.Insert(valPos, "FIND(");
                        break;
                    case 125:
                        m_Node.Insert(valPos, "CELL(");
                        break;
                    case 144:
                        m_Node.Insert(valPos, "DDB(");
                        break;
                    case 148:
                        m_Node.Insert(valPos, "INDIRECT(");
                        break;
                    case 167:
                        m_Node.Insert(valPos, "IPMT(");
                        break;
                    case 168:
                        m_Node.Insert(valPos, "PPMT(");
                        break;
                    case 169:
                        m_Node.Insert(valPos, "COUNTA(");
                        break;
                    case 183:
                        m_Node.Insert(valPos, "PRODUCT(");
                        break;
                    case 193:
                        m_Node.Insert(valPos, "STDEVP(");
                        break;
                    case 194:
                        m_Node.Insert(valPos, "VARP(");
                        break;
                    case 197:
                        m_Node.Insert(valPos, "TRUNC(");
                        break;
                    case 204:
                        m_Node.Insert(valPos, "DOLLAR(");
                        break;
                    case 216:
                        m_Node.Insert(valPos, "RANK(");
                        break;
                    case 219:
                        m_Node.Insert(valPos, "ADDRESS(");
                        break;
                    case 220:
                        m_Node.Insert(valPos, "DAYS360(");
                        break;
                    case 227:
                        m_Node.Insert(valPos, "MEDIAN(");
                        break;
                    case 228:
                        m_Node.Insert(valPos, "SUMPRODUCT(");
                        break;
                    case 269:
                        m_Node.Insert(valPos, "AVEDEV(");
                        break;
                    case 270:
                        m_Node.Insert(valPos, "BETADIST(");
                        break;
                    case 272:
                        m_Node.Insert(valPos, "BETAINV(");
                        break;
                    case 317:
                        m_Node.Insert(valPos, "PROB(");
                        break;
                    case 318:
                        m_Node.Insert(valPos, "DEVSQ(");
                        break;
                    case 319:
                        m_Node.Insert(valPos, "GEOMEAN(");
                        break;
                    case 320:
                        m_Node.Insert(valPos, "HARMEAN(");
                        break;
                    case 321:
                        m_Node.Insert(valPos, "SUMSQ(");
                        break;
                    case 322:
                        m_Node.Insert(valPos, "KURT(");
                        break;
                    case 323:
                        m_Node.Insert(valPos, "SKEW(");
                        break;
                    case 324:
                        m_Node.Insert(valPos, "ZTEST(");
                        break;
                    case 329:
                        m_Node.Insert(valPos, "PERCENTRANK(");
                        break;
                    case 330:
                        m_Node.Insert(valPos, "MODE(");
                        break;
                    case 336:
                        m_Node.Insert(valPos, "CONCATENATE(");
                        break;
                    case 344:
                        m_Node.Insert(valPos, "SUBTOTAL(");
                        break;
                    case 345:
                        m_Node.Insert(valPos, "SUMIF(");
                        break;
                    case 354:
                        m_Node.Insert(valPos, "ROMAN(");
                        break;
                    case 358:
                        m_Node.Insert(valPos, "GETPIVOTDATA(");
                        break;
                    case 359:
                        m_Node.Insert(valPos, "HYPERLINK(");
                        break;
                    case 361:
                        m_Node.Insert(valPos, "AVERAGEA(");
                        break;
                    case 363:
                        m_Node.Insert(valPos, "MINA(");
                        break;
                    case 364:
                        m_Node.Insert(valPos, "STDEVPA(");
                        break;
                    case 366:
                        m_Node.Insert(valPos, "STDEVA(");
                        break;
                    case 367:
                        m_Node.Insert(valPos, "VARA(");
                        break;
                    default:
                        // For an index outside the inline list, FunctionInfo supplies the name.
                        // When it has none, the method returns with no name, pop or closing
                        // parenthesis written.
                        FunctionInfo f = FunctionInfo.GetFunction(index);
                        if (f != null)
                            m_Node.Insert(valPos, f.Name + "(");
                        else
                        {
                            return;
                        }
                        break;
                }
                // Pop every argument entry except the first, whose offset now marks the start of
                // the whole call.
                if (data[pos] - 1 > 0)
                {
                    posList.RemoveRange(posList.Count - data[pos] + 1, data[pos] - 1);
                }
                m_Node.Append(")");
            }
        }

        /// <summary>
        /// Writes a fixed-argument built-in call; the two-byte index at pos picks the function and,
        /// through its case, how many operands it takes. One-argument cases insert NAME( before the
        /// top operand, zero-argument cases push the current end and append NAME(, and
        /// multi-argument cases insert commas from the right, put the name before the first
        /// argument and pop the rest. The shared ')' is appended at the end.
        /// </summary>
        void GetFixFunction(byte[] data, int pos, ArrayList posList)
        {
            int valPos;
            ushort index = BitConverter.ToUInt16(data, pos);
            switch (index)
            {
                // One-argument pattern: the call text goes in front of the top operand and the
                // stack is unchanged, because the call starts where its argument did. ISNA over A1
                // gives ISNA(A1).
                case 0x02:// 2 isna
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISNA(");
                    break;
                case 0x03:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISERROR(");
                    break;
                // Zero-argument pattern: the call is a new operand, so its start is pushed before
                // the name is appended, giving NA() once the closing parenthesis is added.
                case 0x0A:
                    posList.Add(m_Node.Length);
                    m_Node.Append("NA(");
                    break;
                case 0x0F: //15 sin
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "SIN(");
                    break;
                case 0x10:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "COS(");
                    break;
                case 0x11:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "TAN(");
                    break;
                case 0x12:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ATAN(");
                    break;
                case 0x13:
                    posList.Add(m_Node.Length);
                    m_Node.Append("PI(");
                    break;
                case 0x14:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "SQRT(");
                    break;
                case 0x15:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "EXP(");
                    break;
                case 0x16:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "LN(");
                    break;
                case 0x17:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "LOG10(");
                    break;
                case 0x18:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ABS(");
                    break;
                case 0x19:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "INT(");
                    break;
                case 0x1A:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "SIGN(");
                    break;
                // Two-argument pattern: a comma before the top operand, the name before the
                // operand below it, then one pop. ROUND over A1 and 2: A12 with stack [0,2]
                // becomes ROUND(A1,2 with stack [0], then ROUND(A1,2). With fewer than two pending
                // operands the method returns before writing anything, not even ')'.
                case 0x1B: //round
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "ROUND(");
                    posList.RemoveAt(posList.Count - 1);
                    // After RemoveAt, the top entry already holds valPos; the assignment keeps the
                    // call's start on top explicitly.
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x1E://rept
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "REPT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                // Three-argument pattern: commas before the two topmost operands, the name before
                // the third from the top, then two pops. MID over A1, 2 and 3 gives MID(A1,2,3).
                case 0x1F://MID
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "MID(");
                        // Removing the top two entries leaves the first argument's offset on top,
                        // so no overwrite is needed.
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x20:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "LEN(");
                    break;
                case 0x21:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "VALUE(");
                    break;
                // These are the function forms, printing TRUE() and FALSE(), as distinct from the
                // 0x1D boolean constant, which prints without parentheses.
                case 0x22:
                    posList.Add(m_Node.Length);
                    m_Node.Append("TRUE(");
                    break;
                case 0x23:
                    posList.Add(m_Node.Length);
                    m_Node.Append("FALSE(");
                    break;
                case 0x26://NOT
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "NOT(");
                    break;
                // MOD removes the entry below the top rather than the top itself, which leaves the
                // second argument's offset. The overwrite then replaces it with the first
                // argument's offset, so the end state matches the other two-argument cases.
                case 0x27://MOD
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "MOD(");
                    posList.RemoveRange(posList.Count - 2, 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                // This removal takes the first two argument entries and leaves the third's. The
                // overwrite that follows puts the first argument's offset back on top, which is
                // where the call starts.
                case 0x28:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DCOUNT(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x29:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DSUM(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x2A:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DAVERAGE(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                // Removing the top two entries leaves the first argument's offset on top, so
                // unlike DCOUNT no overwrite follows.
                case 0x2B:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DMIN(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x2C:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DMAX(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        else
                            posList.Add(valPos);
                        break;
                    }
                case 0x0000002D:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DSTDEV(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x2F: //dvar
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DVAR(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x30:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "TEXT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x3F: //rand
                    posList.Add(m_Node.Length);
                    m_Node.Append("RAND(");
                    break;
                case 0x41://date
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DATE(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        else
                            posList.Add(valPos);
                        break;
                    }
                case 0x42:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "TIME(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x43:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "DAY(");
                    break;
                case 0x44:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "MONTH(");
                    break;
                case 0x45:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "YEAR(");
                    break;
                case 0x47:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "HOUR(");
                    break;
                case 0x48:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "MINUTE(");
                    break;
                case 0x49:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "SECOND(");
                    break;
                case 0x4A:
                    posList.Add(m_Node.Length);
                    m_Node.Append("NOW(");
                    break;
                case 0x4B:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "AREAS(");
                    break;
                case 0x4C:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ROWS(");
                    break;
                case 0x4D:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "COLUMNS(");
                    break;
                case 0x53:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "TRANSPOSE(");
                    break;
                case 0x61:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "ATAN2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x62:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ASIN(");
                    break;
                case 0x63:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ACOS(");
                    break;
                case 0x69:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISREF(");
                    break;
                case 0x6F:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "CHAR(");
                    break;
                case 0x70://lower
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "LOWER(");
                    break;
                case 0x71:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "UPPER(");
                    break;
                case 0x72:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "PROPER(");
                    break;
                case 0x75:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "EXACT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x76:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "TRIM(");
                    break;
                // Four-argument pattern: three commas from the right, the name before the fourth
                // operand from the top, then three pops, giving for example REPLACE(A1,1,2,"x").
                case 0x77:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "REPLACE(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x79:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "CODE(");
                    break;
                case 0x7E:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISERR(");
                    break;
                case 0x7F:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISTEXT(");
                    break;
                case 0x80:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISNUMBER(");
                    break;
                case 0x81:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISBLANK(");
                    break;
                case 0x82:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "T(");
                    break;
                case 0x83:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "N(");
                    break;
                case 0x8C:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "DATEVALUE(");
                    break;
                case 0x8D:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "TIMEVALUE(");
                    break;
                case 0x8E:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "SLN(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x8F:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "SYD(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0xA3:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "MDETERM(");
                    break;
                case 0xA4:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "MINVERSE(");
                    break;
                case 0xA5:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "MMULT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0xB8:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "FACT(");
                    break;
                case 0xBD:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DPRODUCT(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0xBE:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISNONTEXT(");
                    break;
                case 0xC3:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DSTDEVP(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0xC4:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DVARP(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0xC6:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ISLOGICAL(");
                    break;
                case 0xC7:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DCOUNTA(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0xD4:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "ROUNDUP(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0xD5:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "ROUNDDOWN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0xD6:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ASC(");
                    break;
                case 0xD7:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "WIDECHAR(");
                    break;
                // Same as the other zero-argument functions; the start offset is taken before the
                // append and pushed after it.
                case 0xDD:
                    valPos = m_Node.Length;
                    m_Node.Append("TODAY(");
                    posList.Add(valPos);
                    break;
                case 0xE5:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "SINH(");
                    break;
                case 0xE6:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "COSH(");
                    break;
                case 0xE7:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "TANH(");
                    break;
                case 0xE8:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ASINH(");
                    break;
                case 0xE9:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ACOSH(");
                    break;
                case 0xEA:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ATANH(");
                    break;
                case 0xEB:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "DGET(");
                        posList.RemoveRange(posList.Count - 3, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                // Pops the second argument without an overwrite; the entry left on top is already
                // the first argument's offset.
                case 0xFC:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "FREQUENCY(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x0111:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "BINOMDIST(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x112:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "CHIDIST(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x113:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "CHIINV(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x114:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "COMBIN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x115:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "CONFIDENCE(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x116:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "CRITBINOM(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x117:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "EVEN(");
                    break;
                case 0x118:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "EXPONDIST(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x119:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "FDIST(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x011A:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "FINV(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x011B:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "FISHER(");
                    break;
                case 0x011C:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "FISHERINV(");
                    break;
                // After the top three entries are removed, the first argument's entry is already
                // on top, so no overwrite is needed.
                case 0x011E:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "GAMMADIST(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        break;
                    }
                case 0x011F:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "GAMMAINV(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x011D:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "FLOOR(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x0120:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "CEILING(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x0121:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "HYPGEOMDIST(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        break;
                    }
                case 0x0122:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "LOGNORMDIST(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x0123:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "LOGINV(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x0124:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "NEGBINOMDIST(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        break;
                    }
                case 0x0125:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "NORMDIST(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        break;
                    }
                case 0x0126:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "NORMSDIST(");
                    break;
                case 0x127:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "NORMINV(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x0128:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "NORMSINV(");
                    break;
                case 0x0129:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "STANDARDIZE(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x012A:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "ODD(");
                    break;
                case 0x012B:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "PERMUT(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x012C:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "POISSON(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x012D:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "TDIST(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x012E:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "WEIBULL(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x012F:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "SUMXMY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0130:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "SUMX2MY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0131:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "SUMX2PY2(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0132:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "CHITEST(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0133:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "CORREL(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0134:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "COVAR(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0135:
                    {
                        if (posList.Count < 3)
                            return;
                        int i = 1;
                        for (; i < 3; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 3];
                        m_Node.Insert(valPos, "FORECAST(");
                        posList.RemoveRange(posList.Count - 2, 2);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x0136:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "FTEST(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x0137:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "INTERCEPT(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x0138:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "PEARSON(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0139:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "RSQ(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x013A:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "STEYX(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x013B:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "SLOPE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x013C:
                    {
                        if (posList.Count < 4)
                            return;
                        int i = 1;
                        for (; i < 4; i++)
                        {
                            valPos = (int)posList[posList.Count - i];
                            m_Node.Insert(valPos, ',');
                        }
                        valPos = (int)posList[posList.Count - 4];
                        m_Node.Insert(valPos, "TTEST(");
                        posList.RemoveRange(posList.Count - 3, 3);
                        if (posList.Count > 0)
                            posList[posList.Count - 1] = valPos;
                        break;
                    }
                case 0x0145:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "LARGE(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x0146:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "SMALL(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0147:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "QUARTILE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0148:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "PERCENTILE(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x014B:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "TRIMMEAN(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x014C:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "TINV(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x0151:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "POWER(");
                    posList.RemoveAt(posList.Count - 1);
                    break;
                case 0x0156:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "RADIANS(");
                    break;
                case 0x0157:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "DEGREES(");
                    break;
                case 0x015A:
                    if (posList.Count < 2)
                        return;
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, ',');
                    valPos = (int)posList[posList.Count - 2];
                    m_Node.Insert(valPos, "COUNTIF(");
                    posList.RemoveAt(posList.Count - 1);
                    if (posList.Count > 0)
                        posList[posList.Count - 1] = valPos;
                    break;
                case 0x015B:
                    valPos = (int)posList[posList.Count - 1];
                    m_Node.Insert(valPos, "COUNTBLANK(");
                    break;
                // DATEDIF, DATESTRING and IFERROR are delegated to GetFunction with fixed counts
                // of 3, 1 and 2. The closing ')' still comes from the end of this method.
                case 0x015F:
                    {
                        GetFunction("DATEDIF", 3, posList);
                        break;
                    }
                case 0x0160:
                    {
                        GetFunction("DATESTRING", 1, posList);
                        break;
                    }
                case 0x1E0:
                    {
                        GetFunction("IFERROR", 2, posList);
                        break;
                    }
                // Other indexes use FunctionInfo, taking MaxParam as the exact number of operands
                // to consume. Too few pending operands, or an index FunctionInfo does not know,
                // makes the method return before anything is written.
                default:
                    {
                        FunctionInfo f = FunctionInfo.GetFunction(index);
                        if (f != null)
                        {
                            if (posList.Count < f.MaxParam) return;
                            for (int pi = 1; pi < f.MaxParam; pi++)
                            {
                                valPos = (int)posList[posList.Count - pi];
                                m_Node.Insert(valPos, ',');
                            }
                            // The call starts at the first consumed operand, or at offset 0 when
                            // the stack is empty.
                            if (posList.Count > 0)
                                valPos = (int)posList[posList.Count - f.MaxParam];
                            else
                                valPos = 0;
                            m_Node.Insert(valPos, f.Name + "(");
                            if (f.MaxParam > 1)
                            {
                                posList.RemoveRange(posList.Count - f.MaxParam + 1, f.MaxParam - 1);
                            }
                            // Set the top entry to the call's start so that a later operator or
                            // function wraps the whole call.
                            if (posList.Count > 0)
                                posList[posList.Count - 1] = valPos;
                            else
                                posList.Add(valPos);
                        }
                        else
                        {
                            return;
                        }
                        break;
                    }
            }
            // Closes the call for every case that reaches the end of the switch; cases that return
            // early skip it.
            m_Node.Append(")");
        }
    }
}
