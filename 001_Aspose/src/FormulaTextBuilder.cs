/*
 * Turns formula token bytes, or a parsed formula tree, back into formula text such as =SUM(A1,B1).
 * DecodeFormula reads the bytes left to right and writes into one shared StringBuilder. It keeps a
 * stack that holds the start offset of each finished operand. Operators and function calls insert
 * their text at those offsets instead of building substrings. AppendNodeText renders the same
 * token kinds by recursing over FormulaNode2 nodes. External references are written with the link
 * target by default. After PrepareReferenceMap they are written as bracketed link numbers, and
 * ResetReferenceMode switches back.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;

/// <summary>
/// Builds formula text from parsed formula tokens. References to external (linked) workbooks can be written
/// either with the workbook path or with link indexes such as '[1]' and '[2]'.
/// </summary>
internal sealed class FormulaTextBuilder
{
	/// <summary>
	/// Mode 0 writes external references with the link target. Mode 1 writes them as "[n]" taken
	/// from linkIndexes. Mode 1 reads linkIndexes without a null check, so set it only through
	/// PrepareReferenceMap.
	/// </summary>
	internal int referenceMode = 0;
	/// <summary>
	/// Maps a position in the workbook's external link list to the 1-based number written between
	/// brackets. Links that PrepareReferenceMap skipped have no key.
	/// </summary>
	private Hashtable linkIndexes;
	/// <summary>
	/// Output of the current decode. The operand offsets on the decode stack point into this
	/// buffer, so DecodeFormula replaces it before it pushes any offset.
	/// </summary>
	private StringBuilder builder;

	//the worksheets of the workbook that the formula belongs to
	[FieldFlag]
	private WorksheetCollection worksheets;
	//the cell that the formula belongs to
	[FieldFlag]
	private Cell cell;
	/// <summary>
	/// Byte length of the token stream for the current decode, or 0 when the caller gave none.
	/// </summary>
	private System.Int32 formulaLength;
	/// <summary>
	/// Index just past the token stream, or 0, which means read to the end of the array.
	/// AppendArrayConstant and the extended-reference path also move it forward as a cursor into
	/// data stored after the tokens, so its value changes during a decode.
	/// </summary>
	private int formulaEnd;

	/// <summary>
	/// Only the workbook is bound here. The mode stays 0, so external references come out with
	/// their link target until PrepareReferenceMap is called.
	/// </summary>
	internal FormulaTextBuilder(WorksheetCollection c)
	{
		this.builder = new StringBuilder();
		worksheets = c;
	}

	/// <summary>
	/// Clears the workbook, link map, cell and buffer. Once this has run, any token that reads
	/// worksheets throws NullReferenceException.
	/// </summary>
	internal void Release()
	{
		worksheets = null;
		linkIndexes = null;
		cell = null;
		builder = null;
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Numbers the external links that get a bracket number in mode 1. A link is skipped when it is
	/// internal, or when it is an OLE link whose target is null or only white space. Each kept link
	/// gets its list position plus one minus the number skipped before it. Example: links
	/// [internal, A, OLE with blank target, B] give the map {1→1, 3→2}. This method must run before
	/// any decode in mode 1.
	/// </summary>
	internal void PrepareReferenceMap()
	{
		//Prepare information of Link Names to format text-based formula
		this.referenceMode = 1;
		linkIndexes = new System.Collections.Hashtable();

		// Number of links skipped so far. Subtracting it keeps the bracket numbers consecutive,
		// with no gaps.
		int skipped = 0;

		for (int i = 0; i < worksheets.GetExternalLinks().Count; i++)
		{
			ExternalLink xti = (ExternalLink)worksheets.GetExternalLinks()[i];

			// An internal entry refers to this workbook itself and gets no bracket number.
			if (xti.IsInternal())
			{
				skipped++;
				continue;
			}

			if (xti.GetSourceKind() == AddInKind.OLE)
			{
				// An OLE link that has no usable target has nothing to number, so it is counted as
				// skipped.
				if (xti.GetLinkTarget() == null || xti.GetLinkTarget().Trim() == String.Empty)
				{
					skipped++;
					continue;
				}
			}

			// The key is the list position, which is unique for each pass of the loop, so
			// Hashtable.Add cannot fail on a duplicate key.
			linkIndexes.Add(i, i + 1 - skipped);
		}

	}

	/// <summary>
	/// Goes back to writing external references with their target and drops the map. Mode-1 output
	/// made after this call would need PrepareReferenceMap again.
	/// </summary>
	internal void ResetReferenceMode()
	{
		this.referenceMode = 0;
		this.linkIndexes = null;
	}

	/// <summary>
	/// Reads a 1-based name index as a little-endian ushort at start and appends that defined
	/// name's text. Two built-in names are rewritten: the filter-database name becomes fixed text,
	/// and an "_xlnm.Extract" prefix loses its first six characters.
	/// </summary>
	private void AppendDefinedName(System.Text.StringBuilder str, byte[] data, int start)
	{
		int index = BitConverter.ToUInt16(data, start) - 1;
		Name name = worksheets.InternalNames[index];
		string text = name.Text;
		if (text == "_xlnm._FilterDatabase")
		{
			// The name is replaced by this literal text, not by its stored text.
			str.Append("Autofilter_Result_Only");
			return;
		}
		if (name.Text.StartsWith("_xlnm.Extract"))
			text = text.Substring(6);
		str.Append(text);
	}

	/// <summary>
	/// Reads a string whose character count is in the byte at pos and whose encoding flag is in the
	/// next byte. On return, pos is just past the string data. Any failure while reading, such as
	/// an index past the end of the array, is raised again as a Formula-type CellsException.
	/// </summary>
	private static string ReadStringToken(byte[] ftoken, ref int pos)
	{
		try
		{
			string text;
			byte numOfChar = ftoken[pos];
			// A flag of 0 means one byte per character. Any other flag means UTF-16 little-endian,
			// two bytes per character.
			if (ftoken[pos + 1] == 0)
			{
				// Widens the one-byte characters to UTF-16 by putting each byte at an even index.
				// The odd index, the high byte, stays 0.
				byte[] chars = new byte[2 * numOfChar];
				for (int n = 0; n < 2 * numOfChar; n++)
				{
					if (n % 2 == 0)
					{
						byte b = ftoken[n / 2 + pos + 2];
						// A zero character byte is stored as ',' instead of NUL.
						chars[n] = b != 0 ? b : (byte)',';
					}
				}
				text = Encoding.Unicode.GetString(chars, 0, chars.Length);
				// Example: count 3 with flag 0 covers 2 header bytes plus 3 character bytes, so
				// pos moves on by 5.
				pos += numOfChar + 2;
			}
			else
			{
				text = Encoding.Unicode.GetString(ftoken, pos + 2, 2 * numOfChar);
				// Example: count 3 in UTF-16 covers 2 header bytes plus 6 character bytes, so pos
				// moves on by 8.
				pos += 2 * numOfChar + 2;
			}
			return text;
		}
		catch
		{
			// Any exception inside the try, whatever its cause, becomes this one exception type.
			throw new CellsException(ExceptionType.Formula, StringTable.GetString(-301462688));
		}
	}

	//read parsed tokens.
	internal string DecodeFormula(int ptg_tableIndex, int ptg_tableLength, byte[] ftoken, int gid, int addOffset, bool applyOffset, bool expandFlag, int skipSheetIndex)
	{
		// Decodes the token bytes into formula text that starts with '='. It returns null for a
		// token kind it cannot render. ptg_tableIndex is where the tokens start and
		// ptg_tableLength is their length. A length of -1 together with an index of -1 means the
		// length is in the first two bytes and the tokens start at 2. arrayList is the operand
		// stack: each operand pushes the builder length it started at, and operators pop or reuse
		// those offsets.
		int pos = ptg_tableIndex;
		if (ptg_tableLength != -1)
		{
			// With an explicit length, the stream ends at start plus length.
			this.formulaLength = ptg_tableLength;
			this.formulaEnd = (pos + ptg_tableLength);
		}
		else if (pos == -1)
		{
			// The length is read from the first two bytes, so the tokens start at offset 2.
			pos = 2;
			this.formulaLength = Convert.ToInt32(BitConverter.ToUInt16(ftoken, 0));
			this.formulaEnd = (pos + this.formulaLength);
		}
		else
		{
			// No length is known. formulaEnd of 0 lets the loop run to the end of the array.
			this.formulaLength = 0;
			this.formulaEnd = 0;
		}
		// lv keeps the token-stream end. formulaEnd itself is advanced later as a cursor by array
		// constants and extended references.
		int lv = this.formulaEnd;
		// A fresh buffer for each call, so offsets from an earlier decode never point into this
		// text.
		this.builder = new System.Text.StringBuilder(256);
		ArrayList arrayList = new ArrayList();
		// Reads tokens until the array ends, or until lv is reached when an end was set.
		while ((pos < ftoken.Length) && ((this.formulaEnd == 0) || (pos < lv)))
		{
			switch (ftoken[pos])
			{
				case 0x01:
				case 0x02:
					// These token kinds cannot be rendered, so the whole formula gives null.
					return null;
				// Binary operator: the top offset is where the right operand starts, so the
				// operator is inserted there and that offset is popped. Example: tokens int 1, int
				// 2, 0x03 give stack [0,1] and text "12". Then '+' is inserted at 1, giving "1+2",
				// and the stack becomes [0], which now marks the whole sum.
				case 0x03:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '+');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x04:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '-');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x05:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '*');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x06:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '/');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x07:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '^');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x08:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '&');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x09:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '<');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x0a:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, ">=");
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x0b:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '=');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x0c:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, "<>");
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x0d:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, '>');
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x0e:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, "<=");
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x0f:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, "IsRef");
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x10:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, "Grouping");
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x11:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, ":");
						arrayList.RemoveAt(arrayList.Count - 1);
						pos++;
					}
					break;
				case 0x12:
					{
						// Unlike the binary operators above, these two insert their text at the
						// top operand but leave the stack unchanged.
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, "Union");
						pos++;
					}
					break;
				case 0x13:
					{
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, "RANGE TO ");
						pos++;
					}
					break;
				case 0x14:
					// A postfix operator goes right after the operand, and the operand's start
					// offset is still valid.
					this.builder.Append('%');
					pos++;
					break;
				case 0x15:
					{
						// Wraps the top operand in parentheses. Its start offset does not change,
						// so the group stays a single operand on the stack.
						System.Int32 index = ((System.Int32)arrayList[arrayList.Count - 1]);
						this.builder.Insert(index, "(");
						this.builder.Append(')');
						pos++;
					}
					break;

				case 0x16:
					// Pushes an operand that has no text, so a following function or operator
					// still counts it as an argument.
					arrayList.Add(this.builder.Length);
					pos++;
					break;

				case 0x17:
					{
						//string constant
						pos++;
						// The string is read before its offset is pushed. pos ends just past the
						// string data.
						string text = ReadStringToken(ftoken, ref pos);
						arrayList.Add(this.builder.Length);
						this.builder.Append('"');
						if (!string.IsNullOrEmpty(text))
						{
							// Embedded quotes are doubled, so He said "hi" becomes "He said
							// ""hi""".
							text = text.Replace("\"", "\"\"");
							this.builder.Append(text);
						}
						this.builder.Append('"');
					}
					break;

				case 0x18:
					{
						// pos still points at the 0x18 byte. The reader takes the subtype from the
						// next byte and moves pos itself.
						string text = ReadExtendedReference(ftoken, ref pos, gid, addOffset, expandFlag);
						arrayList.Add(this.builder.Length);
						this.builder.Append(text);
					}
					break;

				case 0x19:
					// Skips the 0x19 byte. ReadAttribute returns the position of the next token.
					pos++;
					pos = ReadAttribute(ftoken, pos, arrayList);
					break;

				case 0x1c:
					//err
					arrayList.Add(this.builder.Length);
					pos++;
					this.builder.Append(ErrorValue.ToText(ftoken[pos]));
					pos++;
					break;

				case 0x1d:
					arrayList.Add(this.builder.Length);
					pos++;
					// One byte follows the token: 0 gives FALSE and any other value gives TRUE.
					if (ftoken[pos] == 0)
						this.builder.Append("FALSE");
					else
						this.builder.Append("TRUE");
					pos++;
					break;

				case 0x1e:
					{
						//int
						System.UInt16 result = BitConverter.ToUInt16(ftoken, pos + 1);
						arrayList.Add(this.builder.Length);
						this.builder.Append(NumberFormatter.IntToString((System.Int32)result));
						pos += 3; //length of int
					}
					break;

				case 0x1f:
					{
						//number
						System.Double result = BitConverter.ToDouble(ftoken, pos + 1);
						arrayList.Add(this.builder.Length);
						// Values of 1E+21 and up, and those with magnitude at or below 1E-21
						// (including 0), use NumberFormatter. All others, including large negative
						// values, use DoubleFormatter.
						if (result >= 1E+21 || Math.Abs(result) <= 1E-21)
							this.builder.Append(NumberFormatter.DoubleToString(result));
						else
							this.builder.Append(DoubleFormatter.Format(result));
						pos += 9;//length of double
					}
					break;

				case 0x20:
				case 0x40:
				case 0x60:
					{
						//array
						if (this.formulaEnd == 0)
							this.formulaEnd = pos + 1;
						// The array values are read from formulaEnd, not from pos. When no end was
						// given, the cursor starts right after this token's first byte.
						AppendArrayConstant(ftoken, arrayList);
						// The token itself takes 8 bytes. The values read by AppendArrayConstant
						// do not count toward pos.
						pos += 8;
					}
					break;

				case 0x21:
				case 0x21 + 0x20:  /* refV */
				case 0x21 | 0x40:  /* refA */
					//func
					pos += 1;
					// pos now points at the 16-bit function index. After it, the token has taken 3
					// bytes in all.
					AppendFunction(ftoken, pos, arrayList);
					pos += 2;
					break;

				case 0x22:
				case 0x22 + 0x20:  /* refV */
				case 0x22 | 0x40:  /* refA */
					// func var
					pos++;
					// pos points at the argument-count byte, which is followed by a 16-bit
					// function index. The token is 4 bytes in all.
					AppendVariableFunction(ftoken, pos, arrayList);
					pos += 3;
					break;

				case 0x23:  /* Name */
				case 0x23 + 0x20: /* Name, refV */
				case 0x23 | 0x40: /* Name, refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						// The 16-bit name index follows the token byte. The token is 5 bytes in
						// all, and its last two bytes are not read here.
						AppendDefinedName(this.builder, ftoken, pos);
						pos += 4;

					}
					break;

				case 0x24:
				case 0x24 + 0x20: /* refV */
				case 0x24 | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						// 5-byte token: 16-bit row, column byte and flags byte.
						this.builder.Append(FormatCell(ftoken, pos));
						pos += 4;
					}
					break;

				case 0x25:
				case 0x25 + 0x20:  /* refV */
				case 0x25 | 0x40:  /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						// 9-byte token: two rows, then a column and flags byte for each corner.
						this.builder.Append(FormatArea(ftoken, pos, gid, addOffset, applyOffset));
						pos += 8;
					}
					break;

				case 0x26:
				case 0x26 + 0x20:  /* refV */
				case 0x26 | 0x40:  /* refA */
					// These token kinds add no text and no operand. They are only stepped over by
					// their fixed widths.
					pos += 7;
					break;

				case 0x27:
				case 0x27 + 0x20:  /* refV */
				case 0x27 | 0x40:  /* refA */
					pos += 7;
					break;

				case 0x28:
				case 0x28 + 0x20:  /* refV */
				case 0x28 | 0x40:  /* refA */
					pos += 7;
					break;

				case 0x29:
				case 0x29 + 0x20:  /* refV */
				case 0x29 | 0x40:  /* refA */
					pos += 3;
					break;

				case 0x2a:
				case 0x2a + 0x20: /* refV */
				case 0x2a | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						// Writes fixed text from the string table in place of a reference. The
						// 5-byte and 9-byte widths match the cell and area forms.
						this.builder.Append(StringTable.GetString(-301374369));
						pos += 5;
					}
					break;

				case 0x2b:
				case 0x2b + 0x20: /* refV */
				case 0x2b | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						this.builder.Append(StringTable.GetString(-301374369));
						pos += 9;
					}
					break;

				case 0x2c:
				case 0x2c + 0x20: /* refV */
				case 0x2c | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						// Same layout as the 0x24 cell token. Parts flagged as relative are
						// shifted by gid rows and addOffset columns.
						this.builder.Append(FormatRelativeCell(ftoken, pos, gid, addOffset));
						pos += 4;
					}
					break;

				case 0x2d:
				case 0x2d + 0x20: /* refV */
				case 0x2d | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						// Same layout as 0x25, but the offset is always applied, whatever
						// applyOffset says.
						this.builder.Append(FormatArea(ftoken, pos, gid, addOffset, true));
						pos += 8;
					}
					break;

				case 0x39:  /* nameX */
				case 0x39 + 0x20: /* refV */
				case 0x39 | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						// The first 16-bit field indexes the extern sheet table. That table maps
						// it to a position in the external link list.
						System.Int32 uri = BitConverter.ToUInt16(ftoken, pos);

						System.Int32 index = this.worksheets.GetExternSheetTable().GetLinkIndex(uri);
						ExternalLink ext = null;
						// An index outside the link list, or a link to this workbook, leaves ext
						// null, and the name is then taken from this workbook.
						if (worksheets.GetExternalLinks() != null && index < worksheets.GetExternalLinks().Count)
						{
							ext = worksheets.GetExternalLinks()[index];
							if (ext.IsInternal())
								ext = null;
						}

						pos += 2;
						// 1-based index into the local name collection, or into the link's own
						// list of names.
						System.Int32 nameIndex = BitConverter.ToUInt16(ftoken, pos);

						if (ext == null)
						{
							Name n = worksheets.InternalNames[nameIndex - 1];
							// SheetIndex 0 marks a workbook-level name. Any other value is a
							// 1-based worksheet index, which gives a Sheet!Name form.
							if (n.SheetIndex == 0)
							{
								this.builder.Append(n.Text);
							}
							else
							{
								System.String tableName = worksheets[n.SheetIndex - 1].Name;

								// A sheet name that contains a space, '-' or '&', that reads as a
								// number, or that the validator flags, is wrapped in double
								// quotes.
								if (tableName.IndexOf(' ') != -1 || tableName.IndexOf('-') != -1 || tableName.IndexOf('&') != -1 || DoubleFormatter.IsNumber(tableName) || SheetNameValidator.NeedsQuotes(tableName))
								{
									tableName = "\"" + tableName + "\"";
								}

								this.builder.Append(tableName + "!" + n.Text);
							}
						}
						else if (ext.IsAddIn())
						{
							// Add-in names are written in upper case with no prefix.
							CellFormulaRecord extName = (CellFormulaRecord)ext.GetLinks()[nameIndex - 1];
							this.builder.Append(extName.GetText().ToUpper());
						}
						else if (ext.GetSourceKind() == AddInKind.OLE)
						{
							System.String temp = null;
							if (ext.GetSheetNames() != null)
							{
								// The sheet lookup uses the resolved link index, as the tree
								// form below does.
								int index1 = worksheets.GetExternSheetTable().GetSheetIndex(uri, index);
								// A sheet index outside the link's sheet-name list leaves temp
								// null, and only the link part is written.
								if (index1 >= 0 && index1 < ext.GetSheetNames().Length)
								{
									temp = ext.GetSheetNames()[index1];
								}
							}
							if (this.referenceMode == 1)
							{
								// When the sheet name looks like a cell reference, the whole
								// prefix is wrapped in single quotes so it is not read as one.
								bool blocked = temp != null && SheetHelpers.LooksLikeReference(temp);
								if (blocked)
									this.builder.Append('\'');

								this.builder.Append('[');
								// Reads the number from PrepareReferenceMap. A link with no key
								// gives null, StringBuilder appends nothing for null, and the
								// result is "[]".
								this.builder.Append(linkIndexes[index]);
								this.builder.Append(']');

								if (temp != null)
									this.builder.Append(temp);

								if (blocked)
									this.builder.Append('\'');
							}
							else
							{
								// Path form: 'target' alone, or '[target]Sheet' when a sheet name
								// was found.
								this.builder.Append('\'');
								if (temp != null)
									this.builder.Append('[');
								this.builder.Append(ext.GetLinkTarget());
								if (temp != null)
								{
									this.builder.Append(']');
									this.builder.Append(temp);
								}
								this.builder.Append('\'');
							}
							this.builder.Append('!');

							// The link's own name list is 1-based as well, and the name is written
							// in upper case after '!'.
							CellFormulaRecord extName = (CellFormulaRecord)ext.GetLinks()[nameIndex - 1];
							this.builder.Append(extName.GetText().ToUpper());

						}
						else if (ext.GetSourceKind() == AddInKind.DDELink)
						{
							if (this.referenceMode == 1)
							{
								this.builder.Append('[');
								this.builder.Append(this.linkIndexes[index]);
								this.builder.Append(']');
							}
							else
							{
								// Splits the link target into two parts, which are written joined
								// by '|'.
								String[] lnames = ext.SplitReference();
								this.builder.Append(lnames[0]);
								this.builder.Append('|');
								this.builder.Append(lnames[1]);
							}
							this.builder.Append('!');

							CellFormulaRecord extName =
								(CellFormulaRecord)ext.GetLinks()[nameIndex - 1];
							// DDE item names are written in single quotes.
							this.builder.Append('\'');
							this.builder.Append(extName.GetText().ToUpper());
							this.builder.Append('\'');
						}
						else
						{
							// Any other link kind cannot be rendered, so the whole decode gives
							// null.
							return null;
						}

						// The token is 7 bytes: the id, the 16-bit sheet-table index and 4 bytes
						// of name index.
						pos += 4;
						break;
					}
				case 0x3a:  /* Ref3d */
				case 0x3a + 0x20: /* refV */
				case 0x3a | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						// The 16-bit sheet-table index comes first, followed by a 4-byte cell in
						// the same layout as 0x24.
						System.Int32 firstIndex = BitConverter.ToUInt16(ftoken, pos);

						String str;

						// When the index equals skipSheetIndex, the prefix and '!' are left out
						// and only the cell is written.
						if (skipSheetIndex == -1 || skipSheetIndex != firstIndex)
						{
							str = NameFormatter2.GetSheetPrefix(firstIndex, this.worksheets, this.referenceMode, this.linkIndexes);
							this.builder.Append(str);

							this.builder.Append('!');
						}
						else
						{
							str = System.String.Empty;
						}

						// The empty-string test comes before str[0] so that no character of an
						// empty prefix is indexed. In mode 1, a prefix that starts with '#' is
						// followed by no cell text.
						if (this.referenceMode != 1 || str == System.String.Empty || str[0] != '#')
						{
							pos += 2;
							if (applyOffset)
							{
								this.builder.Append(FormatRelativeCell(ftoken, pos, gid, addOffset));
							}
							else
							{
								this.builder.Append(FormatCell(ftoken, pos));
							}
							pos += 4;
						}
						else
						{
							// Steps over the 2-byte index and the 4-byte cell without writing the
							// cell.
							pos += 6;
						}

						break;
					}
				case 0x3b:  /* area3d */
				case 0x3b + 0x20: /* refV */
				case 0x3b | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						System.Int32 firstIndex = BitConverter.ToUInt16(ftoken, pos);
						String str;
						if (skipSheetIndex == -1 || skipSheetIndex != firstIndex)
						{
							str = NameFormatter2.GetSheetPrefix(firstIndex, worksheets, this.referenceMode, this.linkIndexes);
							this.builder.Append(str);
							this.builder.Append('!');
						}
						else
						{
							str = System.String.Empty;
						}
						// Same rule as 0x3a, but with an 8-byte area, so the token is 11 bytes in
						// all.
						if (this.referenceMode != 1 || str == System.String.Empty || str[0] != '#')
						{
							pos += 2;
							this.builder.Append(
								FormatArea(ftoken, pos, gid, addOffset, applyOffset));
							pos += 8;
						}
						else
						{
							pos += 10;
						}
					}
					break;

				case 0x3c:  /* refErr3d */
				case 0x3c + 0x20: /* refV */
				case 0x3c | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						String str = NameFormatter2.GetSheetPrefix(BitConverter.ToUInt16(ftoken, pos), worksheets, this.referenceMode, this.linkIndexes);
						this.builder.Append(str);
						// When the prefix starts with '#', only '!' follows it. Any other prefix
						// is followed by the literal text \#NAME?.
						if (str[0] != '#')
							this.builder.Append("\\#NAME?");
						else
							this.builder.Append('!');
						// 7 bytes in all, the same width as 0x3a. The cell bytes are not read.
						pos += 6;
						break;
					}

				case 0x3d:  /* areaErr3d */
				case 0x3d + 0x20: /* refV */
				case 0x3d | 0x40: /* refA */
					{
						arrayList.Add(this.builder.Length);
						pos++;
						String str = NameFormatter2.GetSheetPrefix(BitConverter.ToUInt16(ftoken, pos), worksheets, this.referenceMode, this.linkIndexes);
						this.builder.Append(str);
						if (str[0] != '#')
							this.builder.Append("\\#NAME?");
						else
							this.builder.Append('!');
						// 11 bytes in all, the same width as 0x3b.
						pos += 10;
						break;
					}
				default:
					return null;
			}
		}
		// The '=' is added last, so every stored operand offset stays unshifted during the decode.
		this.builder.Insert(0, '=');

		arrayList = null;
		return this.builder.ToString();
	}

	/// <summary>
	/// Renders a single FormulaNode2 into str by recursing into its children, in the order each
	/// token kind needs. It does not use the offset stack or the shared builder. node.GetBytes()
	/// holds this node's token with the id at index 0, and k is the read cursor within those bytes.
	/// A node kind with no case adds nothing.
	/// </summary>
	internal void AppendNodeText(System.Text.StringBuilder str, FormulaNode2 node, System.Int32 gid, System.Int32 addOffset, System.Boolean applyOffset)
	{
		int k = 0;
		byte[] ftoken = node.GetBytes();

		switch (ftoken[0])
		{
			case 0x03:
			case 0x04:
			case 0x05:
			case 0x06:
			case 0x07:
			case 0x08:
			case 0x09:
			case 0x0a:
			case 0x0b:
			case 0x0c:
			case 0x0d:
			case 0x0e:
			case 0x0f:
			case 0x10:
			case 0x11:

				// Binary operators write the left child, the operator text held by the node, then
				// the right child.
				AppendNodeText(str, (FormulaNode2)node.GetChildren()[0], gid, addOffset, applyOffset);
				str.Append(node.GetText());
				AppendNodeText(str, (FormulaNode2)node.GetChildren()[1], gid, addOffset, applyOffset);

				break;

			case 0x12:
			case 0x13:
				{
					//unary operator
					str.Append(node.GetText());
					AppendNodeText(str, (FormulaNode2)node.GetChildren()[0], gid, addOffset, applyOffset);
				}
				break;

			case 0x14:
				{
					//unary operator
					AppendNodeText(str, (FormulaNode2)node.GetChildren()[0], gid, addOffset, applyOffset);
					str.Append(node.GetText());
					break;
				}

			case 0x15:
				{
					str.Append('(');
					AppendNodeText(str, (FormulaNode2)node.GetChildren()[0], gid, addOffset, applyOffset);
					str.Append(')');
				}

				break;

			case 0x17:
				{
					//string constant
					k++;
					// k moves past the id, so the count and flag bytes are read at 1 and 2, as in
					// the stream form.
					string text = ReadStringToken(ftoken, ref k);
					str.Append('"');
					if (!string.IsNullOrEmpty(text))
					{
						text = text.Replace("\"", "\"\"");
						str.Append(text);
					}
					str.Append('"');
				}
				break;

			case 0x18:
				// k is 0, so the subtype is read at index 1. The offset flag is always false here.
				str.Append(ReadExtendedReference(ftoken, ref k, gid, addOffset, false));
				break;

			case 0x19:
				// An attribute node is written as a call only when it has text and at least one
				// child. Otherwise it adds nothing.
				if (node.GetText() == null || node.GetChildren().Count <= 0)
					break;
				str.Append(node.GetText());
				str.Append('(');
				for (int i = 0; i < node.GetChildren().Count; i++)
				{
					AppendNodeText(str, (FormulaNode2)node.GetChildren()[i], gid, addOffset, applyOffset);
				}
				str.Append(')');
				break;

			case 0x1c:
				//err
				k++;
				// The error code is the byte right after the id.
				str.Append(ErrorValue.ToText(ftoken[k]));
				k++;
				break;

			case 0x1d:
				{
					// The boolean value is the byte right after the id.
					if (ftoken[1] == 0)
						str.Append("FALSE");
					else
						str.Append("TRUE");
				}
				break;

			case 0x1e:
				{
					//int
					System.UInt16 result = BitConverter.ToUInt16(ftoken, 1);
					// The unsigned 16-bit value is the two bytes right after the id.
					str.Append(NumberFormatter.IntToString(result));
				}
				break;

			case 0x1f:
				{
					//number
					System.Double result = BitConverter.ToDouble(ftoken, 1);
					// Same size split as the stream form.
					if (result >= 1E+21 || Math.Abs(result) <= 1E-21)
						str.Append(NumberFormatter.DoubleToString(result));
					else
						str.Append(DoubleFormatter.Format(result));

				}
				break;

			case 0x20:
			case 0x40:
			case 0x60:
				{
					//array
					object[][] points = node.GetChildren() == null || node.GetChildren().Count == 0 ?
						null : (object[][])node.GetChildren()[0];
					for (int i = 0; i < points.Length; i++)
					{
						for (int j = 0; j < points[i].Length; j++)
						{
							str.Append(points[i][j]);
							if (j != points[i].Length - 1)
								str.Append(',');
						}
						if (i != points.Length - 1)
							str.Append(';');

					}
				}
				break;

			case 0x21:
			case 0x21 + 0x20:   /* refV */
			case 0x21 | 0x40:   /* refA */
				//func
				str.Append(node.GetText());
				str.Append('(');
				for (int i = 0; i < node.GetChildren().Count; i++)
				{
					AppendNodeText(str, (FormulaNode2)node.GetChildren()[i], gid, addOffset, applyOffset);
				}
				str.Append(')');
				break;

			case 0x22:
			case 0x22 + 0x20:   /* refV */
			case 0x22 | 0x40:   /* refA */
				str.Append(node.GetText());
				str.Append('(');
				for (int i = 0; i < node.GetChildren().Count; i++)
				{
					AppendNodeText(str, (FormulaNode2)node.GetChildren()[i], gid, addOffset, applyOffset);
				}
				str.Append(')');
				break;

			case 0x23:  /* Name */
			case 0x23 + 0x20: /* Name, refV */
			case 0x23 | 0x40: /* Name, refA */
				// The name index is at 1, right after the id.
				AppendDefinedName(str, ftoken, 1);
				break;

			case 0x24:
			case 0x24 + 0x20: /* refV */
			case 0x24 | 0x40: /* refA */
				str.Append(FormatCell(ftoken, 1));
				break;

			case 0x25:
			case 0x25 + 0x20:  /* refV */
			case 0x25 | 0x40:  /* refA */
				str.Append(FormatArea(ftoken, 1, gid, addOffset, applyOffset));
				break;

			case 0x2a:
			case 0x2a + 0x20: /* refV */
			case 0x2a | 0x40: /* refA */
				str.Append(StringTable.GetString(-301374369));
				break;

			case 0x2c:
			case 0x2c + 0x20: /* refV */
			case 0x2c | 0x40: /* refA */
				str.Append(FormatRelativeCell(ftoken, 1, gid, addOffset));
				break;

			case 0x2d:
			case 0x2d + 0x20: /* refV */
			case 0x2d | 0x40: /* refA */
				str.Append(FormatArea(ftoken, 1, gid, addOffset, true));
				break;
			case 0x39:  /* nameX */
			case 0x39 + 0x20: /* refV */
			case 0x39 | 0x40: /* refA */
				{
					// The sheet-table index is at 1 and the 1-based name index is at 3. The same
					// rules as the stream form follow.
					System.Int32 uri = BitConverter.ToUInt16(ftoken, 1);

					System.Int32 index = this.worksheets.GetExternSheetTable().GetLinkIndex(uri);
					ExternalLink ext = null;
					if (worksheets.GetExternalLinks() != null && index < worksheets.GetExternalLinks().Count)
					{
						ext = worksheets.GetExternalLinks()[index];
						if (ext.IsInternal()) ext = null;
					}

					System.Int32 nameindex = BitConverter.ToUInt16(ftoken, 3);
					if (ext == null)
					{
						Name n = worksheets.InternalNames[nameindex - 1];
						if (n.SheetIndex == 0)
						{
							str.Append(n.Text);
						}
						else
						{
							System.String tableName = worksheets[n.SheetIndex - 1].Name;

							if (tableName.IndexOf(' ') != -1 || tableName.IndexOf('-') != -1 || tableName.IndexOf('&') != -1 || DoubleFormatter.IsNumber(tableName) || SheetNameValidator.NeedsQuotes(tableName))
							{
								tableName = "\"" + tableName + "\"";
							}

							str.Append(tableName + "!" + n.Text);
						}
					}
					else if (ext.IsAddIn())
					{
						CellFormulaRecord extName = (CellFormulaRecord)ext.GetLinks()[nameindex - 1];
						str.Append(extName.GetText().ToUpper());
					}
					else if (ext.GetSourceKind() == AddInKind.OLE)
					{
						System.String temp = null;
						if (ext.GetSheetNames() != null)
						{
							int index1 = worksheets.GetExternSheetTable().GetSheetIndex(uri, index);
							if (index1 >= 0 && index1 < ext.GetSheetNames().Length)
							{
								temp = ext.GetSheetNames()[index1];
							}
						}
						if (this.referenceMode == 1)
						{
							bool blocked = temp != null && SheetHelpers.LooksLikeReference(temp);
							if (blocked)
								str.Append('\'');

							str.Append('[');
							str.Append(linkIndexes[index]);
							str.Append(']');

							if (temp != null)
								str.Append(temp);

							if (blocked)
								str.Append('\'');
						}
						else
						{
							str.Append('\'');
							if (temp != null)
								str.Append('[');
							str.Append(ext.GetLinkTarget());
							if (temp != null)
							{
								str.Append(']');
								str.Append(temp);
							}
							str.Append('\'');
						}
						str.Append('!');

						CellFormulaRecord extName = (CellFormulaRecord)ext.GetLinks()[nameindex - 1];
						str.Append(extName.GetText().ToUpper());

					}
					else if (ext.GetSourceKind() == AddInKind.DDELink)
					{
						if (this.referenceMode == 1)
						{
							str.Append('[');
							str.Append(this.linkIndexes[index]);
							str.Append(']');
						}
						else
						{
							String[] lnames = ext.SplitReference();
							str.Append(lnames[0]);
							str.Append('|');
							str.Append(lnames[1]);
						}

						str.Append('!');
						CellFormulaRecord extName =
							(CellFormulaRecord)ext.GetLinks()[nameindex - 1];
						str.Append('\'');
						str.Append(extName.GetText().ToUpper());
						str.Append('\'');
					}
					else
					{
						return;
					}
				}
				break;
			case 0x3a:  /* Ref3d */
			case 0x3a + 0x20: /* refV */
			case 0x3a | 0x40: /* refA */
				{
					k++;
					// Unlike the stream form, there is no skipped sheet and no offset: the prefix
					// and '!' are always written, and the cell comes from FormatCell.
					System.String tableName = NameFormatter2.GetSheetPrefix(BitConverter.ToUInt16(ftoken, k), worksheets, this.referenceMode, this.linkIndexes);
					str.Append(tableName);
					str.Append('!');

					// Here a '#' prefix skips the cell in every mode, not only in mode 1.
					if (tableName[0] != '#')
					{
						k += 2;
						str.Append(FormatCell(ftoken, k));
						k += 4;
					}
					else
					{
						k += 6;
					}
					break;

				}

			case 0x3b:  /* area3d */
			case 0x3b + 0x20: /* refV */
			case 0x3b | 0x40: /* refA */
				{
					k++;
					// Area form of the same rule. Here applyOffset is passed through to
					// FormatArea.
					System.String tableName = NameFormatter2.GetSheetPrefix(BitConverter.ToUInt16(ftoken, k), worksheets, this.referenceMode, this.linkIndexes);
					str.Append(tableName);
					str.Append('!');
					if (tableName[0] != '#')
					{
						k += 2;
						str.Append(FormatArea(ftoken, k, gid, addOffset, applyOffset));
						k += 8;
					}
					else
					{
						k += 10;
					}
					break;
				}

			case 0x3c:  /* refErr3d */
			case 0x3c + 0x20: /* refV */
			case 0x3c | 0x40: /* refA */
			case 0x3d:  /* areaErr3d */
			case 0x3d + 0x20: /* refV */
			case 0x3d | 0x40: /* refA */
				// Both error forms are written as the same fixed text from the string table.
				str.Append(StringTable.GetString(-301374369));
				break;

			default:
				return;

		}
	}

	/// <summary>
	/// Renders a token whose id is at i and whose subtype is at i+1, and moves i past the token.
	/// Subtype 0x19 goes to ExpressionResolver2 with formulaEnd as a shared cursor, and formulaEnd
	/// takes the value it returns. Subtypes 0x06 and 0x07 give a whole-row or whole-column range
	/// made of one index.
	/// </summary>
	private System.String ReadExtendedReference(System.Byte[] ftoken, ref System.Int32 i, System.Int32 gid, System.Int32 addOffset, System.Boolean applyOffset)
	{
		switch (ftoken[i + 1])
		{
			case 0x19:
				int arrayIndex = this.formulaEnd;
				// arrayIndex carries formulaEnd in and out, so that later array data keeps reading
				// from the right place.
				System.String temp = ExpressionResolver2.Resolve(this.worksheets, this.cell, ftoken, i, gid, addOffset, this.referenceMode, applyOffset, this.linkIndexes, ref arrayIndex);
				this.formulaEnd = arrayIndex;
				// This form takes 14 bytes in all.
				i = i + (1 + 13);
				return temp;

			case 0x1d:  /* value */
				{
					System.Int32 errorValue = BitConverter.ToInt32(ftoken, i + 2);
					i = i + (1 + 5);
					// The value that was read has no effect on the result, which is always the
					// same fixed table text.
					return StringTable.GetString(-301374369);
				}
			case 0x07:
				i += 5 + 1;
				// After i moves on by 6, i-2 is the byte at the old i+4. That byte is the column
				// index, and the result is written as the name twice around ':'.
				string colName = CellsHelper.ColumnIndexToName(ftoken[i - 2]);
				return colName + ":" + colName;

			case 0x06:
				i += 5 + 1;
				// After i moves on by 6, i-4 is the old i+2. That 16-bit field is the row, and the
				// result is written as the row name twice around ':'.
				string rowName = CellsHelper.RowIndexToName(BitConverter.ToUInt16(ftoken, i - 4));
				return rowName + ":" + rowName;

			default:
				i += 1;
				return StringTable.GetString(-301374369);
		}
	}
	/// <summary>
	/// Writes a {…} array constant. Its size and values are read from the formulaEnd cursor, not
	/// from the token itself. Width is a byte and height a 16-bit field, each stored as the count
	/// minus one. Each value starts with a type byte. Cells in a row are joined with ',' and rows
	/// with ';'. The operand is pushed before any text is written.
	/// </summary>
	private void AppendArrayConstant(System.Byte[] ftoken, System.Collections.ArrayList tList)
	{
		tList.Add(this.builder.Length);
		this.builder.Append('{');
		int j;
		// Example: a stored width byte of 1 and height of 0 give 2 columns and 1 row, so the
		// values 1 and 2 come out as {1,2}.
		int width = ftoken[formulaEnd] + 1;
		formulaEnd++;
		System.String strTemp;
		int numOfChar, n;
		int height = BitConverter.ToUInt16(ftoken, formulaEnd) + 1;
		formulaEnd += 2;
		for (n = 0; n < height; n++)
		{
			for (j = 0; j < width; j++)
			{
				byte ptgId = ftoken[formulaEnd];
				switch (ptgId)
				{
					case 0x03:
						continue;

					case 0x00:
						// An empty value takes 9 bytes and writes no text. The comma is still
						// added so the column count is kept.
						formulaEnd += 8 + 1;
						if (j != width - 1)
							this.builder.Append(',');
						continue;


					case 0x01:  /* number */
						{
							formulaEnd++;
							// The number is the 8-byte double after the type byte. Unlike numeric
							// tokens, it always goes through NumberFormatter.
							System.Double value = BitConverter.ToDouble(ftoken, formulaEnd);
							this.builder.Append(NumberFormatter.DoubleToString(value));
							formulaEnd += 8;
							if (j != width - 1)
								this.builder.Append(',');
							break;
						}

					case 0x02:   /* string */
						formulaEnd++;
						{
							// The string is a 16-bit character count, then a flag byte, then the
							// characters from offset 3.
							numOfChar = BitConverter.ToUInt16(ftoken, formulaEnd);
							this.builder.Append('"');
							if (numOfChar != 0)
							{
								strTemp = null;
								// Flag 0 means one ASCII byte per character. Any other flag means
								// two UTF-16 bytes per character.
								if (ftoken[formulaEnd + 2] == 0)
								{
									strTemp = System.Text.ASCIIEncoding.ASCII.GetString(ftoken,
											formulaEnd + 3,
											numOfChar);
									this.formulaEnd += 3 + numOfChar;
								}
								else
								{
									strTemp = System.Text.Encoding.Unicode.GetString(ftoken,
											formulaEnd + 3,
											numOfChar * 2);
									this.formulaEnd += 3 + numOfChar * 2;
								}
								if (!System.String.IsNullOrEmpty(strTemp))
								{
									// As with string tokens, embedded quotes are doubled.
									strTemp = strTemp.Replace("\"", "\"\"");
								}
								this.builder.Append(strTemp);
							}
							else
							{
								// A zero-length string still uses its 3 header bytes and is
								// written as "".
								this.formulaEnd += 3;
							}
							this.builder.Append('"');
							if (j != width - 1)
								this.builder.Append(',');
							break;
						}
					case 0x04:  /* boolean */
						this.builder.Append(
								ftoken[formulaEnd + 1] == 1 ? "TRUE" : "FALSE");
						if (j != width - 1)
							this.builder.Append(',');
						formulaEnd += 8 + 1;
						break;
					case 0x10:   /* err */
						// The error code is the byte after the type byte, and the value uses 9
						// bytes.
						this.builder.Append(ErrorValue.ToText(ftoken[formulaEnd + 1]));
						if (j != width - 1)
							this.builder.Append(',');
						formulaEnd += 8 + 1;
						break;
					default:
						continue;
				}
			}
			// No ';' is written after the last row.
			if (n != height - 1)
				this.builder.Append(';');
		}
		this.builder.Append('}');
	}

	/// <summary>
	/// Handles an attribute token whose subtype byte is at index and returns the index of the next
	/// token. Only subtype 0x10 writes text.
	/// </summary>
	private System.Int32 ReadAttribute(System.Byte[] ftoken, System.Int32 index, System.Collections.ArrayList tList)
	{
		byte id = ftoken[index];
		switch (id)
		{
			case 0x04:
				// For subtype 0x04, a 16-bit length sits 3 bytes past the subtype byte. The
				// returned index is that position plus the length.
				index += 3;
				System.UInt16 length_sum = BitConverter.ToUInt16(ftoken, index);
				index += length_sum;
				break;
			case 0x10:
				int subIndex = (int)tList[tList.Count - 1];
				// Wraps the top operand: fixed table text goes in front of it and ')' after it.
				// The stack is left as it is.
				this.builder.Insert(subIndex, StringTable.GetString(-301463393));
				this.builder.Append(')');
				index += 3;
				break;
			default:
				// All other subtypes only use 3 bytes past the subtype byte.
				index += 3;
				break;
		}
		return index;
	}

	/// <summary>
	/// Formats an 8-byte area at i. The layout is row1, then row2 (16 bits each) at i and i+2, col1
	/// and its flags at i+4 and i+5, and col2 and its flags at i+6 and i+7. Flag 0x80 marks a
	/// relative row and 0x40 a relative column. Absolute parts get '$'. When applyOffset is true,
	/// relative parts are shifted by gid rows and addOffset columns, wrapping past the edge of the
	/// grid.
	/// </summary>
	private System.String FormatArea(System.Byte[] ftoken, System.Int32 i, System.Int32 gid, System.Int32 addOffset, System.Boolean applyOffset)
	{
		System.Text.StringBuilder strRef = new System.Text.StringBuilder();
		UInt16 rowIndex1 = (System.UInt16)BitConverter.ToUInt16(ftoken, i + 0);
		byte ftk = ftoken[i + 4];

		int lrow, lcol;

		// Rows wrap past 65535. Example: row 65530 with gid 10 gives 65540, which becomes 65540 -
		// 65535 - 1 = 4.
		if (rowIndex1 + gid > 65535)
			lrow = rowIndex1 + gid - 65535 - 1;
		else lrow = rowIndex1 + gid;

		// Columns wrap past 255. Example: column 250 with addOffset 10 gives 260, which becomes 4.
		if (ftk + addOffset > 255)
			lcol = ftk + addOffset - 255 - 1;
		else lcol = ftk + addOffset;

		bool ar1 = true;
		bool ar2 = true;
		// ar1 and ar2 mean row1 and col1 are absolute. A relative part is replaced by its shifted
		// value only when applyOffset is set, and otherwise its stored value is written without
		// '$'.
		if ((ftoken[i + 5] & 0x80) != 0)
		{
			ar1 = false;
			if (applyOffset)
				rowIndex1 = (UInt16)lrow;
		}
		if ((ftoken[i + 5] & 0x40) != 0)
		{
			ar2 = false;
			if (applyOffset)
				ftk = (System.Byte)lcol;
		}

		UInt16 rowIndex2 = (System.UInt16)BitConverter.ToUInt16(ftoken, i + 2);
		byte ftk2 = (System.Byte)ftoken[i + 6];

		if (rowIndex2 + gid > 65535)
		{
			lrow = rowIndex2 + gid - 65535 - 1;
		}
		else lrow = rowIndex2 + gid;
		if (ftk2 + addOffset > 255)
			lcol = ftk2 + addOffset - 255 - 1;
		else lcol = ftk2 + addOffset;

		bool ar3 = true;
		bool ar4 = true;
		if ((ftoken[i + 7] & 0x80) != 0)
		{
			ar3 = false;
			if (applyOffset)
				rowIndex2 = (UInt16)lrow;
		}
		if ((ftoken[i + 7] & 0x40) != 0)
		{
			ar4 = false;
			if (applyOffset)
				ftk2 = (System.Byte)lcol;
		}

		// Rows 0 to 65535 mean whole columns, written with column names only, such as A:C. This
		// test comes first, so a range that covers every row and column is written as columns.
		if (rowIndex1 == 0 && rowIndex2 == System.UInt16.MaxValue)
		{
			if (ar2)
				strRef.Append('$');
			CellsHelper.FormatCellName(strRef, (int)ftk);
			strRef.Append(':');
			if (ar4)
				strRef.Append('$');
			CellsHelper.FormatCellName(strRef, (int)ftk2);
			return strRef.ToString();
		}
		// Columns 0 to 255 mean whole rows. These are written as row numbers only, made 1-based,
		// such as 1:5.
		if (ftk == 0 && ftk2 == System.Byte.MaxValue)
		{
			if (ar1)
				strRef.Append('$');
			strRef.Append(NumberFormatter.IntToString(rowIndex1 + 1));
			strRef.Append(':');
			if (ar3)
				strRef.Append('$');
			strRef.Append(NumberFormatter.IntToString(rowIndex2 + 1));
			return strRef.ToString();
		}

		// The general form is written as col1 row1 : col2 row2, with 1-based rows and '$' on each
		// absolute part.
		if (ar2)
			strRef.Append('$');
		CellsHelper.FormatCellName(strRef, (int)ftk);
		if (ar1)
			strRef.Append('$');
		strRef.Append(NumberFormatter.IntToString(rowIndex1 + 1));

		strRef.Append(':');
		if (ar4)
			strRef.Append('$');
		CellsHelper.FormatCellName(strRef, (int)ftk2);
		if (ar3)
			strRef.Append('$');
		strRef.Append(NumberFormatter.IntToString(rowIndex2 + 1));
		return strRef.ToString();
	}
	/// <summary>
	/// Formats a 4-byte cell at i: a 16-bit row, a column byte and a flags byte. A part whose
	/// relative bit is clear gets '$' and its stored value. A relative part is shifted by gid or
	/// addOffset, with the same wrap as FormatArea.
	/// </summary>
	private System.String FormatRelativeCell(System.Byte[] ftoken, System.Int32 i, System.Int32 gid, System.Int32 addOffset)
	{
		System.UInt16 rowIndex = (System.UInt16)BitConverter.ToUInt16(ftoken, i + 0);
		System.Byte ftk = ftoken[i + 2];
		System.Byte ftk2 = (System.Byte)ftoken[i + 3];
		System.Text.StringBuilder str = new System.Text.StringBuilder();
		if ((ftk2 & 0x0040) == 0)
		{
			str.Append('$');
			CellsHelper.FormatCellName(str, (System.Int32)ftk);
		}
		else
		{
			int col;
			// Example: column 3 with addOffset 2 gives 5. A column of 255 with addOffset 1 gives
			// 256, which wraps to 0.
			if (ftk + addOffset > 255)
				col = ftk + addOffset - 255 - 1;
			else col = ftk + addOffset;
			CellsHelper.FormatCellName(str, col);
		}
		if ((ftk2 & 0x0080) == 0)
		{
			str.Append('$');
			str.Append(NumberFormatter.IntToString(rowIndex + 1));
		}
		else
		{
			int row;
			if (rowIndex + gid > 65535)
				row = rowIndex + gid - 65535 - 1;
			else row = rowIndex + gid;
			// The row is written 1-based after the shift, so a stored 0 with gid 0 gives 1.
			str.Append(NumberFormatter.IntToString(row + 1));
		}
		return str.ToString();

	}
	/// <summary>
	/// Formats a 4-byte cell with no offset. The flags byte at i+3 decides which parts are
	/// absolute.
	/// </summary>
	private System.String FormatCell(System.Byte[] ftoken, System.Int32 i)
	{
		System.UInt16 rowIndex = (System.UInt16)BitConverter.ToUInt16(ftoken, i + 0);
		System.Byte ftk = ftoken[i + 2];
		bool bl1 = true;
		bool bl2 = true;
		byte cb2 = ftoken[i + 3];
		// bl2 is cleared by the relative-column bit 0x40 and bl1 by the relative-row bit 0x80.
		// Both are then passed to FormatCellName with the row and column.
		if ((cb2 & 0x0040) != 0) bl2 = false;
		if ((cb2 & 0x0080) != 0) bl1 = false;
		return CellsHelper.FormatCellName((int)rowIndex, (int)ftk, bl1, bl2);
	}

	/// <summary>
	/// For a function index of 255, the count byte at i includes one extra operand below the
	/// arguments, and that operand supplies the function's name text. Commas go before each
	/// argument after the first, and '(' goes before the first argument. The name operand's offset
	/// then stands for the whole call. Example: stack [0,3,5] with text "MYFA1B1" and count 3 give
	/// "MYF(A1,B1)" and stack [0].
	/// </summary>
	private void InsertVariableArguments(System.Byte[] ftoken, int i, System.Collections.ArrayList tList)
	{
		int numOfParas = ftoken[i] - 1;
		int index;
		// Commas are inserted from the last argument backward. Inserting at a later offset leaves
		// the earlier stored offsets valid.
		for (int k = 1; k < numOfParas; k++)
		{
			index = (int)tList[tList.Count - k];
			this.builder.Insert(index, ',');
		}
		int start1 = tList.Count - numOfParas;
		// With no arguments, '(' goes at the end of the text, right after the name.
		if (start1 < tList.Count)
			index = (int)tList[start1];
		else index = this.builder.Length;

		this.builder.Insert(index, '(');
		// Removes the argument entries only, so the entry left on top is the name operand, which
		// now marks the whole call.
		if (ftoken[i] - 1 > 0)
			tList.RemoveRange(tList.Count - ftoken[i] + 1, ftoken[i] - 1);
		this.builder.Append(')');
	}

	/// <summary>
	/// Builds a call with a fixed argument count and name text s. The ')' is appended later by
	/// AppendFunction. With zero arguments, the call's start offset is pushed as a new operand.
	/// </summary>
	private void InsertFunctionCall(System.String s, int numOfParas, System.Collections.ArrayList tList)
	{
		int index = 0;
		for (int k = 1; k < numOfParas; k++)
		{
			index = (int)tList[tList.Count - k];
			this.builder.Insert(index, ',');
		}
		// The call starts where its first argument starts. When there are no arguments, it starts
		// at the current end of the text.
		int start1 = tList.Count - numOfParas;
		if (start1 < tList.Count)
			index = (int)tList[start1];
		else
		{
			index = this.builder.Length;
			tList.Add(index);
		}
		this.builder.Insert(index, s + "(");
		if (numOfParas - 1 > 0)
			tList.RemoveRange(tList.Count - numOfParas + 1, numOfParas - 1);
	}

	/// <summary>
	/// Builds a call whose argument count is the byte at i and whose function index is the 16-bit
	/// field at i+1. The common indexes map to fixed names here. Other indexes are looked up in
	/// FunctionDescriptor. The first argument's offset is kept as the offset of the whole call, and
	/// ')' closes it.
	/// </summary>
	private void AppendVariableFunction(System.Byte[] ftoken, int i, System.Collections.ArrayList tList)
	{
		//special func-var handling
		System.UInt16 index1 = (System.UInt16)BitConverter.ToUInt16(ftoken, i + 1);

		// Index 255 takes its name from an operand on the stack rather than from this table.
		if (index1 == 255)
		{
			InsertVariableArguments(ftoken, i, tList);
			return;
		}
		int index;
		// Commas are inserted from the last argument backward, so the offsets still on the stack
		// keep pointing at the right text.
		for (int k = 1; k < ftoken[i]; k++)
		{
			index = (int)tList[tList.Count - k];
			this.builder.Insert(index, ',');
		}
		int start = tList.Count - ftoken[i];
		// Zero arguments: the call starts at the end of the text, and that offset is pushed.
		// Example: TODAY with a count of 0 pushes the length and then writes "TODAY(" and ')'.
		if (start < tList.Count)
			index = (int)tList[start];
		else
		{
			index = this.builder.Length;
			tList.Add(index);
		}
		// The inserted text goes at the start of the first argument, so the arguments follow it.
		switch (index1)
		{

			case 0:
				this.builder.Insert(index, "COUNT(");
				break;
			case 1:
				this.builder.Insert(index, "IF(");
				break;

			case 4:
				this.builder.Insert(index, StringTable.GetString(-301463393));
				break;

			case 5:
				this.builder.Insert(index, "AVERAGE(");
				break;

			case 6:
				this.builder.Insert(index, "MIN(");
				break;

			case 7:
				this.builder.Insert(index, "MAX(");
				break;

			case 8:
				this.builder.Insert(index, "ROW(");
				break;

			case 9:
				this.builder.Insert(index, "COLUMN(");
				break;
			case 11:
				this.builder.Insert(index, "NA(");
				break;
			case 12:
				this.builder.Insert(index, "Left");
				break;

			case 13:
				this.builder.Insert(index, StringTable.GetString(-301463491));
				break;
			case 14:
				this.builder.Insert(index, "EXACT(");
				break;
			case 28:
				this.builder.Insert(index, "ROUND(");
				break;
			case 29:
				this.builder.Insert(index, "INDIRECT(");
				break;
			case 36:
				this.builder.Insert(index, "TODAY(");
				break;
			case 37:
				this.builder.Insert(index, "Value");
				break;
			case 46:
				this.builder.Insert(index, "VAR(");
				break;
			case 49:
				this.builder.Insert(index, "TEXT(");
				break;
			case 50:
				this.builder.Insert(index, "LINEST(");
				break;
			case 51:
				this.builder.Insert(index, "TREND(");
				break;
			case 52:
				this.builder.Insert(index, "USDOLLAR(");
				break;
			case 56:
				this.builder.Insert(index, "PV(");
				break;
			case 57:
				this.builder.Insert(index, "FV(");
				break;
			case 58:
				this.builder.Insert(index, "RiskTarget");
				break;
			case 59:
				this.builder.Insert(index, "PMT(");
				break;
			case 62:
				this.builder.Insert(index, "IRR(");
				break;
			case 64:
				this.builder.Insert(index, "MMULT(");
				break;
			case 70:
				this.builder.Insert(index, "WIDTH(");
				break;
			case 78:
				this.builder.Insert(index, "OFFSET(");
				break;
			case 82:
				this.builder.Insert(index, "ADDRESS(");
				break;
			case 100:
				this.builder.Insert(index, "CHOOSE(");
				break;
			case 101:
				this.builder.Insert(index, "HLOOKUP(");
				break;
			case 102:
				this.builder.Insert(index, "VLOOKUP(");
				break;
			case 109:
				this.builder.Insert(index, "LOG(");
				break;
			case 115:
				this.builder.Insert(index, "MID(");
				break;
			case 116:
				this.builder.Insert(index, "ROWS(");
				break;
			case 120:
				this.builder.Insert(index, "NPV(");
				break;
			case 124:
				this.builder.Insert(index, "FIND(");
				break;
			case 125:
				this.builder.Insert(index, "CELL(");
				break;
			case 144:
				this.builder.Insert(index, "INDEX(");
				break;
			case 148:
				this.builder.Insert(index, "INDIRECT(");
				break;
			case 167:
				this.builder.Insert(index, "IPMT(");
				break;
			case 168:
				this.builder.Insert(index, "PPMT(");
				break;
			case 169:
				this.builder.Insert(index, "COUNTA(");
				break;
			case 183:
				this.builder.Insert(index, "PRODUCT(");
				break;
			case 193:
				this.builder.Insert(index, "ISBLANK(");
				break;
			case 194:
				this.builder.Insert(index, "ISERR(");
				break;
			case 197:
				this.builder.Insert(index, "ISNUMBER(");
				break;
			case 204:
				this.builder.Insert(index, StringTable.GetString(-301463491));
				break;
			case 216:
				this.builder.Insert(index, "RANK(");
				break;
			case 219:
				this.builder.Insert(index, "ADDRESS(");
				break;
			case 220:
				this.builder.Insert(index, "DAYS360(");
				break;
			case 227:
				this.builder.Insert(index, "MEDIAN(");
				break;
			case 228:
				this.builder.Insert(index, "SUMPRODUCT(");
				break;
			case 269:
				this.builder.Insert(index, "AVEDEV(");
				break;
			case 270:
				this.builder.Insert(index, "BETADIST(");
				break;
			case 272:
				this.builder.Insert(index, "BINOMDIST(");
				break;
			case 317:
				this.builder.Insert(index, "INFO(");
				break;
			case 318:
				this.builder.Insert(index, "PERMUT(");
				break;
			case 319:
				this.builder.Insert(index, "CONCATENATE(");
				break;
			case 320:
				this.builder.Insert(index, "POWER(");
				break;
			case 321:
				this.builder.Insert(index, "RADIANS(");
				break;
			case 322:
				this.builder.Insert(index, "DEGREES(");
				break;
			case 323:
				this.builder.Insert(index, "SUBTOTAL(");
				break;
			case 324:
				this.builder.Insert(index, "SUMIF(");
				break;
			case 329:
				this.builder.Insert(index, "INDIRECT(");
				break;
			case 330:
				this.builder.Insert(index, "AVERAGE(");
				break;
			case 336:
				this.builder.Insert(index, "CONCATENATE(");
				break;
			case 344:
				this.builder.Insert(index, "SERIESSUM(");
				break;
			case 345:
				this.builder.Insert(index, "FACT(");
				break;
			case 354:
				this.builder.Insert(index, "ROMAN(");
				break;
			case 358:
				this.builder.Insert(index, "DAYS(");
				break;
			case 359:
				this.builder.Insert(index, "CEIL(");
				break;
			case 361:
				this.builder.Insert(index, "FLOOR(");
				break;
			case 363:
				this.builder.Insert(index, "ABS(");
				break;
			case 364:
				this.builder.Insert(index, "ROUND(");
				break;
			case 366:
				this.builder.Insert(index, "SUM(");
				break;
			case 367:
				this.builder.Insert(index, "AVERAGE(");
				break;
			// An index with no case is looked up by number. If there is no descriptor, the method
			// returns, adds no name or ')', and leaves the stack unchanged.
			default:
				//only handle common functions & add others as size reducing method

				FunctionDescriptor ptg = FunctionDescriptor.FromIndex((int)index1);
				if (ptg != null)
					this.builder.Insert(index, ptg.Name + "(");
				else
					return;

				break;
		}
		// Keeps only the first argument's entry, which now marks the whole call.
		if (ftoken[i] - 1 > 0)
			tList.RemoveRange(tList.Count - ftoken[i] + 1, ftoken[i] - 1);
		this.builder.Append(')');
	}

	/// <summary>
	/// Puts fixed text in front of the top operand. The ')' appended at the end of AppendFunction
	/// closes it, and the stack is left unchanged.
	/// </summary>
	private void WrapLastArgument(System.Collections.ArrayList tList, System.String name)
	{
		int ind = (int)tList[tList.Count - 1];
		this.builder.Insert(ind, name);
	}

	/// <summary>
	/// Pushes a new operand made only of fixed text, for functions that take no arguments.
	/// </summary>
	private void AppendArgument(System.Collections.ArrayList tList, System.String text)
	{
		tList.Add(this.builder.Length);
		this.builder.Append(text);
	}

	/// <summary>
	/// Builds a call from the top argCount operands and returns false, with nothing changed, when
	/// the stack is too short. removeFirst decides which argCount-1 entries are removed. With
	/// false, the first argument's entry stays, and it already equals the call start. With true,
	/// the last argument's entry stays, and updateLast overwrites it with the call start. Example:
	/// with argCount 3 and stack [a,b,c,d], false leaves [a,b] and true with updateLast leaves
	/// [a,ind].
	/// </summary>
	private bool InsertArguments(System.Collections.ArrayList tList, System.String name, int argCount, bool removeFirst, bool updateLast, bool addIfEmpty)
	{
		// A false result makes AppendFunction return before it appends ')'.
		if (tList.Count < argCount)
			return false;
		int ind;
		// Commas are inserted from the last argument backward. Offsets lower on the stack point
		// before these insertions, so they stay valid.
		for (int k = 1; k < argCount; k++)
		{
			ind = (int)tList[tList.Count - k];
			this.builder.Insert(ind, ',');
		}
		ind = (int)tList[tList.Count - argCount];
		this.builder.Insert(ind, name);
		// Either way, argCount-1 entries are removed and one entry is left for the whole call.
		tList.RemoveRange(tList.Count - (removeFirst ? argCount : argCount - 1), argCount - 1);
		if (updateLast)
		{
			if (tList.Count > 0)
				tList[tList.Count - 1] = (object)ind;
			else if (addIfEmpty)
				tList.Add((object)ind);
		}
		return true;
	}

	/// <summary>
	/// Handles a fixed-argument function whose 16-bit index is at i. The argument count is implied
	/// by the index. The call text is built with one of the helpers above or through
	/// FunctionDescriptor, and a closing ')' is appended unless a helper reported too few operands.
	/// The name texts come from the string table.
	/// </summary>
	private void AppendFunction(System.Byte[] ftoken, System.Int32 i, System.Collections.ArrayList tList)
	{
		System.UInt16 index = (System.UInt16)(BitConverter.ToUInt16(ftoken, i));
		int ind;
		switch (index)
		{
			case 2:
				WrapLastArgument(tList, StringTable.GetString(-301461667));
				break;
			case 3:
				WrapLastArgument(tList, StringTable.GetString(-301461687));
				break;
			case 10:
				AppendArgument(tList, StringTable.GetString(-301462342));
				break;
			case 15:
				WrapLastArgument(tList, StringTable.GetString(-301462352));
				break;
			case 16:
				WrapLastArgument(tList, StringTable.GetString(-301462355));
				break;
			case 17:
				WrapLastArgument(tList, StringTable.GetString(-301462374));
				break;
			case 18:
				WrapLastArgument(tList, StringTable.GetString(-301462377));
				break;
			case 19:
				AppendArgument(tList, StringTable.GetString(-301462397));
				break;
			case 20:
				WrapLastArgument(tList, StringTable.GetString(-301462279));
				break;
			case 21:
				WrapLastArgument(tList, StringTable.GetString(-301462283));
				break;
			case 22:
				WrapLastArgument(tList, StringTable.GetString(-301462302));
				break;
			case 23:
				WrapLastArgument(tList, StringTable.GetString(-301462312));
				break;
			case 24:
				WrapLastArgument(tList, StringTable.GetString(-301462325));
				break;
			case 25:
				WrapLastArgument(tList, StringTable.GetString(-301462336));
				break;
			case 26:
				WrapLastArgument(tList, StringTable.GetString(-301462467));
				break;
			case 27:
				if (!InsertArguments(tList, StringTable.GetString(-301462487), 2, false, true, false)) return;
				break;
			case 30:
				if (!InsertArguments(tList, StringTable.GetString(-301462492), 2, false, true, false)) return;
				break;
			case 31:
				if (!InsertArguments(tList, StringTable.GetString(-301462512), 3, false, false, false)) return;
				break;
			case 32:
				WrapLastArgument(tList, StringTable.GetString(-301462515));
				break;
			case 33:
				WrapLastArgument(tList, StringTable.GetString(-301462406));
				break;
			case 34:
				AppendArgument(tList, StringTable.GetString(-301462411));
				break;
			case 35:
				AppendArgument(tList, StringTable.GetString(-301462431));
				break;
			case 38:
				WrapLastArgument(tList, StringTable.GetString(-301462436));
				break;
			case 39:
				if (!InsertArguments(tList, StringTable.GetString(-301462455), 2, true, true, false)) return;
				break;
			case 40:
				if (!InsertArguments(tList, StringTable.GetString(-301462458), 3, true, true, false)) return;
				break;
			case 41:
				if (!InsertArguments(tList, StringTable.GetString(-301462096), 3, true, true, false)) return;
				break;
			case 42:
				if (!InsertArguments(tList, StringTable.GetString(-301462100), 3, true, true, false)) return;
				break;
			case 43:
				if (!InsertArguments(tList, StringTable.GetString(-301462116), 3, false, false, false)) return;
				break;
			case 44:
				if (!InsertArguments(tList, StringTable.GetString(-301462136), 3, false, true, true)) return;
				break;
			case 45:
				if (!InsertArguments(tList, StringTable.GetString(-301462140), 3, true, true, false)) return;
				break;
			case 47:
				if (!InsertArguments(tList, StringTable.GetString(-301462026), 3, true, true, false)) return;
				break;
			case 48:
				if (!InsertArguments(tList, StringTable.GetString(-301462046), 2, false, true, false)) return;
				break;
			case 63:
				AppendArgument(tList, StringTable.GetString(-301462050));
				break;
			case 65:
				if (!InsertArguments(tList, StringTable.GetString(-301462070), 3, false, true, true)) return;
				break;
			case 66:
				if (!InsertArguments(tList, StringTable.GetString(-301462074), 3, true, true, false)) return;
				break;
			case 67:
				WrapLastArgument(tList, StringTable.GetString(-301462222));
				break;
			case 68:
				WrapLastArgument(tList, StringTable.GetString(-301462225));
				break;
			case 69:
				WrapLastArgument(tList, StringTable.GetString(-301462246));
				break;
			case 71:
				WrapLastArgument(tList, StringTable.GetString(-301462250));
				break;
			case 72:
				WrapLastArgument(tList, StringTable.GetString(-301462270));
				break;
			case 73:
				WrapLastArgument(tList, StringTable.GetString(-301462148));
				break;
			case 74:
				AppendArgument(tList, StringTable.GetString(-301462162));
				break;
			case 75:
				WrapLastArgument(tList, StringTable.GetString(-301462181));
				break;
			case 76:
				WrapLastArgument(tList, StringTable.GetString(-301462186));
				break;
			case 77:
				WrapLastArgument(tList, StringTable.GetString(-301462206));
				break;
			case 83:
				WrapLastArgument(tList, StringTable.GetString(-301464909));
				break;
			case 97:
				if (!InsertArguments(tList, StringTable.GetString(-301464926), 2, false, true, false)) return;
				break;
			case 98:
				WrapLastArgument(tList, StringTable.GetString(-301464931));
				break;
			case 99:
				WrapLastArgument(tList, StringTable.GetString(-301464951));
				break;
			case 105:
				WrapLastArgument(tList, StringTable.GetString(-301464955));
				break;
			case 111:
				WrapLastArgument(tList, StringTable.GetString(-301464848));
				break;
			case 112:
				WrapLastArgument(tList, StringTable.GetString(-301464852));
				break;
			case 113:
				WrapLastArgument(tList, StringTable.GetString(-301464865));
				break;
			case 114:
				WrapLastArgument(tList, StringTable.GetString(-301464886));
				break;
			case 117:
				if (!InsertArguments(tList, StringTable.GetString(-301464892), 2, false, true, false)) return;
				break;
			case 118:
				WrapLastArgument(tList, StringTable.GetString(-301465033));
				break;
			case 119:
				if (!InsertArguments(tList, StringTable.GetString(-301465053), 4, false, true, false)) return;
				break;
			case 121:
				WrapLastArgument(tList, StringTable.GetString(-301465060));
				break;
			case 126:
				WrapLastArgument(tList, StringTable.GetString(-301463713));
				break;
			case 127:
				WrapLastArgument(tList, StringTable.GetString(-301465080));
				break;
			case 128:
				WrapLastArgument(tList, StringTable.GetString(-301464966));
				break;
			case 129:
				WrapLastArgument(tList, StringTable.GetString(-301464982));
				break;
			case 130:
				WrapLastArgument(tList, StringTable.GetString(-301464997));
				break;
			case 131:
				WrapLastArgument(tList, StringTable.GetString(-301465006));
				break;
			case 140:
				WrapLastArgument(tList, StringTable.GetString(-301465015));
				break;
			case 141:
				WrapLastArgument(tList, StringTable.GetString(-301464648));
				break;
			case 142:
				if (!InsertArguments(tList, StringTable.GetString(-301464657), 3, false, true, false)) return;
				break;
			case 143:
				if (!InsertArguments(tList, StringTable.GetString(-301464668), 4, false, true, false)) return;
				break;
			case 163:
				WrapLastArgument(tList, StringTable.GetString(-301464687));
				break;
			case 164:
				WrapLastArgument(tList, StringTable.GetString(-301464702));
				break;
			case 165:
				if (!InsertArguments(tList, StringTable.GetString(-301464590), 2, false, true, false)) return;
				break;
			case 184:
				WrapLastArgument(tList, StringTable.GetString(-301464595));
				break;
			case 189:
				if (!InsertArguments(tList, StringTable.GetString(-301464615), 3, true, true, false)) return;
				break;
			case 190:
				WrapLastArgument(tList, StringTable.GetString(-301464631));
				break;
			case 195:
				if (!InsertArguments(tList, StringTable.GetString(-301464776), 3, true, true, false)) return;
				break;
			case 196:
				if (!InsertArguments(tList, StringTable.GetString(-301464791), 3, true, true, false)) return;
				break;
			case 198:
				WrapLastArgument(tList, StringTable.GetString(-301464796));
				break;
			case 199:
				if (!InsertArguments(tList, StringTable.GetString(-301464821), 3, true, true, false)) return;
				break;
			case 212:
				if (!InsertArguments(tList, StringTable.GetString(-301464828), 2, false, true, false)) return;
				break;
			case 213:
				if (!InsertArguments(tList, StringTable.GetString(-301464715), 2, false, true, false)) return;
				break;
			case 214:
				WrapLastArgument(tList, StringTable.GetString(-301464732));
				break;
			case 215:
				WrapLastArgument(tList, StringTable.GetString(-301464751));
				break;
			case 221:
				AppendArgument(tList, StringTable.GetString(-301464767));
				break;
			case 229:
				WrapLastArgument(tList, StringTable.GetString(-301465412));
				break;
			case 230:
				WrapLastArgument(tList, StringTable.GetString(-301465432));
				break;
			case 231:
				WrapLastArgument(tList, StringTable.GetString(-301465436));
				break;
			case 232:
				WrapLastArgument(tList, StringTable.GetString(-301465456));
				break;
			case 233:
				WrapLastArgument(tList, StringTable.GetString(-301465469));
				break;
			case 234:
				WrapLastArgument(tList, StringTable.GetString(-301465346));
				break;
			case 235:
				if (!InsertArguments(tList, StringTable.GetString(-301465367), 3, true, true, false)) return;
				break;
			case 252:
				if (!InsertArguments(tList, StringTable.GetString(-301465371), 2, false, false, false)) return;
				break;
			case 273:
				if (!InsertArguments(tList, StringTable.GetString(-301465388), 4, false, true, false)) return;
				break;
			case 274:
				if (!InsertArguments(tList, StringTable.GetString(-301465541), 2, false, true, false)) return;
				break;
			case 275:
				if (!InsertArguments(tList, StringTable.GetString(-301465548), 2, false, true, false)) return;
				break;
			case 276:
				if (!InsertArguments(tList, StringTable.GetString(-301465562), 2, false, true, false)) return;
				break;
			case 277:
				if (!InsertArguments(tList, StringTable.GetString(-301465584), 3, false, true, false)) return;
				break;
			case 278:
				if (!InsertArguments(tList, StringTable.GetString(-301465594), 3, false, true, false)) return;
				break;
			case 279:
				WrapLastArgument(tList, StringTable.GetString(-301465483));
				break;
			case 280:
				if (!InsertArguments(tList, StringTable.GetString(-301465503), 3, false, false, false)) return;
				break;
			case 281:
				if (!InsertArguments(tList, StringTable.GetString(-301465520), 3, false, false, false)) return;
				break;
			case 282:
				if (!InsertArguments(tList, StringTable.GetString(-301465533), 3, false, false, false)) return;
				break;
			case 283:
				WrapLastArgument(tList, StringTable.GetString(-301465153));
				break;
			case 284:
				WrapLastArgument(tList, StringTable.GetString(-301465175));
				break;
			case 285:
				if (!InsertArguments(tList, StringTable.GetString(-301465089), 2, false, false, false)) return;
				break;
			case 286:
				if (!InsertArguments(tList, StringTable.GetString(-301465192), 4, false, false, false)) return;
				break;
			case 287:
				if (!InsertArguments(tList, StringTable.GetString(-301465201), 3, false, false, false)) return;
				break;
			case 288:
				if (!InsertArguments(tList, StringTable.GetString(-301465110), 2, false, false, false)) return;
				break;
			case 289:
				if (!InsertArguments(tList, StringTable.GetString(-301465125), 4, false, false, false)) return;
				break;
			case 290:
				if (!InsertArguments(tList, StringTable.GetString(-301465144), 3, false, false, false)) return;
				break;
			case 291:
				if (!InsertArguments(tList, StringTable.GetString(-301465283), 3, false, false, false)) return;
				break;
			case 292:
				if (!InsertArguments(tList, StringTable.GetString(-301465297), 3, false, false, false)) return;
				break;
			case 293:
				if (!InsertArguments(tList, StringTable.GetString(-301465325), 4, false, false, false)) return;
				break;
			case 294:
				WrapLastArgument(tList, StringTable.GetString(-301465341));
				break;
			case 295:
				if (!InsertArguments(tList, StringTable.GetString(-301465230), 3, false, true, false)) return;
				break;
			case 296:
				WrapLastArgument(tList, StringTable.GetString(-301465245));
				break;
			case 297:
				if (!InsertArguments(tList, StringTable.GetString(-301465261), 3, false, true, false)) return;
				break;
			case 298:
				WrapLastArgument(tList, StringTable.GetString(-301465280));
				break;
			case 299:
				if (!InsertArguments(tList, StringTable.GetString(-301463875), 2, false, true, false)) return;
				break;
			case 300:
				if (!InsertArguments(tList, StringTable.GetString(-301463889), 3, false, true, false)) return;
				break;
			case 301:
				if (!InsertArguments(tList, StringTable.GetString(-301463912), 3, false, true, false)) return;
				break;
			case 302:
				if (!InsertArguments(tList, StringTable.GetString(-301463925), 4, false, true, false)) return;
				break;
			case 303:
				if (!InsertArguments(tList, StringTable.GetString(-301463932), 2, false, true, false)) return;
				break;
			case 304:
				if (!InsertArguments(tList, StringTable.GetString(-301463819), 2, false, true, false)) return;
				break;
			case 305:
				if (!InsertArguments(tList, StringTable.GetString(-301463835), 2, false, true, false)) return;
				break;
			case 306:
				if (!InsertArguments(tList, StringTable.GetString(-301463851), 2, false, true, false)) return;
				break;
			case 307:
				if (!InsertArguments(tList, StringTable.GetString(-301463866), 2, false, true, false)) return;
				break;
			case 308:
				if (!InsertArguments(tList, StringTable.GetString(-301464016), 2, false, true, false)) return;
				break;
			case 309:
				if (!InsertArguments(tList, StringTable.GetString(-301464029), 3, false, true, false)) return;
				break;
			case 310:
				if (!InsertArguments(tList, StringTable.GetString(-301464045), 2, false, false, false)) return;
				break;
			case 311:
				if (!InsertArguments(tList, StringTable.GetString(-301464050), 2, false, false, false)) return;
				break;
			case 312:
				if (!InsertArguments(tList, StringTable.GetString(-301463939), 2, false, true, false)) return;
				break;
			case 313:
				if (!InsertArguments(tList, StringTable.GetString(-301463954), 2, false, true, false)) return;
				break;
			case 314:
				if (!InsertArguments(tList, StringTable.GetString(-301463973), 2, false, true, false)) return;
				break;
			case 315:
				if (!InsertArguments(tList, StringTable.GetString(-301463978), 2, false, true, false)) return;
				break;
			case 316:
				if (!InsertArguments(tList, StringTable.GetString(-301463999), 4, false, true, false)) return;
				break;
			case 325:
				if (!InsertArguments(tList, StringTable.GetString(-301450635), 2, false, false, false)) return;
				break;
			case 326:
				if (!InsertArguments(tList, StringTable.GetString(-301450656), 2, false, true, false)) return;
				break;
			case 327:
				if (!InsertArguments(tList, StringTable.GetString(-301463620), 2, false, true, false)) return;
				break;
			case 328:
				if (!InsertArguments(tList, StringTable.GetString(-301463636), 2, false, true, false)) return;
				break;
			case 331:
				if (!InsertArguments(tList, StringTable.GetString(-301463662), 2, false, true, false)) return;
				break;
			case 332:
				if (!InsertArguments(tList, StringTable.GetString(-301463678), 2, false, true, false)) return;
				break;
			case 337:
				if (!InsertArguments(tList, StringTable.GetString(-301463554), 2, false, false, false)) return;
				break;
			case 342:
				WrapLastArgument(tList, StringTable.GetString(-301463575));
				break;
			case 343:
				WrapLastArgument(tList, StringTable.GetString(-301463590));
				break;
			case 346:
				if (!InsertArguments(tList, StringTable.GetString(-301450385), 2, false, true, false)) return;
				break;
			case 347:
				WrapLastArgument(tList, StringTable.GetString(-301463605));
				break;
			case 351:
				// Three arguments, with a comma before the second and third and the name text
				// before the first.
				InsertFunctionCall(StringTable.GetString(-301463734), 3, tList);
				break;
			case 352:
				// One argument, so no commas. With an empty stack, the call is pushed at the end
				// of the text.
				InsertFunctionCall(StringTable.GetString(-301463740), 1, tList);
				break;
			// Any other index is looked up by number. An index with no descriptor adds nothing at
			// all.
			default:
				//only handle common functions & add others as size reducing method

				FunctionDescriptor ptg = FunctionDescriptor.FromIndex((int)index);
				if (ptg != null)
				{
					// Too few operands for the descriptor's count: the method returns before any
					// change is made.
					if (tList.Count < ptg.ArgumentCount) return;
					for (int k = 1; k < ptg.ArgumentCount; k++)
					{
						ind = (int)tList[tList.Count - k];
						this.builder.Insert(ind, ',');
					}
					// With zero arguments, the call starts at the end of the text and is pushed as
					// a new operand, which gives "NAME()".
					if (ptg.ArgumentCount > 0)
						ind = (int)tList[tList.Count - ptg.ArgumentCount];
					else
					{
						ind = this.builder.Length;
						tList.Add((object)ind);
					}
					this.builder.Insert(ind, ptg.Name + "(");
					if (ptg.ArgumentCount > 1)
						tList.RemoveRange(tList.Count - ptg.ArgumentCount + 1, ptg.ArgumentCount - 1);
					// Makes the top entry mark the start of the whole call, so an enclosing
					// operator or function wraps all of it.
					if (tList.Count > 0)
						tList[tList.Count - 1] = (object)ind;
					else tList.Add((object)ind);
				}
				else return;

				break;
		}
		// Every path that reaches this line has inserted a name or '(' for the call, and this
		// closes it.
		this.builder.Append(')');
	}
}
