/*
 * Turns a stored postfix formula token stream into formula text that starts with '='.
 * DecodeFormula reads the bytes one token at a time. Operand tokens append their text to one
 * shared StringBuilder and push the offset where that text began onto a list used as a stack.
 * Operator and function tokens then splice operators, separators and function names into the
 * buffer at those offsets and pop the entries they consume. References are formatted by the
 * Format* helpers, calls by the three Append*Function helpers, and array constants by
 * AppendArrayConstant through the extraDataPosition cursor. Unknown token codes and some length
 * checks make DecodeFormula return null instead of text.
 */
using System;
using System.Text;
using System.Collections;

namespace Aspose.Cells
{
	/// <summary>
	/// Holds the worksheet collection, which supplies Name entries, external link tables and sheet
	/// names while decoding. Each DecodeFormula call clears and reuses the same buffer and cursor,
	/// so one instance decodes one formula at a time.
	/// </summary>
	internal sealed class FormulaDecoder
	{
		/// <summary>
		/// Output buffer shared by every helper. Each recorded stack position is an offset into
		/// this one builder, so text must only be inserted at or after the top operand's offset, or
		/// appended.
		/// </summary>
		private StringBuilder formula;

		/// <summary>
		/// Source of the Name entries read through cjcq, the link tables reached through cjev and
		/// cjez, the sheet count, and the sheet-name formatting used for names, external names and
		/// 3D references.
		/// </summary>
		[FieldFlag]
		private readonly WorksheetCollection worksheets;

		private int tokenLength;

		/// <summary>
		/// Read cursor for array-constant values stored after the token stream. AppendArrayConstant
		/// advances it past each array it reads, so several arrays in one formula are read back to
		/// back from the same block.
		/// </summary>
		private int extraDataPosition;

		/// <summary>
		/// When true, cell and area references are wrapped in "#myREF;" and "#;", 3D references are
		/// enclosed in square brackets, and error references are written as "#REF;" instead of
		/// "#REF!".
		/// </summary>
		internal bool UseBracketedRefs = true;

		/// <summary>
		/// Only stores the collection; the buffer is created here once and cleared at the start of
		/// each decode.
		/// </summary>
		internal FormulaDecoder(WorksheetCollection c)
		{
			formula = new StringBuilder();
			worksheets = c;
		}

		/// <summary>
		/// Reads a 16-bit, 1-based index at offset, so a stored 1 selects the first cjcq entry. It
		/// writes the literal "#/" and then that entry's Text. The caller pushes the operand offset
		/// before calling.
		/// </summary>
		private void AppendName(byte[] data, int offset)
		{
			int num = BitConverter.ToUInt16(data, offset) - 1;
			formula.Append("#/");

            formula.Append(worksheets.cjcq[num].Text);
		}

		/// <summary>
		/// Decodes with no explicit length. An offset of -1 selects the layout with a 32-bit token
		/// length at the start of data. Any other offset decodes from there to the end of data.
		/// </summary>
		internal string ParseFormula(int offset, byte[] data, int baseRow, int baseColumn, bool option)
		{
			return DecodeFormula(offset, -1, data, baseRow, baseColumn, option);
		}

		/// <summary>
		/// Returns the decoded text with '=' prefixed, or null. Reference and function tokens come
		/// in sets of three codes 32 apart (for example 36, 68 and 100), and each set shares one
		/// handler. Every handler advances num by the full byte length of its token, so the next
		/// iteration starts on a code byte.
		/// </summary>
		internal string DecodeFormula(int offset, int length, byte[] data, int baseRow, int baseColumn, bool option)
		{
			int num = offset;
			int end = data.Length;
			// With an explicit length the tokens occupy offset up to offset+length, and array data
			// starts four bytes past that. For offset 10 and length 20, tokens end at 30 and array
			// data is read from 34.
			if (length != -1)
			{
				tokenLength = length;
				extraDataPosition = num + length + 4;
				end = num + length;
			}
			else if (num == -1)
			{
				// Header layout: a 32-bit length at data[0] precedes tokens starting at byte 4. A
				// stored length of 10 gives tokens in bytes 4 to 13 and array data from byte 18.
				num = 4;
				tokenLength = BitConverter.ToInt32(data, 0);
				extraDataPosition = num + tokenLength + 4;
				end = num + tokenLength;
			}
			else
			{
				// Without a length the tokens run to the end of data. The array cursor stays 0
				// until the first array token sets it.
				tokenLength = 0;
				extraDataPosition = 0;
			}
			// A declared length that runs past the buffer yields null before anything is written.
			if (end > data.Length)
			{
				return null;
			}
			formula.Remove(0, formula.Length);
			string text = null;
			bool flag = false;
			// Stack of start offsets, one per operand not yet consumed. The top operand's text
			// always runs from its offset to the end of the buffer, and lower entries hold offsets
			// no larger than it. Inserting at the top offset therefore leaves every lower entry
			// valid.
			ArrayList arrayList = new ArrayList();
			while (num < end)
			{
				int index;
				// Codes 3 to 21 other than 20 read the top stack entry. An empty stack therefore
				// ends decoding with null instead of an index error.
				if (data[num] >= 3 && data[num] <= 21 && data[num] != 20 && arrayList.Count == 0)
				{
					return null;
				}
				switch (data[num])
				{
				// Codes 1 and 2 are not handled and yield null.
				case 1:
				case 2:
					return null;
				// Binary operators place the operator in front of the right operand, which puts it
				// between the two operands. They then pop the right operand's entry, so the left
				// operand's offset now marks the combined expression. For example, TRUE() at 0 and
				// FALSE() at 6 turn "TRUE()FALSE()" into "TRUE()+FALSE()", and the stack becomes
				// [0].
				case 3:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '+');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 4:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '-');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 5:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '*');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 6:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '/');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 7:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '^');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 8:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '&');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 9:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '<');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 10:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, "#");
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 11:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '=');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 12:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, "<>");
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 13:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '>');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 14:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, "<=");
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 15:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, ">=");
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 16:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '(');
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				case 17:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, ":");
					arrayList.RemoveAt(arrayList.Count - 1);
					num++;
					continue;
				// Codes 18 and 19 insert a space or a comma before the top operand and, unlike the
				// operators above, pop nothing.
				case 18:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, " ");
					num++;
					continue;
				case 19:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, ",");
					num++;
					continue;
				// The percent sign follows the operand just completed, which ends at the buffer
				// end. It is appended and needs no stack entry, which is why code 20 is exempt
				// from the empty-stack check.
				case 20:
					formula.Append('%');
					num++;
					continue;
				// '(' at the top operand's offset and ')' at the buffer end enclose exactly that
				// operand. Its entry stays in place and now marks the start of the bracketed text.
				case 21:
					index = (int)arrayList[arrayList.Count - 1];
					formula.Insert(index, '(');
					formula.Append(')');
					num++;
					continue;
				// Pushes a zero-length operand at the buffer end. Function handlers then count it
				// as an argument and put separators around the empty slot.
				case 22:
					arrayList.Add(formula.Length);
					num++;
					continue;
				// String literal: a 16-bit character count follows the code byte, then that many
				// UTF-16 characters, so the token spans 3 + 2 × count bytes. The bound check keeps
				// the text inside data. Embedded quotes are doubled, so a"b becomes "a""b". A
				// count of 0 still writes an empty pair of quotes as the operand.
				case 23:
				{
					num++;
					int num2 = BitConverter.ToUInt16(data, num);
					if (num + 2 + 2 * num2 > data.Length)
					{
						return null;
					}
					if (num2 != 0)
					{
						text = Encoding.Unicode.GetString(data, num + 2, 2 * num2);
						text = text.Replace("\"", "\"\"");
					}
					num += 2 * num2 + 2;
					arrayList.Add(formula.Length);
					formula.Append('"');
					if (num2 != 0)
					{
						formula.Append(text);
					}
					formula.Append('"');
					continue;
				}
				// ProcessAttribute starts at the subtype byte after the code and moves num past
				// the whole attribute.
				case 25:
					num++;
					this.ProcessAttribute(data, ref num, arrayList);
					continue;
				// The byte after the code goes to ErrorValue.agsm, and its text is pushed as an
				// operand; the token is two bytes.
				case 28:
					arrayList.Add(formula.Length);
					num++;
					formula.Append(ErrorValue.agsm(data[num]));
					num++;
					continue;
				// A zero byte gives FALSE() and any other value gives TRUE(); the token is two
				// bytes.
				case 29:
					num++;
					arrayList.Add(formula.Length);
					if (data[num] == 0)
					{
						formula.Append("FALSE()");
					}
					else
					{
						formula.Append("TRUE()");
					}
					num++;
					continue;
				case 30:
				{
					// An unsigned 16-bit integer follows the code byte and is written through
					// NumberFormatter.aped; three bytes in all.
					ushort num3 = BitConverter.ToUInt16(data, num + 1);
					arrayList.Add(formula.Length);
					formula.Append(NumberFormatter.aped((int)num3));
					num += 3;
					continue;
				}
				case 31:
				{
					// An 8-byte double follows the code byte; nine bytes in all. Values of at
					// least 1E+21, and values whose magnitude is at most 1E-21 (zero included), go
					// through NumberFormatter.apeg. Everything else, including large negatives
					// such as -1E+25, goes through DoubleFormatter.stt.
					double num4 = BitConverter.ToDouble(data, num + 1);
					arrayList.Add(formula.Length);
					if (num4 >= 1E+21 || Math.Abs(num4) <= 1E-21)
					{
						formula.Append(NumberFormatter.apeg(num4));
					}
					else
					{
						formula.Append(DoubleFormatter.stt(num4));
					}
					num += 9;
					continue;
				}
				case 32:
				case 64:
				case 96:
					// When no length was given, the value block is taken to begin four bytes past
					// this code byte. The eight token bytes are skipped as a whole, because the
					// array's values come from the block at extraDataPosition rather than from the
					// token.
					if (extraDataPosition == 0)
					{
						extraDataPosition = num + 4;
					}
					this.AppendArrayConstant(data, arrayList);
					num += 8;
					continue;
				case 33:
				case 65:
				case 97:
				{
					// A 16-bit function number follows the code byte; three bytes in all.
					num++;
					this.AppendFixedFunction(data, num, arrayList);
					num += 2;
					continue;
				}
				case 34:
				case 66:
				case 98:
				{
					// An argument-count byte and a 16-bit function number follow the code byte;
					// four bytes in all.
					num++;
					this.AppendVarFunction(data, num, arrayList);
					num += 3;
					continue;
				}
				case 35:
				case 67:
				case 99:
				{
					// A 16-bit name index follows the code byte. The token spans five bytes,
					// although only two are read.
					arrayList.Add(formula.Length);
					num++;
					this.AppendName(data, num);
					num += 4;
					continue;
				}
				case 36:
				case 68:
				case 100:
				{
					// A 32-bit row, a 16-bit column and flag bits in the column's high byte follow
					// the code byte; seven bytes in all.
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append("#myREF;" + this.FormatCell(data, num) + "#;");
					}
					else
					{
						formula.Append(this.FormatCell(data, num));
					}
					num += 6;
					continue;
				}
				case 37:
				case 69:
				case 101:
				{
					// Two 32-bit rows and then two 16-bit columns, each column carrying flag bits
					// in its high byte; thirteen bytes in all.
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append("#myREF;" + this.FormatArea(data, num, baseRow, baseColumn) + "#;");
					}
					else
					{
						formula.Append(this.FormatArea(data, num, baseRow, baseColumn));
					}
					num += 12;
					continue;
				}
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					// These codes are skipped with no output and no stack change; seven bytes
					// counting the code byte.
					num += 7;
					continue;
				case 41:
				case 73:
				case 105:
					// Skipped with no output; three bytes counting the code byte.
					num += 3;
					continue;
				case 42:
				case 74:
				case 106:
				{
					// Only a "#REF" marker is pushed and no address is read; seven bytes counting
					// the code byte.
					arrayList.Add(formula.Length);
					if (UseBracketedRefs)
					{
						formula.Append("#REF;");
					}
					else
					{
						formula.Append("#REF!");
					}
					num += 7;
					continue;
				}
				case 43:
				case 75:
				case 107:
				{
					// Same marker as the previous case, for the thirteen-byte area form.
					arrayList.Add(formula.Length);
					if (UseBracketedRefs)
					{
						formula.Append("#REF;");
					}
					else
					{
						formula.Append("#REF!");
					}
					num += 13;
					continue;
				}
				case 44:
				case 76:
				case 108:
				{
					// FormatCellRelative resolves the stored address against baseRow and
					// baseColumn; seven bytes in all.
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append("#myREF;" + this.FormatCellRelative(data, num, baseRow, baseColumn) + "#;");
					}
					else
					{
						formula.Append(this.FormatCellRelative(data, num, baseRow, baseColumn));
					}
					num += 6;
					continue;
				}
				case 45:
				case 77:
				case 109:
				{
					// FormatAreaRelative resolves both corners against the base cell; thirteen
					// bytes in all.
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append("#myREF;" + this.FormatAreaRelative(data, num, baseRow, baseColumn) + "#;");
					}
					else
					{
						formula.Append(this.FormatAreaRelative(data, num, baseRow, baseColumn));
					}
					num += 12;
					continue;
				}
				case 57:
				case 89:
				case 121:
				{
					arrayList.Add(formula.Length);
					num++;
					// A 16-bit sheet-link index is mapped through cjev().amyn to a position in
					// cjez(). A link found there that reports IsInternal is treated as no link at
					// all.
					int externSheetIndex = BitConverter.ToUInt16(data, num);
					int num5 = this.worksheets.cjev().amyn(externSheetIndex);
					ExternalLink link = null;
					if (this.worksheets.cjez() != null && num5 < this.worksheets.cjez().Count)
					{
						link = this.worksheets.cjez()[num5];
						if (link.IsInternal())
						{
							link = null;
						}
					}
					num += 2;
					// A 16-bit, 1-based name index follows. The advance of four bytes brings the
					// token to seven bytes in all.
					int num6 = (int)BitConverter.ToUInt16(data, num);
					// Without an external link, the index selects a Name entry of the workbook.
					// With one, only add-in links are decoded, and any other link yields null. For
					// an add-in link, entry index-1 of GetLinks() is taken as a CellFormulaRecord
					// and its text is written in upper case.
					if (link == null)
					{
						Name name = this.worksheets.cjcq[num6 - 1];
						formula.Append(name.Text);
					}
					else
					{
						if (!link.IsAddIn())
						{
							return null;
						}
						CellFormulaRecord record = (CellFormulaRecord)link.GetLinks()[num6 - 1];
						formula.Append(record.GetText().ToUpper());
					}
					num += 4;
					continue;
				}
				case 58:
				case 90:
				case 122:
				{
					// 3D cell reference: a 16-bit sheet-link index followed by the same six
					// address bytes as a plain cell; nine bytes in all.
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append('[');
					}
					string text2 = this.GetExternalSheetName(data, num, out flag);
					// An index rejected by GetExternalSheetName becomes "#REF!", and the address
					// bytes are skipped unread. Otherwise the sheet text, a '.', and the formatted
					// address are written.
					if (flag)
					{
						num += 2;
						formula.Append("#REF!");
					}
					else
					{
						formula.Append(text2);
						formula.Append('.');
						num += 2;
						formula.Append(this.FormatCell(data, num));
					}
					if (UseBracketedRefs)
					{
						formula.Append(']');
					}
					num += 6;
					continue;
				}
				case 59:
				case 91:
				case 123:
				{
					// 3D area reference: a 16-bit sheet-link index plus the twelve area bytes;
					// fifteen bytes in all, with the same "#REF!" fallback as the cell form.
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append('[');
					}
					string text3 = this.GetExternalSheetName(data, num, out flag);
					if (flag)
					{
						num += 2;
						formula.Append("#REF!");
					}
					else
					{
						formula.Append(text3);
						formula.Append('.');
						num += 2;
						formula.Append(this.FormatArea(data, num, baseRow, baseColumn));
					}
					if (UseBracketedRefs)
					{
						formula.Append(']');
					}
					num += 12;
					continue;
				}
				case 60:
				case 92:
				case 124:
					// 3D error references write only "#REF!", bracketed when UseBracketedRefs is
					// set. This form skips nine bytes and the area form below skips fifteen.
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append('[');
					}
					formula.Append("#REF!");
					if (UseBracketedRefs)
					{
						formula.Append(']');
					}
					num += 8;
					continue;
				case 61:
				case 93:
				case 125:
					arrayList.Add(formula.Length);
					num++;
					if (UseBracketedRefs)
					{
						formula.Append('[');
					}
					formula.Append("#REF!");
					if (UseBracketedRefs)
					{
						formula.Append(']');
					}
					num += 14;
					continue;
				// Any code without a case here yields null.
				default:
					return null;
				}
			}
			// The '=' is added only after the whole stream is consumed, so no recorded offset ever
			// had to allow for it.
			formula.Insert(0, '=');
			arrayList = null;
			return formula.ToString();
		}

		/// <summary>
		/// Writes an array constant from the block at extraDataPosition: a 32-bit column count, a
		/// 32-bit row count, then rows × columns tagged values in row order. Values in a row are
		/// separated by ',' and rows by ';'. For example, 2 columns and 2 rows of doubles 1, 2, 3,
		/// 4 give {1,2;3,4}. The whole array is pushed as one operand.
		/// </summary>
		private void AppendArrayConstant(byte[] data, ArrayList positions)
		{
			positions.Add(formula.Length);
			formula.Append('{');
			int columns = BitConverter.ToInt32(data, extraDataPosition);
			extraDataPosition += 4;
			int rows = BitConverter.ToInt32(data, extraDataPosition);
			extraDataPosition += 4;
			// Every value needs at least one byte, so a product larger than the remaining bytes
			// cannot fit. The product is taken as a long so large counts cannot overflow. Such
			// arrays, like those with negative counts, are written as {} and nothing further is
			// read.
			if (columns < 0 || rows < 0 || (long)columns * rows > (long)(data.Length - extraDataPosition))
			{
				formula.Append('}');
				return;
			}
			for (int row = 0; row < rows; row++)
			{
				for (int column = 0; column < columns; column++)
				{
					switch (data[extraDataPosition])
					{
					// Tag 0 is an 8-byte double, written in the invariant culture so the decimal
					// separator is always '.'; nine bytes with the tag.
					case 0:
						extraDataPosition++;
						formula.Append(BitConverter.ToDouble(data, extraDataPosition).ToString(System.Globalization.CultureInfo.InvariantCulture));
						extraDataPosition += 8;
						break;
					case 1:
					{
						extraDataPosition++;
						// A string cell is a tag byte, a 16-bit character count and UTF-16 text.
						// An empty string produces no quotes. Embedded quotes are doubled.
						int length = BitConverter.ToUInt16(data, extraDataPosition);
						if (length != 0)
						{
							formula.Append('"');
							string text = Encoding.Unicode.GetString(data, extraDataPosition + 2, length * 2);
							text = text.Replace("\"", "\"\"");
							extraDataPosition += 2 + length * 2;
							formula.Append(text);
							formula.Append('"');
						}
						else
						{
							extraDataPosition += 2;
						}
						break;
					}
					case 2:
						// Tag 2 is true when the next byte equals 1. StringBuilder writes the bool
						// as "True" or "False"; two bytes with the tag.
						formula.Append(data[extraDataPosition + 1] == 1);
						extraDataPosition += 2;
						break;
					case 4:
						// Tag 4 carries the error code in the next byte, formatted through
						// ErrorValue.agsm; the value spans five bytes with the tag.
						formula.Append(ErrorValue.agsm(data[extraDataPosition + 1]));
						extraDataPosition += 5;
						break;
					// Other tags add no text and no separator.
					default:
						continue;
					}
					// Separators go between values only, never after the last column or the last
					// row.
					if (column != columns - 1)
					{
						formula.Append(',');
					}
				}
				if (row != rows - 1)
				{
					formula.Append(';');
				}
			}
			formula.Append('}');
		}

		/// <summary>
		/// Formats an area from absolute coordinates: first and last row as 32-bit values, then
		/// first and last column through BitWriter2.bvao. Bit 128 of the byte at offset+9 (first
		/// corner) or offset+11 (last corner) suppresses the '$' before that row, and bit 64
		/// suppresses the '$' before that column. Rows are written 1-based through
		/// NumberFormatter.aped and columns through CellsHelper.cbpb. The two corners are joined by
		/// ":.".
		/// </summary>
		private string FormatArea(byte[] data, int offset, int baseRow, int baseColumn)
		{
			int num = BitConverter.ToInt32(data, offset);
			int num2 = BitConverter.ToInt32(data, offset + 4);
			int firstCol = BitWriter2.bvao(data, offset + 8);
			int lastCol = BitWriter2.bvao(data, offset + 10);
			StringBuilder stringBuilder = new StringBuilder();
            bool flag1, flag2;
			bool flag = true;
            flag1 = true;
            bool flag3 = true;
            flag2 = true;
			if ((data[offset + 9] & 128) != 0)
			{
				flag = false;
			}
			if ((data[offset + 9] & 64) != 0)
			{
                flag1 = false;
			}
			if ((data[offset + 11] & 128) != 0)
			{
				flag3 = false;
			}
			if ((data[offset + 11] & 64) != 0)
			{
                flag2 = false;
			}
			// Rows 0 through 1048575 cover every row, so only the two columns are written.
			if (num == 0 && num2 == 1048575)
			{
                if (flag1)
				{
					stringBuilder.Append('$');
				}
				CellsHelper.cbpb(stringBuilder, firstCol);
				stringBuilder.Append(':');
				stringBuilder.Append('.');
                if (flag2)
				{
					stringBuilder.Append('$');
				}
				CellsHelper.cbpb(stringBuilder, lastCol);
				return stringBuilder.ToString();
			}
			// Columns 0 through 16383 cover every column, so only the rows are written. For
			// example, stored rows 4 and 9 are passed on as 5 and 10.
			if (firstCol == 0 && lastCol == 16383)
			{
				if (flag)
				{
					stringBuilder.Append('$');
				}
				stringBuilder.Append(NumberFormatter.aped(num + 1));
				stringBuilder.Append(':');
				stringBuilder.Append('.');
                if (flag3)
				{
					stringBuilder.Append('$');
				}
				stringBuilder.Append(NumberFormatter.aped(num2 + 1));
				return stringBuilder.ToString();
			}
            // General case: column, then row, for each corner.
            if (flag1)
			{
				stringBuilder.Append('$');
			}
			CellsHelper.cbpb(stringBuilder, firstCol);
			if (flag)
			{
				stringBuilder.Append('$');
			}
			stringBuilder.Append(NumberFormatter.aped(num + 1));
			stringBuilder.Append(':');
			stringBuilder.Append('.');
            if (flag2)
			{
				stringBuilder.Append('$');
			}
			CellsHelper.cbpb(stringBuilder, lastCol);
			if (flag3)
			{
				stringBuilder.Append('$');
			}
			stringBuilder.Append(NumberFormatter.aped(num2 + 1));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Same layout and flag bits as FormatArea, but rows are resolved by BitWriter2.bvao and
		/// columns by bvap. Each resolution uses the stored value, the base cell and the flag byte
		/// of its own corner. The whole-row and whole-column tests below apply to these resolved
		/// values.
		/// </summary>
		private string FormatAreaRelative(byte[] data, int offset, int baseRow, int baseColumn)
		{
			int num = BitWriter2.bvao(data, offset, baseRow, data[offset + 9]);
			int col = BitWriter2.bvap(data, offset + 8, baseColumn, data[offset + 9]);
			int row = BitWriter2.bvao(data, offset + 4, baseRow, data[offset + 11]);
			int col2 = BitWriter2.bvap(data, offset + 10, baseColumn, data[offset + 11]);
			StringBuilder stringBuilder = new StringBuilder();
            bool flag1 = true;
            bool flag2 = true;
			bool flag = true;
			bool flag3 = true;
			if ((data[offset + 9] & 128) != 0)
			{
                flag1 = false;
			}
			if ((data[offset + 9] & 64) != 0)
			{
                flag2 = false;
			}
			if ((data[offset + 11] & 128) != 0)
			{
				flag = false;
			}
			if ((data[offset + 11] & 64) != 0)
			{
                flag3 = false;
			}
			if (num == 0 && row == 1048575)
			{
                if (flag2)
				{
					stringBuilder.Append('$');
				}
				CellsHelper.cbpb(stringBuilder, col);
				stringBuilder.Append(':');
				stringBuilder.Append('.');
				if (flag3)
				{
					stringBuilder.Append('$');
				}
				CellsHelper.cbpb(stringBuilder, col2);
				return stringBuilder.ToString();
			}
			if (col == 0 && col2 == 16383)
			{
                if (flag1)
				{
					stringBuilder.Append('$');
				}
				stringBuilder.Append(NumberFormatter.aped(num + 1));
				stringBuilder.Append(':');
				stringBuilder.Append('.');
                if (flag)
				{
					stringBuilder.Append('$');
				}
				stringBuilder.Append(NumberFormatter.aped(row + 1));
				return stringBuilder.ToString();
			}
            if (flag2)
			{
				stringBuilder.Append('$');
			}
			CellsHelper.cbpb(stringBuilder, col);
			if (flag1)
			{
				stringBuilder.Append('$');
			}
			stringBuilder.Append(NumberFormatter.aped(num + 1));
			stringBuilder.Append(':');
			stringBuilder.Append('.');
            if (flag3)
			{
				stringBuilder.Append('$');
			}
			CellsHelper.cbpb(stringBuilder, col2);
			if (flag)
			{
				stringBuilder.Append('$');
			}
			stringBuilder.Append(NumberFormatter.aped(row + 1));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Resolves a six-byte cell reference against the base cell. The row comes from the value
		/// at offset and the column from offset+4, both resolved through BitWriter2 with the flag
		/// byte at offset+5. A clear bit 64 puts '$' before the column and a clear bit 128 puts it
		/// before the row. The row text comes from CellsHelper.RowIndexToName.
		/// </summary>
		private string FormatCellRelative(byte[] data, int offset, int baseRow, int baseColumn)
		{
			int row = BitWriter2.bvao(data, offset, baseRow, data[offset + 5]);
			int col = BitWriter2.bvap(data, offset + 4, baseColumn, data[offset + 5]);
			byte b = data[offset + 5];
			StringBuilder stringBuilder = new StringBuilder();
			if ((b & 64) == 0)
			{
				stringBuilder.Append('$');
			}
			CellsHelper.cbpb(stringBuilder, col);
			if ((b & 128) == 0)
			{
				stringBuilder.Append('$');
			}
			stringBuilder.Append(CellsHelper.RowIndexToName(row));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Absolute cell: a 32-bit row at offset, the column through BitWriter2.bvao at offset+4,
		/// and flags in the byte at offset+5. A set bit 128 clears the first flag and a set bit 64
		/// clears the second, and both flags go to CellsHelper.cbpb together with row and column.
		/// </summary>
		private string FormatCell(byte[] data, int offset)
		{
			int row = BitConverter.ToInt32(data, offset);
			int col = BitWriter2.bvao(data, offset + 4);
            bool flag1, flag2;
			flag1 = true;
            flag2 = true;
			byte b = data[offset + 5];
			if ((b & 64) != 0)
			{
                flag2 = false;
			}
			if ((b & 128) != 0)
			{
                flag1 = false;
			}
			return CellsHelper.cbpb(row, col, flag1, flag2);
		}

		/// <summary>
		/// Builds a call whose name is already on the stack as an operand, below its arguments. The
		/// count byte includes that name, so count 3 means two arguments. With stack [name, a1,
		/// a2], ';' goes before a2, '(' before a1, both argument entries are dropped and ')' is
		/// appended, giving NAME(x;y) with the name's entry spanning the call.
		/// </summary>
		private void AppendCustomFunction(byte[] data, int offset, ArrayList positions)
		{
			int num = (int)data[offset] - 1;
			// When the count exceeds the stack depth, nothing is written and the stack is left
			// alone.
			if (num > positions.Count)
			{
				return;
			}
			// Separators are inserted from the top entry downwards. Each insertion happens at a
			// higher offset than the entries still to be used, so those entries stay valid.
			for (int i = 1; i < num; i++)
			{
				int index = (int)positions[positions.Count - i];
				this.formula.Insert(index, ';');
			}
			int num2 = positions.Count - num;
			int index2;
			// With no arguments there is no entry for '(' to go in front of. The buffer end is
			// used instead and is also pushed.
			if (num2 < positions.Count)
			{
				index2 = (int)positions[num2];
			}
			else
			{
				index2 = this.formula.Length;
				positions.Add(index2);
			}
			this.formula.Insert(index2, "(");
			// The argument entries are removed. They lie at or after the inserted '(' and are now
			// out of date, and the name's entry below them spans the whole call.
			if ((int)data[offset] - 1 > 0)
			{
				positions.RemoveRange(positions.Count - (int)data[offset] + 1, (int)data[offset] - 1);
			}
			this.formula.Append(')');
		}

		/// <summary>
		/// offset enters at the subtype byte and leaves past the attribute. Subtype 4 moves three
		/// bytes on, reads a 16-bit value there and moves on by that value, so a value of 6 leaves
		/// offset nine bytes past the subtype byte. Subtype 16 wraps the top operand as SUM(...).
		/// Any other subtype covers three bytes and writes nothing.
		/// </summary>
		private void ProcessAttribute(byte[] data, ref int offset, ArrayList positions)
		{
			switch (data[offset])
			{
			case 4:
			{
				offset += 3;
				ushort num = BitConverter.ToUInt16(data, offset);
				offset += (int)num;
				break;
			}
			case 16:
			{
				int index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "SUM(");
				this.formula.Append(')');
				offset += 3;
				break;
			}
			default:
				offset += 3;
				break;
			}
		}

		/// <summary>
		/// Writes one or two letters for a column number below 256 using base 26. For example, 25
		/// gives "Z", 26 gives "AA", 27 gives "AB", and 255 gives "IV".
		/// </summary>
		private void AppendColumnLetters(byte column, StringBuilder builder)
		{
			byte b = (byte)(column / 26);
			byte b2 = (byte)(column % 26);
			if (b > 0)
			{
				char value = (char)(b + 64);
				char value2 = (char)((int)b2 + 65);
				builder.Append(value);
				builder.Append(value2);
				return;
			}
			builder.Append((char)((int)b2 + 65));
		}

		/// <summary>
		/// Maps the 16-bit sheet-link index through cjev().amyo. A result outside 0 to Count-1 of
		/// the worksheet collection sets isInvalid and returns "-1", which callers replace with
		/// "#REF!". Otherwise the text comes from NameFormatter2.biub, called with the unmapped
		/// index.
		/// </summary>
		private string GetExternalSheetName(byte[] data, int offset, out bool isInvalid)
		{
			isInvalid = false;
			int num = (int)BitConverter.ToUInt16(data, offset);
			int num2 = this.worksheets.cjev().amyo(num);
			if (num2 < 0 || num2 >= this.worksheets.Count)
			{
				isInvalid = true;
				return "-1";
			}
			return NameFormatter2.biub(num, this.worksheets, 0, (Hashtable)null);
		}

		/// <summary>
		/// offset is at the argument-count byte, and the 16-bit function number follows it. For SUM
		/// with three arguments, suppose stack [0, 2, 4] has args of two characters each. ';' is
		/// inserted at 4 and then at 2, "SUM(" at 0, two entries are dropped leaving [0], and ')'
		/// closes the call as SUM(a;b;c).
		/// </summary>
		private void AppendVarFunction(byte[] data, int offset, ArrayList positions)
		{

            ushort funcAttr = BitConverter.ToUInt16(data, offset + 1);
            // Function number 255 means the name was pushed as an operand, so AppendCustomFunction
            // builds the call instead.
            if (funcAttr == 255)
            {
                AppendCustomFunction(data, offset, positions);
                return;
            }

            // A count larger than the stack depth leaves the buffer and stack untouched.
            if ((int)data[offset] > positions.Count)
            {
                return;
            }

            // Separators are placed before each of the top count-1 operands, highest offset first,
            // so the lower entries still point at their operands.
            for (int i = 1; i < ((int)data[offset]); i++)
			{
				int index = (int)positions[positions.Count - i];
				this.formula.Insert(index, ';');
			}
			int num = positions.Count - (int)data[offset];
			int index2;
			// A count of 0 has no first argument. The name goes at the buffer end, which is pushed
			// as the call's operand, giving NAME().
			if (num < positions.Count)
			{
				index2 = (int)positions[num];
			}
			else
			{
				index2 = this.formula.Length;
				positions.Add(index2);
			}
			switch (funcAttr)
			{
			case 0:
				this.formula.Insert(index2, "COUNT(");
				break;
			case 1:
				this.formula.Insert(index2, "IF(");
				break;
			case 4:
				this.formula.Insert(index2, "SUM(");
				break;
			case 5:
				this.formula.Insert(index2, "AVERAGE(");
				break;
			case 6:
				this.formula.Insert(index2, "MIN(");
				break;
			case 7:
				this.formula.Insert(index2, "MAX(");
				break;
			case 8:
				this.formula.Insert(index2, "ROW(");
				break;
			case 9:
				this.formula.Insert(index2, "COLUMN(");
				break;
			case 11:
				this.formula.Insert(index2, "NPV(");
				break;
			case 12:
				this.formula.Insert(index2, "STDEV(");
				break;
			case 13:
				this.formula.Insert(index2, "DOLLAR(");
				break;
			case 14:
				this.formula.Insert(index2, "FIXED(");
				break;
			case 28:
				this.formula.Insert(index2, "LEN(");
				break;
			case 29:
				this.formula.Insert(index2, "VALUE(");
				break;
			case 36:
				this.formula.Insert(index2, "NPER(");
				break;
			case 37:
				this.formula.Insert(index2, "DATE(");
				break;
			case 46:
				this.formula.Insert(index2, "VAR(");
				break;
			case 49:
				this.formula.Insert(index2, "TEXT(");
				break;
			case 50:
				this.formula.Insert(index2, "LINEST(");
				break;
			case 51:
				this.formula.Insert(index2, "TREND(");
				break;
			case 52:
				this.formula.Insert(index2, "LOGEST(");
				break;
			case 56:
				this.formula.Insert(index2, "PV(");
				break;
			case 57:
				this.formula.Insert(index2, "FV(");
				break;
			case 59:
				this.formula.Insert(index2, "RATE(");
				break;
			case 62:
				this.formula.Insert(index2, "IRR(");
				break;
			case 64:
				this.formula.Insert(index2, "MATCH(");
				break;
			case 70:
				this.formula.Insert(index2, "WEEKDAY(");
				break;
			case 78:
				this.formula.Insert(index2, "INDIRECT(");
				break;
			case 82:
				this.formula.Insert(index2, "SEARCH(");
				break;
			case 100:
				this.formula.Insert(index2, "CHOOSE(");
				break;
			case 101:
				this.formula.Insert(index2, "TRIM(");
				break;
			case 102:
				this.formula.Insert(index2, "REPLACE(");
				break;
			case 109:
				this.formula.Insert(index2, "LOG(");
				break;
			case 115:
				this.formula.Insert(index2, "SUBSTITUTE(");
				break;
			case 116:
				this.formula.Insert(index2, "ROMAN(");
				break;
			case 120:
				this.formula.Insert(index2, "COUNTIF(");
				break;
			case 124:
				this.formula.Insert(index2, "ASIN(");
				break;
			case 125:
				this.formula.Insert(index2, "ACOS(");
				break;
			case 144:
				this.formula.Insert(index2, "DAYS360(");
				break;
			case 148:
				this.formula.Insert(index2, "HLOOKUP(");
				break;
			case 169:
				this.formula.Insert(index2, "PROPER(");
				break;
			case 183:
				this.formula.Insert(index2, "DB(");
				break;
			case 193:
				this.formula.Insert(index2, "STDEVP(");
				break;
			case 194:
				this.formula.Insert(index2, "VARP(");
				break;
			case 197:
				this.formula.Insert(index2, "TRUNC(");
				break;
			case 204:
				this.formula.Insert(index2, "DOLLAR(");
				break;
			case 216:
				this.formula.Insert(index2, "RANK(");
				break;
			case 219:
				this.formula.Insert(index2, "ADDRESS(");
				break;
			case 220:
				this.formula.Insert(index2, "DAYS360(");
				break;
			case 227:
				this.formula.Insert(index2, "MEDIAN(");
				break;
			case 228:
				this.formula.Insert(index2, "SUMPRODUCT(");
				break;
			case 269:
				this.formula.Insert(index2, "AVEDEV(");
				break;
			case 270:
				this.formula.Insert(index2, "BETADIST(");
				break;
			case 272:
				this.formula.Insert(index2, "BINOMDIST(");
				break;
			case 317:
				this.formula.Insert(index2, "ISPMT(");
				break;
			case 318:
				this.formula.Insert(index2, "DATEVALUE(");
				break;
			case 319:
				this.formula.Insert(index2, "TIMEVALUE(");
				break;
			case 320:
				this.formula.Insert(index2, "YEARFRAC(");
				break;
			case 321:
				this.formula.Insert(index2, "DAYS360(");
				break;
			case 322:
				this.formula.Insert(index2, "GAMMADIST(");
				break;
			case 323:
				this.formula.Insert(index2, "GAMMAINV(");
				break;
			case 324:
				this.formula.Insert(index2, "CHIDIST(");
				break;
			case 329:
				this.formula.Insert(index2, "HYPGEOMDIST(");
				break;
			case 330:
				this.formula.Insert(index2, "NEGBINOMDIST(");
				break;
			case 336:
				this.formula.Insert(index2, "CONCATENATE(");
				break;
			case 344:
				this.formula.Insert(index2, "KURT(");
				break;
			case 345:
				this.formula.Insert(index2, "HEXTODEC(");
				break;
			case 354:
				this.formula.Insert(index2, "OCTTODEC(");
				break;
			case 358:
				this.formula.Insert(index2, "INTERCEPT(");
				break;
			case 359:
				this.formula.Insert(index2, "QUARTILE(");
				break;
			case 361:
				this.formula.Insert(index2, "FORECAST(");
				break;
			case 363:
				this.formula.Insert(index2, "PERCENTILE(");
				break;
			case 364:
				this.formula.Insert(index2, "PERCENTRANK(");
				break;
			case 366:
				this.formula.Insert(index2, "TRIMMEAN(");
				break;
			case 367:
				this.formula.Insert(index2, "TTEST(");
				break;
			default:
			{
				// Numbers outside the table are looked up through FunctionDescriptor.bheg, and its
				// bhdl text is used as the name. When no descriptor is found, the method returns
				// before the stack trim and the closing parenthesis.
				FunctionDescriptor descriptor = FunctionDescriptor.bheg((int)funcAttr);
				if (descriptor != null)
				{
					this.formula.Insert(index2, descriptor.bhdl + "(");
					break;
				}
				return;
			}
			}
			// Dropping the top count-1 entries leaves the first argument's entry on top. That
			// entry's offset is where the name was inserted, so it now marks the whole call.
			if ((int)data[offset] - 1 > 0)
			{
				positions.RemoveRange(positions.Count - (int)data[offset] + 1, (int)data[offset] - 1);
			}
			this.formula.Append(')');
		}

		/// <summary>
		/// The 16-bit number at offset selects a function with a fixed operand count. An n-operand
		/// case checks for n entries, puts ';' before each of the top n-1 operands (highest offset
		/// first), and inserts the name at the n-th operand from the top. It then drops the entries
		/// above the call start, and the ')' after the switch closes the call at the buffer end.
		/// </summary>
		private void AppendFixedFunction(byte[] data, int offset, ArrayList positions)
		{
			ushort num = BitConverter.ToUInt16(data, offset);
			int index;
			// Only the zero-operand numbers may run on an empty stack. Any other number returns
			// without writing anything, which is why single-operand cases below need no count
			// check of their own.
			if (positions.Count == 0)
			{
				switch (num)
				{
				case 10:
				case 19:
				case 34:
				case 35:
				case 63:
				case 74:
				case 221:
					break;
				default:
					return;
				}
			}
			switch (num)
			{
			// Single operand: the name goes in front of the top operand. Its entry stays and now
			// marks the call start.
			case 2:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ISNA(");
				break;
			case 3:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ISERROR(");
				break;
			case 10:
				// Zero operands: the current buffer end is pushed as the start of a new operand,
				// and the name is appended there.
				positions.Add(this.formula.Length);
				this.formula.Append("NA()");
				break;
			case 15:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "SIN(");
				break;
			case 16:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "COS(");
				break;
			case 17:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "TAN(");
				break;
			case 18:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ATAN(");
				break;
			case 19:
				positions.Add(this.formula.Length);
				this.formula.Append("PI()");
				break;
			case 20:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "SQRT(");
				break;
			case 21:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "EXP(");
				break;
			case 22:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "LN(");
				break;
			case 23:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "LOG10(");
				break;
			case 24:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ABS(");
				break;
			case 25:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "INT(");
				break;
			case 26:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "SIGN(");
				break;
			// With "3" at 0 and "4" at 1 on the stack, "34" becomes "3;4" and then "ROUND(3;4".
			// The top entry is popped, leaving [0], and the final ')' gives ROUND(3;4).
			case 27:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "ROUND(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 30:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "MOD(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			// Three operands: ';' before the top two, the name before the third from the top, then
			// the two upper entries are removed. The first argument's entry, equal to the call
			// start, is left on top.
			case 31:
				if (positions.Count < 3)
				{
					return;
				}
				for (int i = 1; i < 3; i++)
				{
					index = (int)positions[positions.Count - i];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DCOUNT(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 32:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "DSUM(");
				break;
			case 33:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "MID(");
				break;
			case 34:
				positions.Add(this.formula.Length);
				this.formula.Append("TRUE()");
				break;
			case 35:
				positions.Add(this.formula.Length);
				this.formula.Append("FALSE()");
				break;
			case 38:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "NOT(");
				break;
			case 39:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "MOD(");
				// Removing the entry second from the top instead of the top one leaves the second
				// argument's entry on top. The reset below points it back at the call start, the
				// same end state as in case 30.
				positions.RemoveRange(positions.Count - 2, 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 40:
				if (positions.Count < 3)
				{
					return;
				}
				for (int j = 1; j < 3; j++)
				{
					index = (int)positions[positions.Count - j];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DCOUNT(");
				// RemoveRange at Count-3 drops the first two argument entries and keeps the third.
				// The reset then rewrites it to the call start, so the stack ends as in case 31.
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 41:
				if (positions.Count < 3)
				{
					return;
				}
				for (int k = 1; k < 3; k++)
				{
					index = (int)positions[positions.Count - k];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DMIN(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 42:
				if (positions.Count < 3)
				{
					return;
				}
				for (int l = 1; l < 3; l++)
				{
					index = (int)positions[positions.Count - l];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DMAX(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 43:
				if (positions.Count < 3)
				{
					return;
				}
				for (int m = 1; m < 3; m++)
				{
					index = (int)positions[positions.Count - m];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DSTDEV(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 44:
				if (positions.Count < 3)
				{
					return;
				}
				for (int n = 1; n < 3; n++)
				{
					index = (int)positions[positions.Count - n];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "VAR(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				else
				{
					positions.Add(index);
				}
				break;
			case 45:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num2 = 1; num2 < 3; num2++)
				{
					index = (int)positions[positions.Count - num2];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DVAR(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 47:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num3 = 1; num3 < 3; num3++)
				{
					index = (int)positions[positions.Count - num3];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "ENCODE(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 48:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "M.TERM(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 63:
				positions.Add(this.formula.Length);
				this.formula.Append("RAND()");
				break;
			case 65:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num4 = 1; num4 < 3; num4++)
				{
					index = (int)positions[positions.Count - num4];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DATE(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				else
				{
					positions.Add(index);
				}
				break;
			case 66:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num5 = 1; num5 < 3; num5++)
				{
					index = (int)positions[positions.Count - num5];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "TIME(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 67:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "DAY(");
				break;
			case 68:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "MONTH(");
				break;
			case 69:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "YEAR(");
				break;
			case 71:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "HOUR(");
				break;
			case 72:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "MINUTE(");
				break;
			case 73:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "CELL(");
				break;
			case 74:
				positions.Add(this.formula.Length);
				this.formula.Append("ERROR.TYPE()");
				break;
			case 75:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ISERR(");
				break;
			case 76:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ISTEXT(");
				break;
			case 77:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ISNONTEXT(");
				break;
			case 83:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "EXACT(");
				break;
			case 97:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "ATAN2(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 98:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ASIN(");
				break;
			case 99:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ACOS(");
				break;
			case 105:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ISREF(");
				break;
			case 111:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "CHAR(");
				break;
			case 112:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "LEFT(");
				break;
			case 113:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "RIGHT(");
				break;
			case 114:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "DEGREES(");
				break;
			case 117:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "POWER(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 118:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "JOIN(");
				break;
			case 119:
				// Four operands follow the same pattern: three separators, the name at the fourth
				// entry from the top, and three entries dropped.
				if (positions.Count < 4)
				{
					return;
				}
				for (int num6 = 1; num6 < 4; num6++)
				{
					index = (int)positions[positions.Count - num6];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "REPLACE(");
				positions.RemoveRange(positions.Count - 3, 3);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 121:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "COLUMNS(");
				break;
			case 127:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "TYPE(");
				break;
			case 128:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "LOWER(");
				break;
			case 129:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "UPPER(");
				break;
			case 130:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "PROPER(");
				break;
			case 131:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "COLUMNS(");
				break;
			case 140:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "TRANSPOSE(");
				break;
			case 141:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "REGISTER(");
				break;
			case 142:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num7 = 1; num7 < 3; num7++)
				{
					index = (int)positions[positions.Count - num7];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "REQUEST(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 143:
				if (positions.Count < 4)
				{
					return;
				}
				for (int num8 = 1; num8 < 4; num8++)
				{
					index = (int)positions[positions.Count - num8];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "POKE(");
				positions.RemoveRange(positions.Count - 3, 3);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 163:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ERF(");
				break;
			case 164:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ERFC(");
				break;
			case 165:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "SWITCH(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 184:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "CHIINV(");
				break;
			case 189:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num9 = 1; num9 < 3; num9++)
				{
					index = (int)positions[positions.Count - num9];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DGET(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 190:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "DEREF(");
				break;
			case 195:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num10 = 1; num10 < 3; num10++)
				{
					index = (int)positions[positions.Count - num10];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "INITIATE(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 196:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num11 = 1; num11 < 3; num11++)
				{
					index = (int)positions[positions.Count - num11];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "EXECUTE(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 198:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "TERMINATE(");
				break;
			case 199:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num12 = 1; num12 < 3; num12++)
				{
					index = (int)positions[positions.Count - num12];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "RESTART(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 212:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "RESUME(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 213:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "FORMULA_CONVERT(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 214:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "SHOW.BAR(");
				break;
			case 215:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "DIRECTORY(");
				break;
			case 221:
				// The name and '(' are appended at the buffer end as a new operand. The ')' after
				// the switch then closes it with no arguments.
				index = this.formula.Length;
				this.formula.Append("SYLK.PARSE(");
				positions.Add(index);
				break;
			case 229:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "SINH(");
				break;
			case 230:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "COSH(");
				break;
			case 231:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "TANH(");
				break;
			case 232:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ASINH(");
				break;
			case 233:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ACOSH(");
				break;
			case 234:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ATANH(");
				break;
			case 235:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num13 = 1; num13 < 3; num13++)
				{
					index = (int)positions[positions.Count - num13];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "DGET(");
				positions.RemoveRange(positions.Count - 3, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 252:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "FREQUENCY(");
				positions.RemoveAt(positions.Count - 1);
				break;
			case 273:
				if (positions.Count < 4)
				{
					return;
				}
				for (int num14 = 1; num14 < 4; num14++)
				{
					index = (int)positions[positions.Count - num14];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "ADDRESS(");
				positions.RemoveRange(positions.Count - 3, 3);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 274:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "DAYS360(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 275:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "TODAY(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 276:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "VDB(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 277:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num15 = 1; num15 < 3; num15++)
				{
					index = (int)positions[positions.Count - num15];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "MEDIAN(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 278:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num16 = 1; num16 < 3; num16++)
				{
					index = (int)positions[positions.Count - num16];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "SUMPRODUCT(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 279:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "SINH(");
				break;
			case 280:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num17 = 1; num17 < 3; num17++)
				{
					index = (int)positions[positions.Count - num17];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "COSH(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 281:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num18 = 1; num18 < 3; num18++)
				{
					index = (int)positions[positions.Count - num18];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "TANH(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 282:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num19 = 1; num19 < 3; num19++)
				{
					index = (int)positions[positions.Count - num19];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "ASINH(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 283:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ACOSH(");
				break;
			case 284:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "ATANH(");
				break;
			case 286:
				if (positions.Count < 4)
				{
					return;
				}
				for (int num20 = 1; num20 < 4; num20++)
				{
					index = (int)positions[positions.Count - num20];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "BETADIST(");
				positions.RemoveRange(positions.Count - 3, 3);
				break;
			case 287:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num21 = 1; num21 < 3; num21++)
				{
					index = (int)positions[positions.Count - num21];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "GAMMAINV(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 285:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "HYPLINK(");
				positions.RemoveAt(positions.Count - 1);
				break;
			case 288:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "PHONETIC(");
				positions.RemoveAt(positions.Count - 1);
				break;
			case 289:
				if (positions.Count < 4)
				{
					return;
				}
				for (int num22 = 1; num22 < 4; num22++)
				{
					index = (int)positions[positions.Count - num22];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "AVERAGEA(");
				positions.RemoveRange(positions.Count - 3, 3);
				break;
			case 290:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num23 = 1; num23 < 3; num23++)
				{
					index = (int)positions[positions.Count - num23];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "MAXA(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 291:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num24 = 1; num24 < 3; num24++)
				{
					index = (int)positions[positions.Count - num24];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "MINA(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 292:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num25 = 1; num25 < 3; num25++)
				{
					index = (int)positions[positions.Count - num25];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "STDEVPA(");
				positions.RemoveRange(positions.Count - 2, 2);
				break;
			case 293:
				if (positions.Count < 4)
				{
					return;
				}
				for (int num26 = 1; num26 < 4; num26++)
				{
					index = (int)positions[positions.Count - num26];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "VARPA(");
				positions.RemoveRange(positions.Count - 3, 3);
				break;
			case 294:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "STDEVA(");
				break;
			case 295:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num27 = 1; num27 < 3; num27++)
				{
					index = (int)positions[positions.Count - num27];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "VARA(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 296:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "BAHTTEXT(");
				break;
			case 297:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num28 = 1; num28 < 3; num28++)
				{
					index = (int)positions[positions.Count - num28];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "XIRR(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 298:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "XNPV(");
				break;
			case 299:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "ISPMT(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 300:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num29 = 1; num29 < 3; num29++)
				{
					index = (int)positions[positions.Count - num29];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "PRICEMAT(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 301:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num30 = 1; num30 < 3; num30++)
				{
					index = (int)positions[positions.Count - num30];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "YIELDMAT(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 302:
				if (positions.Count < 4)
				{
					return;
				}
				for (int num31 = 1; num31 < 4; num31++)
				{
					index = (int)positions[positions.Count - num31];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "INTRATE(");
				positions.RemoveRange(positions.Count - 3, 3);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 303:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "RECEIVED(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 304:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "DISC(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 305:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "PRICEDISC(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 306:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "YIELDDISC(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 307:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "TBILLEQ(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 308:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "TBILLPRICE(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 309:
				if (positions.Count < 3)
				{
					return;
				}
				for (int num32 = 1; num32 < 3; num32++)
				{
					index = (int)positions[positions.Count - num32];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 3];
				this.formula.Insert(index, "TBILLYIELD(");
				positions.RemoveRange(positions.Count - 2, 2);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 310:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "PRICE(");
				positions.RemoveAt(positions.Count - 1);
				break;
			case 311:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "YIELD(");
				positions.RemoveAt(positions.Count - 1);
				break;
			case 312:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "DOLLARDE(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 313:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "DOLLARFR(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 314:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "NOMINAL(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 315:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "EFFECT(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 316:
				if (positions.Count < 4)
				{
					return;
				}
				for (int num33 = 1; num33 < 4; num33++)
				{
					index = (int)positions[positions.Count - num33];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - 4];
				this.formula.Insert(index, "CUMPRINC(");
				positions.RemoveRange(positions.Count - 3, 3);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 325:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "DOLLARDE(");
				positions.RemoveAt(positions.Count - 1);
				break;
			case 326:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "DOLLARFR(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 327:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "MDURATION(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 328:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "COUPNUM(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 331:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "COUPDAYSBS(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 332:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "COUPDAYS(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 337:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "COUPPCD(");
				positions.RemoveAt(positions.Count - 1);
				break;
			case 342:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "EDATE(");
				break;
			case 343:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "EOMONTH(");
				break;
			case 346:
				if (positions.Count < 2)
				{
					return;
				}
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, ';');
				index = (int)positions[positions.Count - 2];
				this.formula.Insert(index, "DEVSQ(");
				positions.RemoveAt(positions.Count - 1);
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			case 347:
				index = (int)positions[positions.Count - 1];
				this.formula.Insert(index, "GEOMEAN(");
				break;
			default:
			{
				// Other numbers use FunctionDescriptor.bheg: bhdl supplies the name and bhdn the
				// operand count. An unknown number, or a stack shallower than bhdn, returns
				// without writing anything.
				FunctionDescriptor descriptor = FunctionDescriptor.bheg((int)num);
				if (descriptor == null)
				{
					return;
				}
				if (positions.Count < descriptor.bhdn)
				{
					return;
				}
				// With a count of 0 the call is appended as a new operand and pushed, and the
				// final ')' gives NAME().
				if (descriptor.bhdn == 0)
				{
					index = this.formula.Length;
					this.formula.Append(descriptor.bhdl + "(");
					positions.Add(index);
					break;
				}
				for (int num34 = 1; num34 < descriptor.bhdn; num34++)
				{
					index = (int)positions[positions.Count - num34];
					this.formula.Insert(index, ';');
				}
				index = (int)positions[positions.Count - descriptor.bhdn];
				this.formula.Insert(index, descriptor.bhdl + "(");
				// For more than one operand, the entries above the first argument are dropped. The
				// top entry is then set to the call start.
				if (descriptor.bhdn > 1)
				{
					positions.RemoveRange(positions.Count - descriptor.bhdn + 1, descriptor.bhdn - 1);
				}
				if (positions.Count > 0)
				{
					positions[positions.Count - 1] = index;
				}
				break;
			}
			}
			// Each case that reaches this point gets its closing ')' at the buffer end, directly
			// after its last operand.
			this.formula.Append(')');
		}
	}
}
