/*
 * Turns a binary formula token stream, stored in postfix order, into an R1C1-style formula text
 * that starts with '='. ConvertFormulaDataToString walks the tokens one at a time. Each operand is
 * appended to the shared m_Node buffer, and its start offset is pushed onto a local position
 * stack. Operators, attributes and the function helpers then insert their text at those recorded
 * offsets and pop the entries they consume. The reference helpers format rows and columns as
 * absolute numbers or bracketed offsets from the current cell. Array constants are read from data
 * after the token stream through the m_ArrayPos cursor, and names resolve through the
 * WorksheetCollection.
 */
using Aspose.Cells;
using Aspose.Cells.Formulas;
using Aspose.Cells.FormulaModel.Tptg;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
using System.Collections;
using System.Text;
using System;

namespace Aspose.Cells.FormulaModel.Formula2007
{
	/// <summary>
	/// Holds conversion state in fields that every ConvertFormulaDataToString call rebuilds, so
	/// only the text of the most recent call is in m_Node. Two conversions should not run on one
	/// instance at the same time.
	/// </summary>
	internal class XlsxBin2RCString
	{
		// サブルーチンに必要なメタデータをインスタンス変数で保持
		private StringBuilder m_Node;

		/// <summary>
		/// Sheet collection of the owning workbook, used to look up defined names, extern sheets,
		/// supbooks, sheet names and the current pivot object.
		/// </summary>
		[CXXRawPointerMember]
		private readonly WorksheetCollection m_Sheets;

		/// <summary>
		/// Length of the token stream as taken from the formula header or the size argument; it is
		/// zero when the caller gives only a start position.
		/// </summary>
		private int m_Length;
		/// <summary>
		/// Read cursor into the data that follows the token stream. GetArrayData advances it past
		/// each array constant it reads, and GetExtend hands it to the table helper and stores back
		/// the value it returns. Because of this, consecutive array tokens read consecutive
		/// constants.
		/// </summary>
		private int m_ArrayPos;

		/// <summary>
		/// Passed unchanged to TableFormulaHelper.ToString. Pivot calculated-item formatting
		/// receives it only as the test ProcessStation == 1.
		/// </summary>
		internal int ProcessStation; // エクセル中の処理場所

		/// <summary>
		/// The buffer created here is replaced at the start of every conversion; only m_Sheets
		/// keeps its value for the whole life of the instance.
		/// </summary>
		internal XlsxBin2RCString(WorksheetCollection sheets)
		{
			m_Node = new StringBuilder();
			m_Sheets = sheets;
		}

		/// <summary>
		/// Appends the text of a workbook name whose 1-based index is stored as an unsigned 16-bit
		/// value at pos, without pushing a stack position; the caller does that.
		/// </summary>
		private void GetName(byte[] data, int pos)
		{
			int loc;

			// The stored index is 1-based, so a stored 3 selects m_Names[2]. A stored 0 gives -1
			// and is not valid.
			loc = (BitConverter.ToUInt16(data, pos) - 1);

			m_Node.Append(m_Sheets.m_Names[loc].Text);
		}

		/// <summary>
		/// Entry point for a cell. It returns the formula text of the cell, or null when the cell
		/// only points to a header cell that cannot be found.
		/// </summary>
		internal string ConvertFormulaDataToString(Cell cell)
		{
			// Bytes 0–3 of BinaryFormula hold the stream length, so offset 4 is the id of the
			// first token.
			int pos = 4;
			byte[] formula = cell.BinaryFormula;
			// A first token of 0x01 means this cell's stream only refers to another formula. The
			// header cell's expression is decoded instead, still using this cell's row and column
			// as the current position.
			if (formula[pos] == 1)
			{
				FormulaCell ctrlCell = ((FormulaCell) cell.CellData.Value).GetHeader(cell.InCells);
				if (ctrlCell != null)
				{
					// Passes -1 for both position and size so the header's own length prefix is
					// used. refToCurrent is true unless the header is in an array formula.
					// GetCellArea then prints relative coordinates as stored instead of
					// subtracting the current row and column.
					return ConvertFormulaDataToString(-1, -1, ((FormulaCellExp) ctrlCell).ExpFormula, cell.Row,
						cell.Column, !ctrlCell.IsInArrayFormula);
				}
				else
					return null;
			}
			else
				return ConvertFormulaDataToString(-1, formula, cell.Row, cell.Column, false);
		}

		/// <summary>
		/// Convenience overload with no explicit size. Passing pos -1 reads the length header at
		/// the start of data; any other pos decodes from there up to the end of the array.
		/// </summary>
		internal string ConvertFormulaDataToString(int pos, byte[] data, int row, int column, bool refToCurrent)
		{
			return ConvertFormulaDataToString(pos, -1, data, row, column, refToCurrent);
		}

		/// <summary>
		/// Core decoder. It returns the '='-prefixed text, or null for formula or table reference
		/// tokens, an unknown token id, or an extern name in an unsupported supbook. row and column
		/// are the 0-based current cell that relative references are measured from.
		/// </summary>
		internal string ConvertFormulaDataToString(int pos0, int size, byte[] data, int row, int column,
			bool refToCurrent)
		{
			int pos;
			int endPos;

			// Three framing modes follow. With an explicit size, the tokens span pos..pos+size and
			// the extra data starts 4 bytes after them. With pos -1, a 32-bit length at offset 0
			// is read and the tokens start at 4. Otherwise the tokens run to the end of data and
			// no extra-data position is known.
			pos = pos0;
			endPos = data.Length;
			if (size != -1)
			{
				m_Length = size;
				m_ArrayPos = pos + size + 4;
				endPos = pos + size;
			}
			else if (pos == -1)
			{
				pos = 4;
				// Example: a length prefix of 11 gives tokens at 4..14, endPos 15, and array data
				// starting at 19, just past a 4-byte field after the tokens.
				m_Length = BitConverter.ToInt32(data, 0);
				endPos = pos + m_Length;
				m_ArrayPos = pos + m_Length + 4;
			}
			else
			{
				m_Length = 0;
				m_ArrayPos = 0;
			}

			// A fresh buffer per call, so text from an earlier conversion never leaks into this
			// one.
			m_Node = new StringBuilder(256);
			int loc;
			string str = null;
			// Stack of start offsets into m_Node, one per operand that has been produced but not
			// yet consumed. A binary operator reads the top entry, inserts its symbol there and
			// pops it. The entry below still marks the start of the combined expression.
			ArrayList posList = new ArrayList();
			// Each case advances pos by the full size of its token. A wrong size would make the
			// next byte be read as a token id.
			while (pos < endPos)
			{
				ushort length;
				double dVal;

				// Every token id from 0x20 upward in this switch also appears as its 0x40 and 0x60
				// variants, and the three are decoded the same way.
				switch (data[pos])
				{
					// These tokens point at shared or table formula data rather than holding an
					// expression, so the whole conversion returns null.
					case 0x01: //PXR_EXP:
					case 0x02: //PXR_TBL:
						return null;
					// Binary operator pattern shared by the cases through 0x11. For 1+2, "1" is
					// appended with offset 0 pushed and "2" with offset 1 pushed. ADD then inserts
					// '+' at offset 1 to give "1+2" and pops, leaving [0] for the whole sum.
					case 0x03: //PXR_ADD:
					{
						loc = (int) (posList[posList.Count - 1]);
						// Inserting at the right operand's start only shifts text at or after that
						// offset. The offset of the left operand, still on the stack, stays valid.
						m_Node.Insert(loc, '+');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x04: //PXR_SUB:
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '-');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x05: //PXR_MUL:
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '*');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x06: //PXR_DIV: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '/');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x07: //PXR_POWER: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '^');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x08: //PXR_CONCAT: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '&');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x09: //PXR_LT:
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '<');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					// Two-character operator. The remaining stack entry is at or before the
					// insertion point, so it does not move.
					case 0x0a: //PXR_LE: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, "<=");
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x0b: //PXR_EQ: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '=');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x0c: //PXR_GE: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, ">=");
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x0d: //PXR_GT: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, '>');
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					case 0x0e: //PXR_NE: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, "<>");
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					// Intersection is written as a single space between the two operands, for
					// example "R1C1:R2C2 R2C1:R3C3".
					case 0x0f: //PXR_ISECT: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, " ");
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					// The union operator becomes a comma. It is inserted the same way as
					// arithmetic operators and is not wrapped in parentheses here.
					case 0x10: //PXR_LIST:
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, ",");
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					// Range operator: joins the two operands with ':' into one operand that starts
					// at the left operand's start.
					case 0x11: //PXR_RANGE: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, ":");
						posList.RemoveAt(posList.Count - 1);
						pos++;
						break;
					}
					// Unary plus and minus put the sign in front of the top operand without
					// popping. The top offset now marks the sign itself, for example "5" becoming
					// "-5".
					case 0x12: //PXR_ADD1: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, "+");
						pos++;
						break;
					}
					case 0x13: //PXR_SUB1: 
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, "-");
						pos++;
						break;
					}
					// Percent is postfix: appending to the end of the buffer places it after the
					// top operand, whose start offset stays the same.
					case 0x14: //PXR_PERCENT:
					{
						m_Node.Append("%");
						pos++;
						break;
					}
					// Wraps the top operand in parentheses. The opening one goes in at its start
					// and the closing one is appended, and the stack top still marks the '('.
					case 0x15: //PXR_PAREN:
					{
						loc = (int) (posList[posList.Count - 1]);
						m_Node.Insert(loc, "(");
						m_Node.Append(")");
						pos++;
						break;
					}
					// A missing argument pushes an empty operand at the current end. A later
					// function token can then insert a comma there, producing text such as
					// IF(a,,c).
					case 0x16: //PXR_MISSARG: // from OOXML spec
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						break;
					}
					// String layout: id byte, unsigned 16-bit character count, then that many
					// UTF-16LE characters.
					case 0x17: //PXR_STR:
					{
						pos++;
						length = BitConverter.ToUInt16(data, pos);

						// With a count of 0 nothing is decoded and the result is an empty literal
						// "".
						if (length != 0)
						{
							str = Encoding.Unicode.GetString(data, pos + 2, 2 * length);
							// Embedded quotes are doubled, so a stored He said "x" becomes "He
							// said ""x""" in the output.
							str = str.Replace("\"", "\"\"");
						}

						// Skips the 2-byte count plus 2 bytes per character. pos was already moved
						// past the id byte.
						pos = pos + 2 * length + 2;
						posList.Add((int) (m_Node.Length));
						m_Node.Append("\"");
						if (length != 0)
							m_Node.Append(str);
						m_Node.Append("\"");
						break;
					}
					// GetExtend moves pos itself through the ref parameter, because the size of
					// this token depends on its subtype byte.
					case 0x18: //PXR_NAMECMB:
					{
						string star = GetExtend(data, ref pos, row, column, false);
						posList.Add((int) (m_Node.Length));
						m_Node.Append(star);
						break;
					}
					// pos now points at the attribute subtype byte. GetAttr may wrap the top
					// operand and advances pos past the rest of the token.
					case 0x19: //PXR_ATTR:
					{
						pos++;
						GetAttr(data, ref pos, posList);
						break;
					}
					// Error literal: one code byte after the id, turned into text such as #DIV/0!
					// by FormulaNodeError; 2 bytes in all.
					case 0x1c: //PXR_ERR:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						m_Node.Append(FormulaNodeError.GetErrorString(data[pos]));
						pos++;
						break;
					}
					// Boolean literal: a zero byte gives FALSE and any other value gives TRUE; 2
					// bytes in all.
					case 0x1d: //PXR_BOOL:
					{
						pos++;
						posList.Add((int) (m_Node.Length));
						if (data[pos] == 0)
							m_Node.Append("FALSE");
						else
							m_Node.Append("TRUE");
						pos++;
						break;
					}
					// Integer literal stored as unsigned 16 bits, so only 0..65535 come through
					// this token. Larger or negative numbers use the double token.
					case 0x1e: //PXR_INT:
					{
						ushort wd = BitConverter.ToUInt16(data, pos + 1);
						posList.Add((int) (m_Node.Length));
						m_Node.Append(PalFormatter.IntToStr((int)(wd)));
						pos += 3;
						break;
					}
					// Number literal: an 8-byte double after the id, 9 bytes in all.
					case 0x1f: //PXR_NUM:
					{
						dVal = BitConverter.ToDouble(data, pos + 1);
						posList.Add((int) (m_Node.Length));
						// Values of at least 1e21, and values whose magnitude is at most 1e-21,
						// use general formatting. Zero falls here too, since Math.Abs(0) is 0.
						// Values in between use full-precision fixed formatting.
						if (dVal >= 1e21 || Math.Abs(dVal) <= 1e-21) // too big or too small
						{
							m_Node.Append(PalFormatter.DoubleToStrG((Double) dVal));
						}
						else
						{
							m_Node.Append(NumberHelper.DoubleToAllPoints((Double) dVal));
						}

						pos += 9;
						break;
					}
					// The token takes 15 bytes in the stream, but its values live in the extra
					// data at m_ArrayPos. GetArrayData reads them there and moves the cursor on.
					case 0x20:
					case 0x40:
					case 0x60:
					{
						// When no extra-data position was derived from the framing, the cursor is
						// set from this token's position the first time an array is seen.
						if (m_ArrayPos == 0)
							m_ArrayPos = pos + 4;
						GetArrayData(data, posList);
						pos += 15;
						break;
					}
					// Fixed-argument function: id byte plus an unsigned 16-bit function number, 3
					// bytes. The argument count follows from the number inside GetFixFunction.
					case 0x21:
					case 0x41:
					case 0x61:
					{
						pos++;
						GetFixFunction(data, pos, posList);
						pos += 2;
						break;
					}
					// Variable-argument function: id, one argument-count byte, then a 16-bit
					// function number, 4 bytes.
					case 0x22:
					case 0x42:
					case 0x62:
					{
						pos++;
						GetVarFunction(data, pos, posList);
						pos += 3;
						break;
					}
					// Defined name: the id plus a 4-byte field whose low two bytes GetName reads
					// as the 1-based index.
					case 0x23:
					case 0x43:
					case 0x63:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						GetName(data, pos);
						pos += 4;
						break;
					}
					// Cell reference: a 32-bit row and a 2-byte column whose high byte also
					// carries the relative flags, 7 bytes in all.
					case 0x24:
					case 0x44:
					case 0x64:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						m_Node.Append(GetCell(data, pos, row, column));
						pos += 6;
						break;
					}
					// Area reference: first row, last row, first column and last column, 12 bytes
					// after the id.
					case 0x25:
					case 0x45:
					case 0x65:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						m_Node.Append(GetCellArea(data, pos, row, column, refToCurrent));
						pos += 12;
						break;
					}
					// These ids only advance past a 7-byte token and write nothing. The stack is
					// not touched, so the tokens after them still supply the operand text.
					case 0x26:
					case 0x27:
					case 0x28:
					case 0x46:
					case 0x47:
					case 0x48:
					case 0x66:
					case 0x67:
					case 0x68:
						pos += 7;
						break;
					// Skipped as a 3-byte token without output.
					case 0x29:
					case 0x49:
					case 0x69:
						pos += 3;
						break;
					// A reference error token is 7 bytes like a cell reference, and it becomes the
					// literal #REF! as an operand.
					case 0x2A:
					case 0x4A:
					case 0x6A:
					{
						posList.Add((int) (m_Node.Length));
						m_Node.Append("#REF!");
						pos += 7;
						break;
					}
					case 0x2b:
					case 0x4b:
					case 0x6b:
					{
						pos += 13;
						break;
					}
					// Relative reference inside a shared formula. The row starts right after the
					// id and the column 4 bytes later, and GetRefCell folds stored offsets that
					// pass the sheet edge.
					case 0x2c:
					case 0x4c:
					case 0x6c:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						m_Node.Append(GetRefCell(data, pos, pos + 4, row, column));
						pos += 6;
						break;
					}
					// Relative area inside a shared formula, 13 bytes. GetRefCellArea formats each
					// corner from the stored offsets.
					case 0x2D:
					case 0x4D:
					case 0x6D:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						m_Node.Append(GetRefCellArea(data, pos, row, column));
						pos += 12;
						break;
					}
					// External or add-in name: a 16-bit extern sheet index, then a 4-byte name
					// field whose low two bytes are the 1-based name index. 7 bytes in all.
					case 0x39:
					case 0x59:
					case 0x79:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						// The extern sheet entry gives the supbook that decides how the name is
						// resolved.
						int externSheetIndex = BitConverter.ToUInt16(data, pos);
						ExternalSheet exSheet = m_Sheets.ExternSheets[externSheetIndex];
						int supBookIndex = exSheet.SupbookIndex;
						SupbookData supBook = null;
						// A missing supbook list, an index beyond it, or an internal supbook all
						// leave supBook null, so the name is looked up among this workbook's own
						// names.
						if (m_Sheets.SupbookList != null && supBookIndex < m_Sheets.SupbookList.Count)
						{
							supBook = m_Sheets.SupbookList[supBookIndex];
							if (supBook.IsInternal)
								supBook = null;
						}

						pos += 2;
						int localSheetNameIdx = BitConverter.ToUInt16(data, pos);

						if (supBook == null)
						{
							// The name index is 1-based, so a stored 1 selects m_Names[0].
							Name nmd = m_Sheets.m_Names[localSheetNameIdx - 1];
							// SheetIndex 0 marks a workbook-level name. It is prefixed with the
							// workbook's file name and '!' only when the workbook has a file name.
							if (nmd.SheetIndex == 0)
							{
								if (m_Sheets.Workbook.FileName != null)
								{
									string ecName = PalPathUtil.GetFileName(m_Sheets.Workbook.FileName);
									// Quotes are added only when the helper says the file name
									// needs them, giving 'My Book.xlsx'!Total instead of My
									// Book.xlsx!Total.
									if (InternalHelper.NeedQuoteOfName(ecName))
									{
										m_Node.Append('\'');
										m_Node.Append(ecName);
										m_Node.Append('\'');
									}
									else
									{
										m_Node.Append(ecName);
									}

									m_Node.Append('!');
								}

								m_Node.Append(nmd.Text);
							}
							else
							{
								// SheetIndex is 1-based for sheet-scoped names, so a name scoped
								// to the first sheet has SheetIndex 1.
								string refSheetName = m_Sheets[nmd.SheetIndex - 1].Name;
								// Quotes the sheet name when it contains a space, hyphen or
								// ampersand, is numeric, or looks like a cell reference. For
								// example 123 becomes '123'!Rate and My Sheet becomes 'My
								// Sheet'!Rate.
								if ((refSheetName.IndexOf(' ') != -1) || (refSheetName.IndexOf('-') != -1) ||
								    (refSheetName.IndexOf('&') != -1) || NumberHelper.IsNumber(refSheetName) ||
								    XlsxFormulaHelper2.CheckCellRowColumnName(refSheetName))
									refSheetName = '\'' + refSheetName + '\'';

								m_Node.Append(refSheetName + "!" + nmd.Text);
							}
						}
						else
						{
							// Add-in functions are written by name only, upper-cased, with no book
							// or sheet prefix.
							if (supBook.IsAddIn)
							{
								ExternName nm = (ExternName) supBook.ExternNameList[localSheetNameIdx - 1];
								m_Node.Append(nm.Name.ToUpper());
							}
							else if (supBook.Type == SupbookType.External)
							{
								string sheetName = null;
								if ((supBook.SheetNamesList) != null)
								{
									int fSheet = exSheet.FirstSheet;
									// The sheet is used only when its index falls inside the
									// supbook's list of sheet names; otherwise the brackets are
									// left out.
									if (fSheet >= 0 && fSheet < supBook.SheetNamesList.Length)
									{
										sheetName = supBook.SheetNamesList[fSheet];
									}
								}

								m_Node.Append('\'');
								if (sheetName != null)
									m_Node.Append('[');
								m_Node.Append(supBook.URL);
								if (sheetName != null)
								{
									m_Node.Append(']');
									m_Node.Append(sheetName);
								}

								m_Node.Append('\'');
								m_Node.Append("!");
								ExternName m = (ExternName) supBook.ExternNameList[localSheetNameIdx - 1];
								m_Node.Append(m.Name.ToUpper());
							}
							else if (supBook.Type == SupbookType.DDELink)
							{
								string[] str_data = supBook.GetLinkedData();
								m_Node.Append(str_data[0]);
								m_Node.Append("|");
								m_Node.Append(str_data[1]);
								m_Node.Append("!");
								ExternName nm = (ExternName) supBook.ExternNameList[localSheetNameIdx - 1];
								m_Node.Append('\'');
								m_Node.Append(nm.Name.ToUpper());
								m_Node.Append('\'');
							}
							else
							{
								return null;
							}
						}

						// Skips the 4-byte name field. pos already stands past the 2-byte sheet
						// index.
						pos += 4;

						break;
					}
					// 3-D cell reference: a 16-bit extern sheet index followed by the 6-byte cell.
					// A sheet name starting with '#' means the sheet could not be resolved, so
					// only the sheet text and '!' are written.
					case 0x3A:
					case 0x5A:
					case 0x7A:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						string sheetName = GetSheetName(data, pos);
						m_Node.Append(sheetName);
						m_Node.Append('!');
						if (sheetName[0] != '#')
						{
							// Jumps over the sheet index to the cell fields, then over the 6 cell
							// bytes, giving 9 bytes for the token including its id.
							pos += 2;
							m_Node.Append(GetCell(data, pos, row, column));

							pos += 6;
						}
						else
						{
							// Skips the index and the cell together (2 + 6) when no cell text is
							// written.
							pos += 8;
						}

						break;
					}
					// 3-D area: sheet index plus the 12-byte area, 15 bytes including the id.
					case 0x3B:
					case 0x5B:
					case 0x7B:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						string sheetName = GetSheetName(data, pos);
						m_Node.Append(sheetName);
						m_Node.Append('!');
						if (sheetName[0] != '#')
						{
							pos += 2;
							m_Node.Append(GetCellArea(data, pos, row, column, refToCurrent));
							pos += 12;
						}
						else
						{
							pos += 14;
						}

						break;
					}
					// 3-D reference error: the sheet name followed by !#REF!, or only '!' when the
					// sheet name already starts with '#'; 9 bytes in all.
					case 0x3C:
					case 0x5C:
					case 0x7C:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						string sheetName = GetSheetName(data, pos);
						m_Node.Append(sheetName);
						if (sheetName[0] != '#')
						{
							m_Node.Append("!#REF!");
						}
						else
						{
							m_Node.Append('!');
						}

						pos += 8;
						break;
					}
					// 3-D area error: output as for the reference error, but the token is 15 bytes
					// long.
					case 0x3D:
					case 0x5D:
					case 0x7D:
					{
						posList.Add((int) (m_Node.Length));
						pos++;
						string sheetName = GetSheetName(data, pos);
						m_Node.Append(sheetName);
						if (sheetName[0] != '#')
						{
							m_Node.Append("!#REF!");
						}
						else
						{
							m_Node.Append('!');
						}

						pos += 14;
						break;
					}
					// Unknown token ids stop decoding with null, since their size is unknown and
					// pos could not be advanced correctly.
					default:
					{
						return null;
					}
				}
			}

			// The '=' is added at the very end, so every offset recorded during decoding counts
			// from the start of the expression text.
			m_Node.Insert(0, '=');
			posList = null;
			return m_Node.ToString();
		}

		/// <summary>
		/// Decodes the extended name token, with pos on its id byte. The byte after it selects a
		/// table reference, a pivot item, a whole column or a whole row. pos is moved past the
		/// bytes that case consumes.
		/// </summary>
		private string GetExtend(byte[] data, ref int pos, int currentRow, int currentColumn, bool isPivotSource)
		{
			// The subtype sits one byte after the token id.
			switch (data[pos + 1])
			{
				case 0x19: //attr
				{
					// The array cursor goes to the table helper through a local and is written
					// back. Array constants read later then continue after whatever the helper
					// consumed.
					int arrayPos = m_ArrayPos;
					string formula = TableFormulaHelper.ToString(m_Sheets, null, data, pos, currentRow,
						currentColumn, ProcessStation, isPivotSource, null, ref arrayPos);
					m_ArrayPos = arrayPos;
					// A table reference takes 14 bytes from the token id.
					pos += 14;
					return formula;
				}
				case 0x1d:
				{
					// Pivot item: a 32-bit item index two bytes after the id, 6 bytes in all.
					int itemIndex = BitConverter.ToInt32(data, pos + 2);
					pos += 6;
					// Formats the item through whichever pivot object m_Sheets currently holds.
					// Without a calculated item or pivot cache the result is #REF!.
					if (m_Sheets.CurrentPivotCacheObject != null)
					{
						if (m_Sheets.CurrentPivotCacheObject is PivotCalculatedItem)
						{
							PivotCalculatedItem itemObj = (PivotCalculatedItem) m_Sheets.CurrentPivotCacheObject;
							// The calculated item receives only whether ProcessStation equals 1.
							string result = itemObj.ToSxNameFormula(itemIndex, ProcessStation == 1);
							return result;
						}
						else if (m_Sheets.CurrentPivotCacheObject is PivotCache)
						{
							PivotCache cacheObj = (PivotCache) m_Sheets.CurrentPivotCacheObject;
							string result = cacheObj.GetSxNameFormula(itemIndex);
							return result;
						}
					}

					return "#REF!";
				}
				// Whole column: the column index is the single byte 4 bytes after the id, and it
				// is written with CellsHelper.ColumnIndexToName on both sides of a colon.
				case 0x7:
				{
					pos += 6;
					int column = data[pos - 2];
					string columnName = CellsHelper.ColumnIndexToName(column);
					return columnName + ":" + columnName;
				}
				// Whole row: an unsigned 16-bit row 2 bytes after the id, written as the helper's
				// row name on both sides of a colon.
				case 0x6:
				{
					pos += 6;
					int row = BitConverter.ToUInt16(data, pos - 4);
					string rowName = CellsHelper.RowIndexToName(row);
					return rowName + ":" + rowName;
				}
			}

			// Any other subtype advances a single byte and yields #REF!.
			pos++;
			return "#REF!";
		}

		/// <summary>
		/// Writes one array constant in braces from the extra data at m_ArrayPos. It pushes the
		/// constant as one operand and leaves the cursor after its last value.
		/// </summary>
		private void GetArrayData(byte[] data, ArrayList posList)
		{
			posList.Add((int) (m_Node.Length));
			m_Node.Append('{');
			// The column count is stored before the row count, 32 bits each. For 2 columns and 2
			// rows holding 1, 2, 3 and 4, the output is {1,2;3,4}.
			int col = BitConverter.ToInt32(data, m_ArrayPos);
			m_ArrayPos += 4;
			int row = BitConverter.ToInt32(data, m_ArrayPos);
			m_ArrayPos += 4;

			for (int i = 0; i < row; i++)
			{
				for (int j = 0; j < col; j++)
				{
					switch (data[m_ArrayPos])
					{
						// Number element: type byte 0 followed by a double. Formatting with the
						// invariant culture keeps the decimal point as '.' so it cannot be
						// confused with the ',' separator.
						case 0x00:
						{
							m_ArrayPos++;
							m_Node.Append(BitConverter.ToDouble(data, m_ArrayPos).ToString(System.Globalization.CultureInfo.InvariantCulture));
							m_ArrayPos = m_ArrayPos + 8;

							if (j != col - 1)
								m_Node.Append(',');
							break;
						}
						// String element: type byte 1, a 16-bit character count, then UTF-16LE
						// text with embedded quotes doubled.
						case 0x01:
						{
							m_ArrayPos++;
							int length = BitConverter.ToUInt16(data, m_ArrayPos);
							// An empty string writes nothing between the separators, so a row
							// holding 1 and "" prints as 1, with no quotes.
							if (length != 0)
							{
								m_Node.Append("\"");
								string str = Encoding.Unicode.GetString(data, m_ArrayPos + 2, length * 2);
								str = str.Replace("\"", "\"\"");
								m_ArrayPos = m_ArrayPos + 2 + length * 2;
								m_Node.Append(str);
								m_Node.Append("\"");
							}
							else
							{
								m_ArrayPos = m_ArrayPos + 2;
							}

							if (j != col - 1)
								m_Node.Append(',');
							break;
						}
						// Boolean element: type byte 2 and a value byte.
						// StringBuilder.Append(bool) writes .NET's True or False text, 2 bytes in
						// all.
						case 0x02:
						{
							m_Node.Append(data[m_ArrayPos + 1] == 1);
							if (j != col - 1)
								m_Node.Append(',');
							m_ArrayPos = m_ArrayPos + 2;
							break;
						}
						// Error element: type byte 4, the error code byte, then three further
						// bytes, 5 in all.
						case 0x04:
						{
							m_Node.Append(FormulaNodeError.GetErrorString(data[m_ArrayPos + 1]));
							if (j != col - 1)
								m_Node.Append(',');
							m_ArrayPos = m_ArrayPos + 5;
							break;
						}
					}
				}

				// Rows are separated by ';' and columns by ','. Neither separator follows the last
				// item.
				if (i != row - 1)
					m_Node.Append(';');
			}

			m_Node.Append('}');
		}

		/// <summary>
		/// Handles an attribute token with pos on its subtype byte. A sum attribute turns the top
		/// operand into a SUM call, and the other subtypes are skipped without text.
		/// </summary>
		private void GetAttr(byte[] data, ref int pos, ArrayList posList)
		{
			switch (data[pos])
			{
				// Wraps the top operand in place. For example "R1C1:R3C1" becomes
				// "SUM(R1C1:R3C1)", and its start offset still marks the whole call.
				case 0x10: //semi
				{
					int loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "SUM(");
					m_Node.Append(")");
					// Skips the subtype byte and a 2-byte field, making a 4-byte token with the
					// id.
					pos += 3;
					break;
				}
				case 0x04:
				{
					pos += 3;
					ushort choose_count = BitConverter.ToUInt16(data, pos);
					pos = pos + choose_count;
					break;
				}
				// Other attributes write no text here and are passed over as 4-byte tokens.
				default:
				{
					pos += 3;
					break;
				}
			}
		}

		/// <summary>
		/// Converts a 0-based column to one or two letters. The first letter is column / 26 and the
		/// second is column % 26: 0 gives A, 25 gives Z, 26 gives AA, 27 gives AB and 255 gives IV.
		/// </summary>
		private void CreateColumnName(byte column, StringBuilder cellArea)
		{
			var p = (byte) (column / 26);
			var p0 = (byte) (column % 26);
			if (p > 0)
			{
				// p is at least 1 here, so adding 64 gives 'A' for 1; the second letter adds 65
				// because p0 starts at 0.
				var ch1 = (char) (p + 64);
				var ch2 = (char) (p0 + 65);
				cellArea.Append(ch1);
				cellArea.Append(ch2);
			}
			else
			{
				cellArea.Append((char) (p0 + 65));
			}
		}

		/// <summary>
		/// Reads a 16-bit extern sheet index at pos and resolves it to display text through
		/// FormulaHelper. That text starts with '#' when the sheet cannot be resolved.
		/// </summary>
		private string GetSheetName(byte[] data, int pos)
		{
			ushort extIndex = (BitConverter.ToUInt16(data, pos));
			return FormulaHelper.GetSheetName(extIndex, m_Sheets, 0, null);
		}

		/// <summary>
		/// Formats a 12-byte area in R1C1 form. The layout is first row, last row (32 bits each),
		/// first column and last column (16 bits each, flags in their high bytes). Full-height
		/// areas become C..:C.., full-width areas R..:R.., anything else R..C..:R..C...
		/// </summary>
		private string GetCellArea(byte[] data, int pos, int currentRow, int currentColumn, bool refToCurrent)
		{
			var loc1 = (int) (BitConverter.ToInt32(data, pos));
			var loc2 = (int) (BitConverter.ToInt32(data, pos + 4));
			int loc3 = XlsxFormulaHelper2007.GetColumn(data, pos + 8);
			int loc4 = XlsxFormulaHelper2007.GetColumn(data, pos + 10);

			StringBuilder cellArea = new StringBuilder();
			bool isIbit = true;
			bool isJbit = true;
			bool isIbit1 = true;
			bool isJbit1 = true;

			// In each column field's high byte, 0x80 marks the row as relative and 0x40 the
			// column. Each is* flag stays true only when that part is absolute.
			if ((data[pos + 9] & 0x80) != 0)
			{
				isIbit = false;
			}

			if ((data[pos + 9] & 0x40) != 0)
			{
				isJbit = false;
			}

			if ((data[pos + 11] & 0x80) != 0)
			{
				isIbit1 = false;
			}

			if ((data[pos + 11] & 0x40) != 0)
			{
				isJbit1 = false;
			}

			// Rows 0 through 1048575 cover every row of the sheet, so only the columns are
			// written.
			if (loc1 == 0 && loc2 == 1048575) //columns
			{
				cellArea.Append('C');
				if (isJbit)
				{
					// Absolute indices are stored 0-based and printed 1-based: a stored 3 gives
					// C4.
					cellArea.Append(PalFormatter.IntToStr(loc3 + 1));
				}
				else
				{
					// With refToCurrent the stored value is already an offset and is printed as
					// is. A zero offset leaves a bare C.
					if (refToCurrent)
					{
						if (loc3 != 0)
						{
							cellArea.Append('[');
							cellArea.Append(PalFormatter.IntToStr(loc3));
							cellArea.Append(']');
						}
					}
					else if (loc3 - currentColumn != 0)
					{
						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(loc3 - currentColumn));
						cellArea.Append(']');
					}
				}

				cellArea.Append(':');
				cellArea.Append('C');
				if (isJbit1)
				{
					cellArea.Append(PalFormatter.IntToStr(loc4 + 1));
				}
				else
				{
					if (refToCurrent)
					{
						if (loc4 != 0)
						{
							cellArea.Append('[');
							cellArea.Append(PalFormatter.IntToStr(loc4));
							cellArea.Append(']');
						}
					}
					else
					{
						if (loc4 - currentColumn != 0)
						{
							cellArea.Append('[');
							cellArea.Append(PalFormatter.IntToStr(loc4 - currentColumn));
							cellArea.Append(']');
						}
					}
				}
			}
			else if (loc3 == 0 && loc4 == 16383) //rows
			{
				cellArea.Append('R');
				if (isIbit)
				{
					cellArea.Append(PalFormatter.IntToStr(loc1 + 1));
				}
				else
				{
					if (refToCurrent)
					{
						if (loc1 != 0)
						{
							cellArea.Append('[');
							cellArea.Append(PalFormatter.IntToStr(loc1));
							cellArea.Append(']');
						}
					}
					else if (loc1 - currentRow != 0)
					{
						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(loc1 - currentRow));
						cellArea.Append(']');
					}
				}

				cellArea.Append(':');
				cellArea.Append('R');
				if (isIbit1)
				{
					cellArea.Append(PalFormatter.IntToStr(loc2 + 1));
				}
				else
				{
					if (refToCurrent)
					{
						if (loc2 != 0)
						{
							cellArea.Append('[');
							cellArea.Append(PalFormatter.IntToStr(loc2));
							cellArea.Append(']');
						}
					}
					else if (loc2 - currentRow != 0)
					{
						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(loc2 - currentRow));
						cellArea.Append(']');
					}
				}
			}
			else
			{
				cellArea.Append('R');
				if (isIbit)
				{
					cellArea.Append(PalFormatter.IntToStr(loc1 + 1));
				}
				else
				{
					// The subtraction happens only when the stored value is an absolute index.
					// Either way a zero result omits the brackets.
					if (!refToCurrent)
					{
						loc1 = loc1 - currentRow;
					}

					if (loc1 != 0)
					{
						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(loc1));
						cellArea.Append(']');
					}
				}

				cellArea.Append('C');
				if (isJbit)
				{
					cellArea.Append(PalFormatter.IntToStr(loc3 + 1));
				}
				else
				{
					if (!refToCurrent)
					{
						loc3 = loc3 - currentColumn;
					}

					if (loc3 != 0)
					{
						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(loc3));
						cellArea.Append(']');
					}
				}

				cellArea.Append(':');
				cellArea.Append('R');
				if (isIbit1)
				{
					cellArea.Append(PalFormatter.IntToStr(loc2 + 1));
				}
				else
				{
					if (!refToCurrent)
					{
						loc2 = loc2 - currentRow;
					}

					if (loc2 != 0)
					{
						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(loc2));
						cellArea.Append(']');
					}
				}

				cellArea.Append('C');
				if (isJbit1)
				{
					cellArea.Append(PalFormatter.IntToStr(loc4 + 1));
				}
				else
				{
					if (!refToCurrent)
					{
						loc4 = loc4 - currentColumn;
					}

					if (loc4 != 0)
					{
						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(loc4));
						cellArea.Append(']');
					}
				}
			}

			return cellArea.ToString();
		}

		/// <summary>
		/// Formats one cell from separate row and column positions, so GetRefCellArea can point it
		/// at either corner of an area. Relative parts are stored offsets from the current cell,
		/// and they are folded back when they pass the sheet edge.
		/// </summary>
		private string GetRefCell(byte[] data, int rowPos, int columnPos, int currentRow, int currentColumn)
		{
			var strArea = new StringBuilder();

			strArea.Append('R');
			// The relative flags are in the byte after the column's low byte: 0x80 for the row and
			// 0x40 for the column.
			if ((data[columnPos + 1] & 0x80) == 0)
			{
				strArea.Append(BitConverter.ToInt32(data, rowPos) + 1);
			}
			else
			{
				// Offsets are stored modulo the 1048576 rows. A stored 1048575 at current row 5
				// adds up past the last row, so it becomes -1 and prints R[-1].
				int p = BitConverter.ToInt32(data, rowPos);
				if (p + currentRow > 1048575)
				{
					p = p - 1048575 - 1;
				}

				if (p != 0)
				{
					strArea.Append('[');
					strArea.Append(PalFormatter.IntToStr(p));
					strArea.Append(']');
				}
			}

			strArea.Append('C');
			if ((data[columnPos + 1] & 0x40) == 0)
			{
				strArea.Append(XlsxFormulaHelper2007.GetColumn(data, columnPos) + 1);
			}
			else
			{
				// Columns wrap the same way over 16384: a stored 16383 at current column 2 becomes
				// -1 and prints C[-1].
				int p = XlsxFormulaHelper2007.GetColumn(data, columnPos);
				if (p + currentColumn > 16383)
				{
					p = p - 16383 - 1;
				}

				if (p != 0)
				{
					strArea.Append('[');
					strArea.Append(PalFormatter.IntToStr(p));
					strArea.Append(']');
				}
			}

			return strArea.ToString();
		}

		/// <summary>
		/// Formats a relative-area token from stored offsets, not from absolute positions. It
		/// checks for full-width rows first, then for full-height columns, and otherwise builds two
		/// corners with GetRefCell.
		/// </summary>
		private string GetRefCellArea(byte[] data, int pos, int currentRow, int currentColumn)
		{
			var loc1 = BitConverter.ToInt32(data, pos);
			var loc2 = BitConverter.ToInt32(data, pos + 4);
			int loc3 = XlsxFormulaHelper2007.GetColumn(data, pos + 8);
			int loc4 = XlsxFormulaHelper2007.GetColumn(data, pos + 10);

			StringBuilder cellArea = new StringBuilder();
			bool isIbit = true;
			bool isJbit = true;
			bool isIbit1 = true;
			bool isJbit1 = true;

			if ((data[pos + 9] & 0x80) != 0)
			{
				isIbit = false;
			}

			if ((data[pos + 9] & 0x40) != 0)
			{
				isJbit = false;
			}

			if ((data[pos + 11] & 0x80) != 0)
			{
				isIbit1 = false;
			}

			if ((data[pos + 11] & 0x40) != 0)
			{
				isJbit1 = false;
			}

			// Full-width area. A relative row is printed from only the low 16 bits of its field,
			// read as signed, so 65535 in those bits prints R[-1].
			if (loc3 == 0 && loc4 == 16383) //rows
			{
				cellArea.Append('R');
				if (isIbit)
				{
					cellArea.Append(PalFormatter.IntToStr(loc1 + 1));
				}
				else
				{
					cellArea.Append('[');
					cellArea.Append(
						PalFormatter.IntToStr(BitConverter.ToInt16(data, pos)));
					cellArea.Append(']');
				}

				cellArea.Append(':');
				cellArea.Append('R');
				if (isIbit1)
				{
					cellArea.Append(PalFormatter.IntToStr(loc2 + 1));
				}
				else
				{
					cellArea.Append('[');
					cellArea.Append(
						PalFormatter.IntToStr(BitConverter.ToInt16(data, pos + 4)));
					cellArea.Append(']');
				}

				return cellArea.ToString();
			}
			else if (loc1 == 0 && loc2 == 1048575) //columns
			{
				cellArea.Append('C');
				if (isJbit)
				{
					cellArea.Append(loc3 + 1);
				}
				else
				{
					int p = XlsxFormulaHelper2007.GetColumn(data, pos + 8);
					if (p + currentColumn > 16383)
					{
						p = p - 16383 - 1;
					}

					cellArea.Append('[');
					cellArea.Append(PalFormatter.IntToStr(p));
					cellArea.Append(']');
				}

				// When both ends name the same column with the same flag, only one side is
				// written, for example C[1] rather than C[1]:C[1].
				if (!(isJbit1 == isJbit && loc3 == loc4))
				{
					cellArea.Append(':');
					cellArea.Append('C');
					if (isJbit1)
					{
						cellArea.Append(PalFormatter.IntToStr(loc4 + 1));
					}
					else
					{
						int p = XlsxFormulaHelper2007.GetColumn(data, pos + 10);
						if (p + currentColumn > 16383)
						{
							p = p - 16383 - 1;
						}

						cellArea.Append('[');
						cellArea.Append(PalFormatter.IntToStr(p));
						cellArea.Append(']');
					}
				}

				return cellArea.ToString();
			}
			else
			{
				cellArea.Append(GetRefCell(data, pos, pos + 8, currentRow, currentColumn));
				cellArea.Append(':');
				cellArea.Append(GetRefCell(data, pos + 4, pos + 10, currentRow, currentColumn));
				return cellArea.ToString();
			}
		}

		/// <summary>
		/// Formats one cell from a 32-bit row at pos and a 2-byte column at pos+4. Relative parts
		/// are written as offsets from the current cell.
		/// </summary>
		private string GetCell(byte[] data, int pos, int currentRow, int currentColumn)
		{
			var loc1 = (int) (BitConverter.ToInt32(data, pos));
			var loc2 = (int) (XlsxFormulaHelper2007.GetColumn(data, pos + 4));
			bool isIbit = true;
			bool isJbit = true;
			byte subLoc;

			// The column's high byte holds the flags: 0x40 makes the column relative and 0x80 the
			// row.
			subLoc = data[pos + 5];
			if ((subLoc & 0x40) != 0)
				isJbit = false;
			if ((subLoc & 0x80) != 0)
				isIbit = false;

			StringBuilder strArea = new StringBuilder();
			strArea.Append('R');
			// Absolute rows print 1-based, so a stored 9 gives R10. A relative stored 9 at current
			// row 7 gives R[2], and at current row 9 a bare R.
			if (isIbit)
			{
				strArea.Append(PalFormatter.IntToStr(loc1 + 1));
			}
			else if (loc1 - currentRow != 0)
			{
				strArea.Append('[');
				strArea.Append(PalFormatter.IntToStr(loc1 - currentRow));
				strArea.Append(']');
			}

			strArea.Append('C');
			if (isJbit)
			{
				strArea.Append(PalFormatter.IntToStr(loc2 + 1));
			}
			else if (loc2 - currentColumn != 0)
			{
				strArea.Append('[');
				strArea.Append(PalFormatter.IntToStr(loc2 - currentColumn));
				strArea.Append(']');
			}

			return strArea.ToString();
		}

		/// <summary>
		/// Builds a call to a user-defined function. The argument count byte includes the operand
		/// holding the function's name text, so cnt is the number of real arguments.
		/// </summary>
		private void GetUserFunction(byte[] data, int pos, ArrayList posList)
		{
			int loc;

			int cnt = data[pos] - 1;
			// Commas go in at the starts of the top cnt-1 operands, from the rightmost leftwards.
			// Each insertion then lies after every offset still to be used.
			for (int i = 1; i < cnt; i++)
			{
				loc = (int) (posList[posList.Count - i]);
				m_Node.Insert(loc, ',');
			}

			// The first real argument starts right after the name. For MYFN(a,b) the stack holds
			// name, a, b: a comma goes in before b, '(' before a, and both argument entries are
			// then dropped.
			int pos1 = posList.Count - cnt;
			if (pos1 < posList.Count)
				loc = (int) (posList[(int)(pos1)]);
			else
			{
				loc = m_Node.Length;
				posList.Add((int)(loc));
			}
				
			// '(' is inserted directly after the name text, so the stack entry of the name now
			// marks the start of the whole call.
			m_Node.Insert(loc, "(");
			if (data[pos] - 1 > 0)
			{
				posList.RemoveRange(posList.Count - data[pos] + 1, data[pos] - 1);
			}

			m_Node.Append(")");
		}

		/// <summary>
		/// Builds a call to a function with a variable argument count. The count byte is at pos and
		/// the 16-bit function number at pos+1. Number 255 means a user-defined function whose name
		/// is itself an operand.
		/// </summary>
		private void GetVarFunction(byte[] data, int pos, ArrayList posList)
		{
			int loc;
			var fno = (ushort) BitConverter.ToUInt16(data, pos + 1);
			if (fno == 255)
			{
				GetUserFunction(data, pos, posList);
				return;
			}
			else
			{
				// For SUM over a, b, c with a count of 3, commas go in before c and then before b.
				// Working from the top down keeps the lower offsets valid.
				for (int i = 1; i < data[pos]; i++)
				{
					loc = (int) (posList[posList.Count - i]);
					m_Node.Insert(loc, ',');
				}

				// With a count of 0 there is no argument to attach to, so the current end becomes
				// a new operand position and the call starts there.
				int pos1 = posList.Count - data[pos];

				if (pos1 < posList.Count)
					loc = (int)(posList[pos1]);
				else
				{
					loc = m_Node.Length;
					posList.Add((int) (loc));
				}
					

				// Common function numbers map straight to names. Numbers not listed are looked up
				// in FunctionInfo in the default case.
				switch (fno)
				{
					case 0:
						m_Node.Insert(loc, "COUNT(");
						break;
					case 1:
						m_Node.Insert(loc, "IF(");
						break;
					case 0x04:
						m_Node.Insert(loc, "SUM(");
						break;
					case 0x05:
						m_Node.Insert(loc, "AVERAGE(");
						break;
					case 0x06:
						m_Node.Insert(loc, "MIN(");
						break;
					case 0x07:
						m_Node.Insert(loc, "MAX(");
						break;
					case 0x08:
						m_Node.Insert(loc, "ROW(");
						break;
					case 0x09:
						m_Node.Insert(loc, "COLUMN(");
						break;
					case 0x0b:
						m_Node.Insert(loc, "NPV(");
						break;
					case 0x0c:
						m_Node.Insert(loc, "STDEV(");
						break;
					case 0x0d:
						m_Node.Insert(loc, "DOLLAR(");
						break;
					case 0x0e:
						m_Node.Insert(loc, "FIXED(");
						break;
					case 0x1c:
						m_Node.Insert(loc, "LOOKUP(");
						break;
					case 0x1d:
						m_Node.Insert(loc, "INDEX(");
						break;
					case 36:
						m_Node.Insert(loc, "AND(");
						break;
					case 37:
						m_Node.Insert(loc, "OR(");
						break;
					case 46:
						m_Node.Insert(loc, "VAR(");
						break;
					case 49:
						m_Node.Insert(loc, "LINEST(");
						break;
					case 50:
						m_Node.Insert(loc, "TREND(");
						break;
					case 51:
						m_Node.Insert(loc, "LOGEST(");
						break;
					case 52:
						m_Node.Insert(loc, "GROWTH(");
						break;
					case 56:
						m_Node.Insert(loc, "PV(");
						break;
					case 57:
						m_Node.Insert(loc, "FV(");
						break;
					case 59:
						m_Node.Insert(loc, "PMT(");
						break;
					case 62:
						m_Node.Insert(loc, "IRR(");
						break;
					case 64:
						m_Node.Insert(loc, "MATCH(");
						break;
					case 70:
						m_Node.Insert(loc, "WEEKDAY(");
						break;
					case 78:
						m_Node.Insert(loc, "OFFSET(");
						break;
					case 82:
						m_Node.Insert(loc, "SEARCH(");
						break;
					case 100:
						m_Node.Insert(loc, "CHOOSE(");
						break;
					case 101:
						m_Node.Insert(loc, "HLOOKUP(");
						break;
					case 102:
						m_Node.Insert(loc, "VLOOKUP(");
						break;
					case 109:
						m_Node.Insert(loc, "LOG(");
						break;
					case 115:
						m_Node.Insert(loc, "LEFT(");
						break;
					case 116:
						m_Node.Insert(loc, "RIGHT(");
						break;
					case 120:
						m_Node.Insert(loc, "SUBSTITUTE(");
						break;
					case 124:
						m_Node.Insert(loc, "FIND(");
						break;
					case 125:
						m_Node.Insert(loc, "CELL(");
						break;
					case 144:
						m_Node.Insert(loc, "DDB(");
						break;
					case 148:
						m_Node.Insert(loc, "INDIRECT(");
						break;
					case 169:
						m_Node.Insert(loc, "COUNTA(");
						break;
					case 183:
						m_Node.Insert(loc, "PRODUCT(");
						break;
					case 193:
						m_Node.Insert(loc, "STDEVP(");
						break;
					case 194:
						m_Node.Insert(loc, "VARP(");
						break;
					case 197:
						m_Node.Insert(loc, "TRUNC(");
						break;
					case 204:
						m_Node.Insert(loc, "DOLLAR(");
						break;
					case 216:
						m_Node.Insert(loc, "RANK(");
						break;
					case 219:
						m_Node.Insert(loc, "ADDRESS(");
						break;
					case 220:
						m_Node.Insert(loc, "DAYS360(");
						break;
					case 227:
						m_Node.Insert(loc, "MEDIAN(");
						break;
					case 228:
						m_Node.Insert(loc, "SUMPRODUCT(");
						break;
					case 269:
						m_Node.Insert(loc, "AVEDEV(");
						break;
					case 270:
						m_Node.Insert(loc, "BETADIST(");
						break;
					case 272:
						m_Node.Insert(loc, "BETAINV(");
						break;
					case 317:
						m_Node.Insert(loc, "PROB(");
						break;
					case 318:
						m_Node.Insert(loc, "DEVSQ(");
						break;
					case 319:
						m_Node.Insert(loc, "GEOMEAN(");
						break;
					case 320:
						m_Node.Insert(loc, "HARMEAN(");
						break;
					case 321:
						m_Node.Insert(loc, "SUMSQ(");
						break;
					case 322:
						m_Node.Insert(loc, "KURT(");
						break;
					case 323:
						m_Node.Insert(loc, "SKEW(");
						break;
					case 324:
						m_Node.Insert(loc, "ZTEST(");
						break;
					case 329:
						m_Node.Insert(loc, "PERCENTRANK(");
						break;
					case 330:
						m_Node.Insert(loc, "MODE(");
						break;
					case 336:
						m_Node.Insert(loc, "CONCATENATE(");
						break;
					case 344:
						m_Node.Insert(loc, "SUBTOTAL(");
						break;
					case 345:
						m_Node.Insert(loc, "SUMIF(");
						break;
					case 354:
						m_Node.Insert(loc, "ROMAN(");
						break;
					case 358:
						m_Node.Insert(loc, "GETPIVOTDATA(");
						break;
					case 359:
						m_Node.Insert(loc, "HYPERLINK(");
						break;
					case 361:
						m_Node.Insert(loc, "AVERAGEA(");
						break;
					case 363:
						m_Node.Insert(loc, "MINA(");
						break;
					case 364:
						m_Node.Insert(loc, "STDEVPA(");
						break;
					case 366:
						m_Node.Insert(loc, "STDEVA(");
						break;
					case 367:
						m_Node.Insert(loc, "VARA(");
						break;
					// Unlisted numbers take their name from FunctionInfo. If the lookup finds
					// nothing, the method returns before writing a name or the closing
					// parenthesis.
					default:
						{
							FunctionInfo info = FunctionInfo.GetFunction(fno);
							if (info != null)
							{
								m_Node.Insert(loc, info.Name + "(");
							}
							else
							{
								return;
							}
							break;
						}
				}
			}

			// Drops the entries of all arguments except the first. That entry now points at the
			// function name and stands for the whole call.
			if (data[pos] - 1 > 0)
			{
				posList.RemoveRange(posList.Count - data[pos] + 1, data[pos] - 1);
			}

			m_Node.Append(")");
		}

		/// <summary>
		/// Builds a call to a function whose argument count is fixed by its number. Zero-argument
		/// functions push a new operand. One-argument functions insert the name before the top
		/// operand. Functions with more arguments insert commas from the top down, insert the name
		/// before the lowest argument and pop the rest. The closing parenthesis is appended last.
		/// </summary>
		private void GetFixFunction(byte[] data, int pos, ArrayList posList)
		{
			int loc;
			var fno = (ushort) BitConverter.ToUInt16(data, pos);
			switch (fno)
			{
				// One-argument pattern: the name goes in before the top operand, and that entry
				// keeps marking the start of the call.
				case 2:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISNA(");
					break;
				}
				case 3:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISERROR(");
					break;
				}
				// Zero-argument pattern: the current end is pushed as a new operand and the name
				// with '(' is appended, so NA() comes out once ')' is added.
				case 10:
				{
					posList.Add((int) (m_Node.Length));
					m_Node.Append("NA(");
					break;
				}
				case 15:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "SIN(");
					break;
				}
				case 16:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "COS(");
					break;
				}
				case 17:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "TAN(");
					break;
				}
				case 18:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ATAN(");
					break;
				}
				case 19:
				{
					posList.Add((int) (m_Node.Length));
					m_Node.Append("PI(");
					break;
				}
				case 20:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "SQRT(");
					break;
				}
				case 21:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "EXP(");
					break;
				}
				case 22:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "LN(");
					break;
				}
				case 23:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "LOG10(");
					break;
				}
				case 24:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ABS(");
					break;
				}
				case 25:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "INT(");
					break;
				}
				case 26:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "SIGN(");
					break;
				}
				// Two-argument pattern. With fewer than two operands on the stack the method
				// returns and writes nothing. Otherwise a comma goes before the second argument,
				// the name before the first, and the top entry is popped.
				case 27:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "ROUND(");
					posList.RemoveAt(posList.Count - 1);
					// After the pop, the top entry is set to loc, the offset where the function
					// name was inserted.
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 30:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "REPT(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				// Three-argument pattern: commas before the third and second arguments, the name
				// before the first, then both later entries are removed so the first argument's
				// entry marks the call.
				case 31:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = (int) (posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "MID(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 32:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "LEN(");
					break;
				}
				case 33:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "VALUE(");
					break;
				}
				case 34:
				{
					posList.Add((int) (m_Node.Length));
					m_Node.Append("TRUE(");
					break;
				}
				case 35:
				{
					posList.Add((int) (m_Node.Length));
					m_Node.Append("FALSE(");
					break;
				}
				case 38:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "NOT(");
					break;
				}
				// Removes the second-from-top entry and then overwrites the top with loc. This
				// leaves the same stack as popping the top, because loc is where MOD( was
				// inserted.
				case 39:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "MOD(");
					posList.RemoveRange(posList.Count - 2, 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 40:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = (int) (posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DCOUNT(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				// Removes the two entries below the top and then overwrites the top with loc. The
				// net stack is the same as in the other three-argument cases.
				case 41:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = (int) (posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DSUM(");
					posList.RemoveRange(posList.Count - 3, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 42:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = (int) (posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DAVERAGE(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 43:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DMIN(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 44:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DMAX(");
					posList.RemoveRange(posList.Count - 2, 2);
					// The else branch re-creates an entry at loc if the stack were empty after the
					// removal.
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					else
						posList.Add((int) (loc));
					break;
				}
				case 45:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DSTDEV(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 47:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DVAR(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 48:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "TEXT(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				// Zero-argument pattern again: RAND( is appended at the end as a new operand.
				case 63:
				{
					posList.Add((int) (m_Node.Length));
					m_Node.Append("RAND(");
					break;
				}
				case 65:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DATE(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					else
						posList.Add((int) (loc));
					break;
				}
				case 66:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "TIME(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 67:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "DAY(");
					break;
				}
				case 68:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "MONTH(");
					break;
				}
				case 69:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "YEAR(");
					break;
				}
				case 71:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "HOUR(");
					break;
				}
				case 72:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "MINUTE(");
					break;
				}
				case 73:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "SECOND(");
					break;
				}
				case 74:
				{
					posList.Add((int) (m_Node.Length));
					m_Node.Append("NOW(");
					break;
				}
				case 75:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "AREAS(");
					break;
				}
				case 76:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ROWS(");
					break;
				}
				case 77:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "COLUMNS(");
					break;
				}
				case 83:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "TRANSPOSE(");
					break;
				}
				case 97:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "ATAN2(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 98:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ASIN(");
					break;
				}
				case 99:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ACOS(");
					break;
				}
				case 105:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISREF(");
					break;
				}
				case 111:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "CHAR(");
					break;
				}
				case 112:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "LOWER(");
					break;
				}
				case 113:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "UPPER(");
					break;
				}
				case 114:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "PROPER(");
					break;
				}
				case 117:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "EXACT(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 118:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "TRIM(");
					break;
				}
				// Four-argument pattern: commas before the fourth, third and second arguments, the
				// name before the first, then the three later entries are removed.
				case 119:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "REPLACE(");
					posList.RemoveRange(posList.Count - 3, 3);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 121:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "CODE(");
					break;
				}
				case 127:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISTEXT(");
					break;
				}
				case 128:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISNUMBER(");
					break;
				}
				case 129:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISBLANK(");
					break;
				}
				case 130:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "T(");
					break;
				}
				case 131:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "N(");
					break;
				}
				case 140:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "DATEVALUE(");
					break;
				}
				case 141:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "TIMEVALUE(");
					break;
				}
				case 142:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "SLN(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 143:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "SYD(");
					posList.RemoveRange(posList.Count - 3, 3);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 163:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "MDETERM(");
					break;
				}
				case 164:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "MINVERSE(");
					break;
				}
				case 165:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "MMULT(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 184:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "FACT(");
					break;
				}
				case 189:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DPRODUCT(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 190:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISNONTEXT(");
					break;
				}
				case 195:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DSTDEVP(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 196:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DVARP(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 198:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ISLOGICAL(");
					break;
				}
				case 199:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DCOUNTA(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 212:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "ROUNDUP(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 213:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "ROUNDDOWN(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 214:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ASC(");
					break;
				}
				case 215:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "WIDECHAR(");
					break;
				}
				// Function number 221 is given in hex; like the other zero-argument cases, it
				// records the current end before appending the name.
				case 0xdd:
				{
					loc = (int) (m_Node.Length);
					m_Node.Append("TODAY(");
					posList.Add((int) (loc));
					break;
				}
				case 229:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "SINH(");
					break;
				}
				case 230:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "COSH(");
					break;
				}
				case 231:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "TANH(");
					break;
				}
				case 232:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ASINH(");
					break;
				}
				case 233:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ACOSH(");
					break;
				}
				case 234:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ATANH(");
					break;
				}
				case 235:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "DGET(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				// Two-argument case that pops without reassigning the top. The remaining top
				// already holds the first argument's offset, which is where the name was inserted.
				case 252:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "FREQUENCY(");
					posList.RemoveAt(posList.Count - 1);
					break;
				}
				case 273:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "BINOMDIST(");
					posList.RemoveRange(posList.Count - 3, 3);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 274:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "CHIDIST(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 275:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "CHIINV(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 276:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "COMBIN(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 277:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "CONFIDENCE(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 278:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "CRITBINOM(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 279:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "EVEN(");
					break;
				}
				case 280:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "EXPONDIST(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 281:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "FDIST(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 282:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "FINV(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 283:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "FISHER(");
					break;
				}
				case 284:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "FISHERINV(");
					break;
				}
				// Four-argument statistical function. It needs four operands on the stack and
				// otherwise returns with no output.
				case 286:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "GAMMADIST(");
					posList.RemoveRange(posList.Count - 3, 3);
					break;
				}
				case 287:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "GAMMAINV(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				// Two-argument rounding function: the comma goes before the significance argument
				// and the name before the number.
				case 285:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "FLOOR(");
					posList.RemoveAt(posList.Count - 1);
					break;
				}
				case 288:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "CEILING(");
					posList.RemoveAt(posList.Count - 1);
					break;
				}
				case 289:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "HYPGEOMDIST(");
					posList.RemoveRange(posList.Count - 3, 3);
					break;
				}
				case 290:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "LOGNORMDIST(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 291:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "LOGINV(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 292:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "NEGBINOMDIST(");
					posList.RemoveRange(posList.Count - 2, 2);
					break;
				}
				case 293:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "NORMDIST(");
					posList.RemoveRange(posList.Count - 3, 3);
					break;
				}
				case 294:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "NORMSDIST(");
					break;
				}
				case 295:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "NORMINV(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 296:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "NORMSINV(");
					break;
				}
				case 297:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "STANDARDIZE(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 298:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "ODD(");
					break;
				}
				case 299:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "PERMUT(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 300:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "POISSON(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 301:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "TDIST(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 302:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "WEIBULL(");
					posList.RemoveRange(posList.Count - 3, 3);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 303:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "SUMXMY2(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 304:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "SUMX2MY2(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 305:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "SUMX2PY2(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 306:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "CHITEST(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 307:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "CORREL(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 308:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "COVAR(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 309:
				{
					if (posList.Count < 3)
						return;
					int cnt = 1;
					for (; cnt < 3; cnt++)
					{
						loc = ((int) posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 3]);
					m_Node.Insert(loc, "FORECAST(");
					posList.RemoveRange(posList.Count - 2, 2);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 310:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "FTEST(");
					posList.RemoveAt(posList.Count - 1);
					break;
				}
				case 311:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "INTERCEPT(");
					posList.RemoveAt(posList.Count - 1);
					break;
				}
				case 312:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = ((int) posList[posList.Count - 2]);
					m_Node.Insert(loc, "PEARSON(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 313:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = ((int) posList[posList.Count - 2]);
					m_Node.Insert(loc, "RSQ(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 314:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = ((int) posList[posList.Count - 2]);
					m_Node.Insert(loc, "STEYX(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 315:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "SLOPE(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				// Four-argument test function: commas before the last three arguments, the name
				// before the first, and the three later entries removed.
				case 316:
				{
					if (posList.Count < 4)
						return;
					int cnt = 1;
					for (; cnt < 4; cnt++)
					{
						loc = (int) (posList[posList.Count - cnt]);
						m_Node.Insert(loc, ',');
					}

					loc = (int) (posList[posList.Count - 4]);
					m_Node.Insert(loc, "TTEST(");
					posList.RemoveRange(posList.Count - 3, 3);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 325:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "LARGE(");
					posList.RemoveAt(posList.Count - 1);
					break;
				}
				case 326:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "SMALL(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 327:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "QUARTILE(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 328:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "PERCENTILE(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 331:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "TRIMMEAN(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 332:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "TINV(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				case 337:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "POWER(");
					posList.RemoveAt(posList.Count - 1);
					break;
				}
				case 342:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "RADIANS(");
					break;
				}
				case 343:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "DEGREES(");
					break;
				}
				case 346:
				{
					if (posList.Count < 2)
						return;
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, ',');
					loc = (int) (posList[posList.Count - 2]);
					m_Node.Insert(loc, "COUNTIF(");
					posList.RemoveAt(posList.Count - 1);
					if (posList.Count > 0)
						posList[posList.Count - 1] = (int) (loc);
					break;
				}
				// One-argument function: its argument is usually a range, and the name is inserted
				// before it.
				case 347:
				{
					loc = (int) (posList[posList.Count - 1]);
					m_Node.Insert(loc, "COUNTBLANK(");
					break;
				}
				// Numbers not listed take their name and argument count from FunctionInfo,
				// treating MaxParam as the exact count. With fewer operands than that on the
				// stack, or no entry in the table, nothing is written.
				default:
				{
					FunctionInfo info = FunctionInfo.GetFunction(fno);
					if (info != null)
					{
						if (posList.Count < info.MaxParam)
							return;
						int cnt = 1;
						for (; cnt < info.MaxParam; cnt++)
						{
							loc = ((int) posList[posList.Count - cnt]);
							m_Node.Insert(loc, ',');
						}

						loc = (int) (posList[posList.Count - info.MaxParam]);
						m_Node.Insert(loc, info.Name + "(");
						// Removes the entries of every argument but the first. A single-argument
						// function keeps its only entry.
						if (info.MaxParam > 1)
						{
							posList.RemoveRange(posList.Count - info.MaxParam + 1,
								info.MaxParam - 1);
						}

						if (posList.Count > 0)
							posList[posList.Count - 1] = (int) (loc);
					}
					else
					{
						return;
					}

					break;
				}
			}

			// Closes the call for every case that did not return early. The text between the name
			// and ')' is the argument list built from the operands.
			m_Node.Append(")");
		}
	}
}
