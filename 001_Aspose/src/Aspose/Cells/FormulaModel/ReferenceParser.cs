using System;
using System.Text;
using System.Collections;
using Aspose.Cells.Tables;
using Aspose.Cells.Pivot;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Range handle regular.
	/// </summary>
	class ReferenceParser
	{
		#region consts
		/// <summary>
		/// Flag bits of the packed address: bit 53 marks a whole column (no row) and bit 52 marks a
		/// whole row (no column). Both set together is INVALID_ADDRESS, which the parsers return
		/// for bad text. For example, BuildAddress(2, true, 1, false) gives 2 | (1L&lt;&lt;32) |
		/// ADDRESS_RELATIVEROW, which ToString prints as "$B3".
		/// </summary>
		public const long ADDRESS_NOROW = 1L<<53;
		public const long ADDRESS_NOCOL = 1L<<52;
		public const long INVALID_ADDRESS = ADDRESS_NOROW | ADDRESS_NOCOL;
		/// <summary>
		/// Relative flags sit at bits 47 and 46. Shifting an address right by 32 moves them to bits
		/// 15 and 14 of the 16-bit column word, which is how WriteCol and WriteSingleRow carry them
		/// into the binary column field.
		/// </summary>
		public const long ADDRESS_RELATIVEROW = 1L<<47;
		public const long ADDRESS_RELATIVECOL = 1L<<46;

		/// <summary>
		/// Tested as one mask to see whether either part of a cell address is relative, for example
		/// when choosing the relative token form in FormulaTreeNodeAddress.ToBinary.
		/// </summary>
		public const long ADDRESS_HASRELATIVE = ADDRESS_RELATIVEROW | ADDRESS_RELATIVECOL;

		public const int EXTERNREF_INVALID = -1;

		public const int EXTERNREF_TOADD = -2;


		#endregion

		#region values

		/// <summary>
		/// Whole-row address: ADDRESS_NOCOL is set and the zero-based row goes in the low bits.
		/// Only the row flag can be relative because there is no column part.
		/// </summary>
		public static long BuildSingleRow(int row, bool relative)
		{
			if(relative)
			{
				return ADDRESS_NOCOL | ADDRESS_RELATIVEROW | row;
			}
			else
				return ADDRESS_NOCOL | row;
		}

		/// <summary>
		/// Whole-column address: ADDRESS_NOROW is set and the column is widened to long before the
		/// 32-bit shift, because shifting an int by 32 would leave it unchanged.
		/// </summary>
		public static long BuildSingleColumn(int column, bool relative)
		{
			if(relative)
			{
				return ADDRESS_NOROW | ADDRESS_RELATIVECOL | (((long)column) << 32);
			}
			else
				return ADDRESS_NOROW | (((long)column) << 32);
		}

		/// <summary>
		/// Single-cell address with neither NO flag set. The literal shifts here are the same bits
		/// as ADDRESS_RELATIVEROW (47) and ADDRESS_RELATIVECOL (46).
		/// </summary>
		public static long BuildAddress(int row, bool relativeRow, int column, bool relativeColumn)
		{
			long tmp = row | (((long)column) << 32);
			if(relativeRow)
				tmp |= (1L<<47);
			if(relativeColumn)
				tmp |= (1L<<46);
			return tmp;
		}
		#endregion

		#region factory methods

		/// <summary>
		/// The factory overloads pick the node class from their arguments: one address gives a cell
		/// node, two give an area, and an ExternRefPart argument gives the sheet-qualified (Ref)
		/// variant.
		/// </summary>
		internal static IFormulaTreeNode CreateInstance(long address)
		{
			return new FormulaTreeNodeAddress(address);
		}

		internal static IFormulaTreeNode CreateInstance(ExternRefPart eref, long address)
		{
			return new FormulaTreeNodeRefAddress(eref, address);
		}

		internal static IFormulaTreeNode CreateInstance(long start, long end)
		{
			return new FormulaTreeNodeArea(start, end);
		}

		internal static IFormulaTreeNode CreateInstance(ExternRefPart eref, long start, long end)
		{
			return new FormulaTreeNodeRefArea(eref, start, end);
		}

		internal static IFormulaTreeNode CreateInstance(RangeReference rr)
		{
			// A RangeReference with an extern sheet index becomes a 3D node through a short extern
			// index. StartColumnWithFlag keeps the column's flag bits, so the shift by 32 puts
			// them back at bits 46 and 47.
			if(rr.HasExternRef)
				return CreateInstance(ExternRefPart.CreateInstance((short)rr.ExternSheetIndex), rr);
			else if(rr.IsRangeFormat)
				return new FormulaTreeNodeArea(rr.StartRow | (((long)rr.StartColumnWithFlag) << 32),
					(rr.EndRow) | (((long)rr.EndColumnWithFlag) << 32));
			else
				return new FormulaTreeNodeAddress(rr.StartRow | (((long)rr.StartColumnWithFlag) << 32));
		}

		internal static IFormulaTreeNode CreateInstance(ExternRefPart eref, RangeReference rr)
		{
			// Same packing as the overload above, with the caller's extern part. A non-range
			// reference keeps only its start cell.
			if(rr.IsRangeFormat)
				return new FormulaTreeNodeRefArea(eref, rr.StartRow | (((long)rr.StartColumnWithFlag) << 32),
					(rr.EndRow) | (((long)rr.EndColumnWithFlag) << 32));
			else
				return new FormulaTreeNodeRefAddress(eref, rr.StartRow | (((long)rr.StartColumnWithFlag) << 32));
		}

		internal static IFormulaTreeNode CreateRefErr3D(ExternRefPart eref)
		{
			// The node's address is fixed to INVALID_ADDRESS, so it stands for a #REF! target on
			// the given sheet prefix.
			return new FormulaTreeNodeRefErr3D(eref);
		}

		internal static IFormulaTreeNode CreateName(string text)
		{
			return new FormulaTreeNodeName(text);
		}

		internal static IFormulaTreeNode CreateName(int nameIndex)
		{
			// The node stores the zero-based index plus one, so 0 can mean "no name" when the node
			// is printed.
			return new FormulaTreeNodeName(nameIndex);
		}

		internal static IFormulaTreeNode CreateName(ExternRefPart eref, string text)
		{
			return new FormulaTreeNodeExternName(eref, text);
		}

		internal static IFormulaTreeNode CreateName(ExternRefPart eref, int nameIndex)
		{
			return new FormulaTreeNodeExternName(eref, nameIndex);
		}

		internal static IFormulaTreeNode CreateAddInName(string orig, string rn)
		{
			// orig is kept for the extern name written to the add-in supbook, and rn becomes the
			// node's name text.
			return new FormulaTreeNodeAddInName(orig, rn);
		}

		internal static IFormulaTreeNode CreateFunctionName(string text)
		{
			return new FormulaTreeNodeFuncName(text);
		}

		internal static IFormulaTreeNode CreateFunctionName(int ni)
		{
			return new FormulaTreeNodeFuncName(ni);
		}

		/// <summary>
		/// Resolution order: a prefix pointing outside the workbook gives an unresolved extern
		/// name; otherwise a pivot or table match wins; otherwise the text is looked up as a
		/// defined name, first as given and then without a leading "_xlnm.". If nothing matches,
		/// the text is checked for validity (unless AllowInvalidName) and kept as a text-only name
		/// node, so the lookup can be retried when the formula is serialized.
		/// </summary>
		internal static IFormulaTreeNode CreateNameOrTable(ExternRefPart eref, string text, FormulaParseRelInfo relInfo)
		{
			//external name or table can't be located
			if(eref != null && eref.GetRefType(relInfo) != SupbookType.Internal)
			{
				return new FormulaTreeNodeExternName(eref, text);
			}

			//it is a table object?
			IFormulaTreeNode tableNode = CreateTableReference(text, relInfo);

			if(tableNode != null)
				return tableNode;

			// Converts a localized built-in name to its standard spelling before lookup, because
			// FindLocal searches standard names.
			if(relInfo.LocaleDependent)
				text = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(text);

			// -1 asks FindLocal for workbook scope. A sheet prefix whose first sheet is 65534 has
			// no specific sheet, so it is mapped to -1 as well.
			int sheetIndex = -1;
			if(eref != null)
			{
				sheetIndex = eref.GetExternalSheet(relInfo).FirstSheet;
				if(sheetIndex == 65534)
					sheetIndex = -1;
			}
			else if(relInfo.Sheet != null)
			{
				sheetIndex = relInfo.Sheet.Index;
			}

			// Uses the prefix's sheet, or the formula's own sheet when there is no prefix, as the
			// scope for a sheet-local name.
			int nameIndex = relInfo.Worksheets.m_Names.FindLocal(text, sheetIndex, true);

			//retry without the '_xlnm.' prefix
			if(nameIndex < 0 && text.StartsWith("_xlnm."))
				nameIndex = relInfo.Worksheets.m_Names.FindLocal(text.Substring(6), sheetIndex, true);

			// A found name is stored by index; with a prefix it becomes an extern-name node so
			// that the prefix is written out.
			if(nameIndex > -1)
			{
				if(eref != null)
				{
					return new FormulaTreeNodeExternName(eref, nameIndex);
				}

				return new FormulaTreeNodeName(nameIndex);
			}

			//the name has read as the string, we should use it as the name
			//for work of reading excel file by another software
			if(!relInfo.AllowInvalidName)
			{
				// A non-null error text means the text can't be a name; the error goes to the
				// parse info and null is returned, so no node is produced.
				string error = Name.GetErrorOfNameText(text, relInfo.Worksheets);
				if(error != null)
				{
					relInfo.OnFormulaError(error);
					return null;
				}
			}

			if(eref != null)
			{
				return new FormulaTreeNodeExternName(eref, text);
			}

			return new FormulaTreeNodeName(text);
		}

		internal static IFormulaTreeNode CreateTableReference(string text, FormulaParseRelInfo relInfo)
		{
			// For pivot owners the text is resolved only against the pivot's own fields or items;
			// a negative index is reported as a formula error, and the method returns null so the
			// caller stops instead of trying defined names.
			if(relInfo.OwnerType == FormulaOwnerType.PivotCache)
			{
				PivotCache cache = (PivotCache)relInfo.Owner;
				int sxindex = cache.ParseCalculatedField(text);
				if(sxindex < 0)
				{
					relInfo.OnFormulaError("References, names and arrays are not supported in the PivotTable formulas.");
					return null;
				}

				return new FormulaTreeNodePivot(sxindex);
			}
			else if(relInfo.OwnerType == FormulaOwnerType.PivotItem)
			{
				PivotCalculatedItem item = (PivotCalculatedItem)relInfo.Owner;
				int sxindex = item.ParseSxName(text);
				if(sxindex < 0)
				{
					relInfo.OnFormulaError("Pivot table can only refer to items in the same field as calculated item");
					return null;
				}

				return new FormulaTreeNodePivot(sxindex);
			}

			//it is a table object?
			
			//in xlsx, the table name need being findable,
			//or the node should be FormulaTreeNodeName
			ListObject table = (ListObject)relInfo.Worksheets.ListObjectHashTable[text.ToUpper()];
			if(table != null)
			{
				// A table whose Id is -1 is treated as no match, and the text falls back to name
				// handling.
				int tableId = table.Id;
				if(tableId != -1)
				{
					return FormulaTreeNodeTable.CreateInstance(table);
				}
			}

			return null;
		}

		#region extern part
		internal static ExternRefPart GetExternPart(IFormulaTreeNode refNode)
		{
			// Dispatches on the node's TokenId (250 address, 251 area, 248 name, as those classes
			// return). Any other token gives null.
			if(refNode.TokenId == 250)
				return ((FormulaTreeNodeAddress)refNode).ExternRefPart;
			else if(refNode.TokenId == 251)
				return ((FormulaTreeNodeArea)refNode).ExternRefPart;
			else if(refNode.TokenId == 248)
				return ((FormulaTreeNodeName)refNode).ExternRefPart;

			return null;
		}

		internal static RangeReference GetRangeWithoutExternRef(IFormulaTreeNode refNode, FormulaParseRelInfo relInfo)
		{
			// Gives the range of an address or area node without applying any sheet prefix; other
			// node kinds give null.
			if(refNode.TokenId == 250)
				return ((FormulaTreeNodeAddress)refNode).ToRangeReferenceWithoutExternRef(relInfo);
			else if(refNode.TokenId == 251)
				return ((FormulaTreeNodeArea)refNode).ToRangeReferenceWithoutExternRef(relInfo);

			return null;
		}

		internal static RangeReference GetRangeReference(IFormulaTreeNode refNode, FormulaParseRelInfo relInfo)
		{
			// Like GetRangeWithoutExternRef, but 3D nodes override ToRangeReference to bind the
			// range to their extern sheet.
			if(refNode.TokenId == 250)
				return ((FormulaTreeNodeAddress)refNode).ToRangeReference(relInfo);
			else if(refNode.TokenId == 251)
				return ((FormulaTreeNodeArea)refNode).ToRangeReference(relInfo);

			return null;
		}
		#endregion

		/// <summary>
		/// Both operands must be plain address nodes, or the casts throw. The area is built only
		/// when both have the same NO-row/NO-column flags: A1 with C3 works, but a column "A" with
		/// a row "3" returns null.
		/// </summary>
		internal static IFormulaTreeNode CreateInstance(IFormulaTreeNode start, IFormulaTreeNode end)
		{
			//relative value
			long startValue = ((FormulaTreeNodeAddress)start).mValue;
			long endValue = ((FormulaTreeNodeAddress)end).mValue;
			//they should be the same.
			if((startValue & INVALID_ADDRESS) == (endValue & INVALID_ADDRESS))
			{
				return new FormulaTreeNodeArea(startValue, endValue);
			}

			return null;
		}

		//with same sheet which is not supported by Excel
		//"A1:C3" e.g.
		internal static IFormulaTreeNode CreateAppleInstance(
			IFormulaTreeNode start, IFormulaTreeNode end)
		{
			// Joins two operands of the same token id into one area. The first group of ids takes
			// the plain path; the second group also needs both to use the same extern sheet index
			// before the area is rewrapped with that prefix.
			if(start.TokenId == end.TokenId)
			{
				switch(start.TokenId)
				{
					case 0x24:
					case 0x44:
					case 0x64:
						return CreateInstance(start, end);
						break;
					case 0x3A:
					case 0x5A:
					case 0x7A:
						FormulaTreeNodeRefAddress rStart = (FormulaTreeNodeRefAddress)start;
						FormulaTreeNodeRefAddress rEnd = (FormulaTreeNodeRefAddress)end;
						// Extern sheet indexes are compared as values, so "Sheet1!A1:Sheet1!C3"
						// joins, but different sheets leave the operands separate.
						if(rStart.ExternRefPart.ExternRefIndex == rEnd.ExternRefPart.ExternRefIndex)
						{
							IFormulaTreeNode area = CreateInstance(start, end);
							if(area != null)
								return CreateInstance(rStart.ExternRefPart, area);
						}
						break;
				}
			}

			return null;
		}
		#endregion

		#region instance methods with return

		internal static IFormulaTreeNode CreateInstance(ExternRefPart eref, IFormulaTreeNode refNode)
		{
			// Turns a local address, area or name node into its 3D form with the given prefix,
			// keeping the packed address or the name. Other token ids return null.
			switch(refNode.TokenId)
			{
				case 250:
					return new FormulaTreeNodeRefAddress(
						eref, ((FormulaTreeNodeAddress)refNode).mValue);
				case 251:
					FormulaTreeNodeArea area = ((FormulaTreeNodeArea)refNode);
					return new FormulaTreeNodeRefArea(
						eref, area.mValueStart, area.mValueEnd);
				// The name copy constructor also carries the attribute-space value over to the new
				// node.
				case 248:
					return new FormulaTreeNodeExternName(
						eref, (FormulaTreeNodeName)refNode);
			}

			return null;
		}

		#endregion

		/// <summary>
		/// Parses an A1 style address.
		/// </summary>
		/// <returns>INVALID_ADDRESS if invalid string</returns>
		public static long ParseA1Address(char[] chs, int start, int end, int rowLimit, int colLimit)
		{
			// Parses chs[start..end) as letters then digits, each optionally led by '$'. The
			// column and row limits compare against the one-based values, and the result is
			// zero-based. Trace "$B3": '$' makes the column absolute, 'b' gives column 2 then 1,
			// '3' gives row 3 then 2 with a relative row, so the result is 2 | (1L<<32) |
			// ADDRESS_RELATIVEROW.
			bool relativeColumn;
			char c;
			// A lone "$" at the end of the text is invalid.
			if(chs[start] == '$')
			{
				relativeColumn = false;
				start++;
				if(start < end)
				{
					c = (char)(chs[start]|0x20);
				}
				else
				{
					return INVALID_ADDRESS;
				}
			}
			else
			{
				relativeColumn = true;
			}
			int column = 0;
			// OR-ing 0x20 lower-cases ASCII letters, so "ab" and "AB" parse alike; digits and '$'
			// are unchanged by it.
			c = (char)(chs[start]|0x20);
			while(c >= 'a' && c <= 'z')
			{
				// Base-26 column number with A=1: "AB" gives 1*26 + 2 = 28, which is stored as
				// index 27. Exceeding colLimit at any step fails early.
				column = (column * 26) + (c - 'a') + 1;
				if(column > colLimit)
					return INVALID_ADDRESS;

				start++;
				if(start < end)
				{
					c = (char)(chs[start]|0x20);
				}
				else
				{
					// Text that ends after the letters is a whole-column reference such as "B" or
					// "$B", stored with ADDRESS_NOROW.
					long v = column - 1;
					v <<= 32;
					v |= ADDRESS_NOROW;
					if(relativeColumn)
						v |= (1L<<46);
					return v;
				}
			}
			column--;
			bool relativeRow;
			// No letters means a row-only reference such as "5" or "$5"; the '$' read at the start
			// then belongs to the row.
			if(column < 0)
			{
				//No Column
				relativeRow = relativeColumn;
				relativeColumn = false;
			}
			else
			{
				// A '$' between letters and digits makes the row absolute; "B$" with nothing after
				// it is invalid.
				if(chs[start] == '$')
				{
					relativeRow = false;
					start++;
					if(start >= end)
						return INVALID_ADDRESS;
				}
				else
				{
					relativeRow = true;
				}
			}
			int row = 0;
			c = chs[start];
			// Only digits up to the end are accepted. Row 0 (as in "A0"), a value above rowLimit,
			// or any trailing character gives INVALID_ADDRESS.
			while(c >= '0' && c <= '9')
			{
				row = (row * 10) + (c - '0');
				if(row > rowLimit)
					return INVALID_ADDRESS;

				start++;
				if(start >= end)
				{
					//no row '1'
					if(row < 1)
						return INVALID_ADDRESS;

					// Stores the row as a zero-based index: "B3" stores row 2, and a row-only "5"
					// stores 4 with ADDRESS_NOCOL.
					long v = row - 1; 
					if(column < 0)
						v |= ADDRESS_NOCOL;
					else
					{
						v |= (((long)column) << 32);
						if(relativeColumn)
							v |= (1L<<46);
					}

					if(relativeRow)
						v |= (1L<<47);
					return v;
				}
				c = chs[start];
			}
			return INVALID_ADDRESS;
		}

		public static long ParseRCAddress(FormulaExpressionRelInfo relInfo, 
			char[] chs, int start, int end)
		{
			// Row and column limits follow the 2003 sizes only when the format is 2003 and the
			// workbook is not being saved.
			return ParseRCAddress(chs, start, end, relInfo.IsZS, relInfo.Is2003,
				relInfo.Is2003 && relInfo.ProcessType != CellsProcessType.Saving,
				relInfo.BaseRow, relInfo.BaseColumn);
		}

		public static long ParseRCAddress(char[] chs, int start, int end, 
			bool isZS, bool isXls, bool limit03, int baseRow, int baseCol)
		{
			// relativeColumn is set when the text starts with the column letter, and from then on
			// marks a column-only form. isZS switches the letters to 'z' for the row and 's' for
			// the column.
			bool relativeColumn = false;
			bool negative = false;
			// Results hold absolute zero-based indexes. A bracketed offset is added to baseRow or
			// baseCol and the result is flagged relative, so "R[2]C[3]" at base row 10, column 4
			// gives BuildAddress(12, true, 7, true); WriteRow and WriteCol later turn these back
			// into offsets.
			char c = (char)(chs[start]|0x20);
			if(isZS)
			{
				if(c == 's')	
				{
					relativeColumn = true;
				}
				else if(c != 'z')
				{
					return INVALID_ADDRESS;
				}
			}
			else
			{
				if(c == 'c')	
				{
					relativeColumn = true;
				}
				else if(c != 'r')
				{
					return INVALID_ADDRESS;
				}
			}
			start++;
			// A lone "R" or "C" means the current row or column, so it returns the base index
			// flagged relative.
			if(start == end)
			{
				return relativeColumn ? BuildSingleColumn(baseCol, true)
					: BuildSingleRow(baseRow, true);
			}
			bool hasBracket = false;
			c = chs[start];
			// An opening bracket starts an offset with an optional '+' or '-'; the text must not
			// end right after '[' or the sign.
			if(c == '[')
			{
				hasBracket = true;
				start++;
				if(start == end)
					return INVALID_ADDRESS;
				c = chs[start];
				if(c == '-')
				{
					start++;
					if(start == end)
						return INVALID_ADDRESS;
					c = chs[start];
					negative = true;
				}
				else if(c == '+')
				{
					start++;
					if(start == end)
						return INVALID_ADDRESS;
					c = chs[start];
				}
			}
			int value;
			bool relative;
			if(c >= '0' && c <= '9')
			{
				value = c - '0';
				int max;
				// Maximum row or column value: 2003 limits when limit03, otherwise the larger
				// ones. A bracketed offset may reach the maximum index, and a plain number is
				// one-based, so it may go one higher.
				if(limit03)
				{
					if(relativeColumn)
					{
						max = 0xff;
					}
					else
					{
						max = (1<<16) - 1;
					}
				}
				else
				{
					if(relativeColumn)
					{
						max = (1<<14) - 1;
					}
					else
					{
						max = (1<<20) - 1;
					}
				}
				if(!hasBracket)
					max++;

				// Column count used to wrap bracketed column offsets; it follows the file format,
				// not limit03.
				int colNumMax = (isXls) ? ((1<<8) - 1) : ((1<<14) - 1);

				while(true)
				{
					start++;
					// Digits that run to the end, such as "R5" or "C3", are an absolute whole row
					// or column (index 4 or 2). An unclosed bracket such as "R[5" is invalid.
					if(start == end)
					{
						//RC1
						if(hasBracket)
							return INVALID_ADDRESS;
						value--;
						if(value < 0)
							return INVALID_ADDRESS;

						return relativeColumn ? BuildSingleColumn(value, false)
							: BuildSingleRow(value, false);
					}
					c = chs[start];
					if(c < '0' || c > '9')
					{
						// A bracketed number must close with ']'; the closing bracket is consumed
						// before the row or column is finished.
						if(hasBracket)
						{
							if(c != ']')
								return INVALID_ADDRESS;
							start++;
						}

						// A column-only form must end here, so "C3x" is invalid.
						if(relativeColumn)
						{
							if(start != end)
								return INVALID_ADDRESS;

							if(hasBracket)
							{
								if(negative)
								{
									value = baseCol - value;
								}
								else
								{
									value = baseCol + value;
								}
								// Wraps around the sheet width: with colNumMax 255, base column 0
								// and "C[-1]", -1 becomes 0 + 255 = 255. Above the maximum, 256
								// becomes 0.
								if(value < 0)
								{
									value++;
									value += colNumMax;
								}
								else if(value > colNumMax)
								{
									value--;
									value -= colNumMax;
								}
							}
							else
							{
								if(value == 0)
									return INVALID_ADDRESS;
								value--;
							}
							return BuildSingleColumn(value, hasBracket);
						}
						break;
					}
					value = (value * 10) + (c - '0');
					if(value > max)
						return INVALID_ADDRESS;
				}
				// The row offset wraps the same way: with rowNumMax 1048575, base row 0 and
				// "R[-1]", -1 gives 1048575; base 1048575 with "R[1]" gives 0.
				if(hasBracket)
				{
					if(negative)
					{
						value = baseRow - value;
					}
					else
					{
						value = baseRow + value;
					}
					int rowNumMax = isXls ? ((1<<16) - 1) : ((1<<20) - 1);
					if(value < 0)
					{
						value++;
						value += rowNumMax;
					}
					else if(value > rowNumMax)
					{
						value--;
						value -= rowNumMax;
					}
				}
				else
				{
					// A plain row number is one-based, so "R5" stores 4; "R0" is invalid.
					value--;
					if(value < 0)
						return INVALID_ADDRESS;
				}
				relative = hasBracket;
			}
			else
			{
				//Only C, do not process RC[]: err
				if(relativeColumn)
					return INVALID_ADDRESS;
				// "R" followed by something other than a number, as in "RC5", means the current
				// row, flagged relative.
				relative = true;
				value = baseRow;//row
			}
			//All "RC[]"
			if(start == end)
			{
				// The text ended after the row part ("R5" or "R[2]"), so it is a whole row.
				return BuildSingleRow(value, relative);
			}
			// Anything after the row must be the column letter; "R5X" is invalid.
			c = (char)(chs[start]|0x20);
			if(isZS)
			{
				if(c != 's')
					return INVALID_ADDRESS;
			}
			else
			{
				if(c != 'c')
					return INVALID_ADDRESS;
			}
			start++;
			// Text ending in the bare column letter ("R5C", "RC") uses the current column as
			// relative.
			if(start == end)
			{
				//Only R
				return BuildAddress(value, relative, baseCol, true);
			}

			// The row result is saved in relativeRow and the flags are reset, so the column part
			// can be parsed with the same variables.
			bool relativeRow = relative;
			relative = false;
			hasBracket = false;
			negative = false;
			c = chs[start];
			if(c == '[')
			{
				hasBracket = true;
				start++;
				if(start == end)
					return INVALID_ADDRESS;
				c = chs[start];
				if(c == '-')
				{
					start++;
					if(start == end)
						return INVALID_ADDRESS;
					c = chs[start];
					negative = true;
				}
				else if(c == '+')
				{
					start++;
					if(start == end)
						return INVALID_ADDRESS;
					c = chs[start];
				}
				// "C[]" is an empty offset and means the current column; it must be the last thing
				// in the text.
				if(c == ']')
				{
					if(start + 1 != end)
						return INVALID_ADDRESS;
					return BuildAddress(value, relativeRow, baseCol, true);
				}
			}
			if(c >= '0' && c <= '9')
			{
				int valueRow = value;
				value = c - '0';
				int colNumMax = isXls ? ((1<<8) - 1) : ((1<<14) - 1);
				// Unlike colNumMax, this limit follows limit03 and caps the digits that are read,
				// not the wrapped result.
				int max = limit03 ? ((1<<8) - 1) : ((1<<14) - 1);
				if(!hasBracket)
					max++;
				while(true)
				{
					start++;
					// A plain column number at the end: "R2C3" gives BuildAddress(1, false, 2,
					// false).
					if(start == end)
					{
						//Only RC
						if(hasBracket)
							return INVALID_ADDRESS;
						value--;
						if(value < 0)
							return INVALID_ADDRESS;
						return BuildAddress(valueRow, relativeRow, value, false);
					}
					c = chs[start];
					if(c < '0' || c > '9')
					{
						// A bracketed column must end with ']' as the last character; any other
						// trailer is invalid.
						if(!hasBracket || c != ']' || start + 1 != end)
							return INVALID_ADDRESS;

						if(negative)
						{
							value = baseCol - value;
						}
						else
						{
							value = baseCol + value;
						}
						// Column wrap as in the column-only case: base column 0 with "C[-1]" in a
						// non-xls file gives -1 + 1 + 16383 = 16383.
						if(value < 0)
						{
							value++;
							value += colNumMax;
						}
						else if(value > colNumMax)
						{
							value--;
							value -= colNumMax;
						}
						return BuildAddress(valueRow, relativeRow, value, true);
					}
					value = (value * 10) + (c - '0');
					if(value > max)
						return INVALID_ADDRESS;
				}
			}
			return INVALID_ADDRESS;
		}

		#region extern reference

		public static ExternRefPart GetExternReference(FormulaParseRelInfo relInfo, 
			string strRef, int colonPosition, bool create)
		{
			// With supbook indexes enabled, "[n]Sheet" names the workbook by its position in the
			// supbook list instead of by file name.
			if(relInfo.UseSupbookIndex)
			{
				if(strRef[0] == '[')
				{
					SupbookCollection supbookList = relInfo.Worksheets.SupbookList;
					int supbookCount = supbookList.Count;
					if(supbookCount > 0)
					{
						int bindex = strRef.IndexOf(']');
						// The index form needs a ']' after at least one character and before any
						// colon.
						if((bindex > 1 && colonPosition < 0)
							|| bindex < colonPosition)
						{
							//supbook index process
							int index = 0;
							// Reads the digits between the brackets; a non-digit or a value above
							// the supbook count gives up, and parsing falls through to the
							// file-name forms below.
							for(int i = 1; i < bindex; i++)
							{
								char c = strRef[i];
								if(c < '0' || c > '9')
								{
									index = -1;
									break;
								}

								index = index * 10 + c - '0';
								if(index > supbookCount)
								{
									index = -1;
									break;
								}

								// An index equal to the count is accepted only for Xlsb, where
								// indexes are one-based and are decremented below. With 2
								// supbooks, Xlsb "[2]" maps to supbook 1; another format rejects
								// "[2]".
								if(index == supbookCount)
								{
									if(relInfo.FileFormat != FileFormatType.Xlsb)
									{
										index = -1;
										break;
									}
								}
							}

							if(index > -1)
							{
								if(index > 0 && relInfo.FileFormat == FileFormatType.Xlsb)
									index--;

								//without ':'
								if(colonPosition < 0)
								{
									// Without a colon, the text after ']' is the single sheet
									// name.
									return GetExternReference(relInfo,
										strRef, index,
										strRef.Substring(bindex + 1),
										null, create);
								}
								else
								{
									return GetExternReference(relInfo,
										strRef, index,
										strRef.Substring(bindex + 1, colonPosition - bindex - 1),
										strRef.Substring(colonPosition + 1),
										create);
								}
							}
						}
					}
				}
			}

			//exist ':'
			if(colonPosition > -1)
			{
				// A colon means a sheet range. The search for ']' starts just before the colon,
				// and '[' must lie at least two characters before ']' so the brackets hold a
				// non-empty file name.
				int lastBracePos = strRef.LastIndexOf(']', colonPosition - 1);
				if(lastBracePos > 1)
				{
					int startBracePos = strRef.LastIndexOf('[', lastBracePos - 2);
					if(startBracePos > -1)
					{
						string tmp;
						if(startBracePos != 0)
						{
							// The file name joins any path before '[' with the bracket contents:
							// "[Book1.xlsx]Sheet1:Sheet3" gives file "Book1.xlsx", start "Sheet1",
							// end "Sheet3".
							tmp = strRef.Substring(0, startBracePos) +
								strRef.Substring(startBracePos + 1, 
								lastBracePos - startBracePos - 1);
						}
						else
						{
							tmp = strRef.Substring(1, lastBracePos - 1);
						}

						return GetExternReference(relInfo, 
							strRef, tmp, 
							strRef.Substring(lastBracePos + 1, 
							colonPosition - lastBracePos - 1),							
							strRef.Substring(colonPosition + 1),
							create);
					}
				}

				// Without brackets the range is first tried as sheets of this workbook; a non-null
				// result is returned as is.
				ExternRefPart workReference = GetExternReference(
					relInfo, strRef, relInfo.Worksheets.InternalSupbook,
					strRef.Substring(0, colonPosition),
					strRef.Substring(colonPosition + 1), create);
				if(workReference != null)
					return workReference;

				// Otherwise the whole text is taken as the file name and the part after the colon,
				// cut at its last '.' and to 31 characters, as the sheet: "Data.csv" becomes
				// "Data".
				string baseName = strRef.Substring(colonPosition + 1);
				int dotPos = baseName.LastIndexOf('.');
                if (dotPos > 0)
                {
                    baseName = baseName.Substring(0, Math.Min(dotPos, 31));
                }
                else if (baseName.Length > 31)
					baseName = baseName.Substring(0, 31);

				return GetExternReference(relInfo, strRef, strRef, baseName, null, create);
			}

			//without ':'
			int braceLastPos2003 = strRef.LastIndexOf(']');
			if(braceLastPos2003 > 1)
			{
				int braceStart = strRef.LastIndexOf('[', braceLastPos2003 - 2);
				if(braceStart > -1)
				{
					string tmp = null;
					if(braceStart != 0)
					{
						tmp = strRef.Substring(0, braceStart) + 
							strRef.Substring(braceStart + 1, braceLastPos2003 - braceStart - 1);
					}
					else
					{
						tmp = strRef.Substring(1, braceLastPos2003 - 1);
					}

					return GetExternReference(relInfo, 
						strRef, tmp, 
						strRef.Substring(braceLastPos2003 + 1), 
						null, create);
				}
			}

			return GetExternReference(relInfo, strRef, strRef, null, null, create);
		}

		public static ExternRefPart GetExternReference(FormulaParseRelInfo relInfo,
			string original, string externFileName, string startSheetName,
			string endSheetName, bool create)
		{
			// A supbook index of -2 means the file could not be placed, so an unresolved part
			// holding the original strings is returned.
			int supbookIndex = relInfo.GetSupbook(externFileName, create, startSheetName);
			if(supbookIndex == -2)
			{
				return ExternRefPart.CreateInstance(
					original, externFileName, startSheetName, endSheetName);
			}

			// For this workbook, no sheet name means a workbook-level reference. A two-sheet name
			// such as "Sheet1:Sheet3" is first tried as one key in the parse info's lookup before
			// the sheets are matched one by one.
			if(supbookIndex == relInfo.Worksheets.InternalSupbook)
			{
				if(string.IsNullOrEmpty(startSheetName))
				{
					return ExternRefPart.CreateInstance((short)
						relInfo.Worksheets.ExternSheets.FindGlobalRef(supbookIndex, true));
				}

				if(!string.IsNullOrEmpty(endSheetName))
				{
					ExternRefPart eref = relInfo.CheckExternReference(
						startSheetName + ':' + endSheetName);
					if(eref != null)
						return eref;
				}
				return GetExternReference(relInfo, original, supbookIndex,
					startSheetName, endSheetName, create);
			}

			// For other workbooks, no sheet name also gives the workbook-level extern sheet, found
			// or created by FindGlobalRef.
			if(string.IsNullOrEmpty(startSheetName))
				return ExternRefPart.CreateInstance((short)
					relInfo.Worksheets.ExternSheets.FindGlobalRef(supbookIndex, true));

			return GetExternReference(relInfo, original, supbookIndex, 
				startSheetName, endSheetName, create);
		}

		public static ExternRefPart GetExternReference(FormulaParseRelInfo relInfo,
			string original, int supbookIndex, string startSheetName,
			string endSheetName, bool create)
		{
			// Maps sheet names within one supbook to an extern-sheet index, adding supbook sheet
			// names or extern sheets only when create is true. Otherwise it returns an unresolved
			// part that keeps the names.
			if(string.IsNullOrEmpty(startSheetName))
				return ExternRefPart.CreateInstance((short)
					relInfo.Worksheets.ExternSheets.FindGlobalRef(supbookIndex, true));

			SupbookData sd = relInfo.Worksheets.SupbookList[supbookIndex];

			// A single sheet is a missing end name or an end equal to the start, ignoring case, as
			// in "Sheet1:sheet1".
			if(string.IsNullOrEmpty(endSheetName) || PalString.EqualsIgnoreCase(startSheetName, endSheetName))
			{
				if(sd.IsInternal)
				{
					// For this workbook, revision mode returns an existing reference or a pending
					// part on the internal supbook; otherwise the lookup result is returned, which
					// may be null.
					if(relInfo.Revision)
					{
						ExternRefPart extern1 = relInfo.CheckExternReference(startSheetName);
						if(extern1 != null)
						{
							return extern1;
						}
						return ExternRefPart.CreateInstance(original,
							relInfo.Worksheets.InternalSupbook, startSheetName, endSheetName);
					}
					else
						return relInfo.CheckExternReference(startSheetName);
				}

				if(sd.SheetNamesList != null && sd.SheetNamesList.Length > 0)
				{
					// Sheet names in another workbook are matched ignoring case. The position i is
					// used as both first and last sheet of the extern sheet.
					for(int i = 0; i < sd.SheetNamesList.Length; i++)
					{
						if(PalString.EqualsIgnoreCase(sd.SheetNamesList[i], startSheetName))
						{
							if(create)
							{
								return ExternRefPart.CreateInstance((short)
									relInfo.Worksheets.ExternSheets.FindIndex(
									supbookIndex, i, i, true));
							}
							else
							{
								// Without create, an extern sheet that doesn't exist yet is kept
								// as an unresolved part instead of being added.
								int index = relInfo.Worksheets.ExternSheets.FindIndex(
									supbookIndex, i, i, false);
								//external reference don't be defined
								if(index < 0)
								{
									return ExternRefPart.CreateInstance(original, supbookIndex, 
										startSheetName, endSheetName);
								}
								else
								{
									return ExternRefPart.CreateInstance((short)index);
								}
							}
						}
					}
				}

				//add SheetName
				if(create)
				{
					// The new sheet name is appended, so its index is the last position of the
					// list, and a new extern sheet is added for it.
					sd.AddSheet(startSheetName);
					int last = sd.SheetNamesList.Length - 1;
					//add new ExternalSheet
					return ExternRefPart.CreateInstance((short)
						relInfo.Worksheets.ExternSheets.AddREF(supbookIndex, last, last));
				}
				else
				{
					return ExternRefPart.CreateInstance(original, supbookIndex, 
						startSheetName, endSheetName);
				}
			}
			else if(sd.IsInternal)
			{
				// A sheet range in this workbook is built from two single-sheet lookups. A missing
				// or pending end gives null, or a pending part in revision mode.
				ExternRefPart extern1 = relInfo.CheckExternReference(startSheetName);

				if(extern1 == null || extern1.ToAdd)
				{
					if(relInfo.Revision)
					{
						return ExternRefPart.CreateInstance(original,
							relInfo.Worksheets.InternalSupbook,
							startSheetName, endSheetName);
					}
					else
						return null;
				}
				ExternalSheetCollection ec = relInfo.Worksheets.ExternSheets;
				// Extern indexes keep only their low 16 bits here. Each end must be one sheet of
				// this workbook; a multi-sheet or foreign extern sheet ends the lookup with null.
				ExternalSheet es = ec[extern1.ExternRefIndex & 0xffff];
				if(es.SupbookIndex != relInfo.Worksheets.InternalSupbook
					&& !relInfo.Worksheets.SupbookList[es.SupbookIndex].IsInternal)
					return null;
				int sheetIndex1 = es.FirstSheet;
				if(es.LastSheet != sheetIndex1)
					return null;
				
				extern1 = relInfo.CheckExternReference(endSheetName);
				if(extern1 == null || extern1.ToAdd)
				{
					if(relInfo.Revision)
					{
						return ExternRefPart.CreateInstance(original,
							relInfo.Worksheets.InternalSupbook,
							startSheetName, endSheetName);
					}
					else
						return null;
				}

				es = ec[extern1.ExternRefIndex & 0xffff];
				if(es.SupbookIndex != relInfo.Worksheets.InternalSupbook
					&& !relInfo.Worksheets.SupbookList[es.SupbookIndex].IsInternal)
					return null;
				int sheetIndex2 = es.FirstSheet;
				if(es.LastSheet != sheetIndex2)
					return null;

				// The range uses the sheet positions found for both ends, so "Sheet1:Sheet3"
				// becomes FindIndex(supbook, first, last).
				if(create)
				{
					return ExternRefPart.CreateInstance((short)
						ec.FindIndex(supbookIndex, sheetIndex1, sheetIndex2, true));
				}
				else
				{
					int index = relInfo.Worksheets.ExternSheets.FindIndex(
						supbookIndex, sheetIndex1, sheetIndex2, false);
					//external reference don't be defined
					if(index < 0)
					{
						return ExternRefPart.CreateInstance(original, supbookIndex, 
							sheetIndex1, sheetIndex2);
					}
					else
					{
						return ExternRefPart.CreateInstance((short)index);
					}
				}
			}
			else
			{
				// A range in another workbook is found with one scan that matches the start and
				// end names ignoring case in either order.
				int firstSheetIndex = -1;
				int lastSheetIndex = -1;

				if(sd.SheetNamesList != null && sd.SheetNamesList.Length > 0)
				{
					for(int i = 0; i < sd.SheetNamesList.Length; i++)
					{
						if(firstSheetIndex < 0)
						{
							if(PalString.EqualsIgnoreCase(sd.SheetNamesList[i], startSheetName))
							{
								// If the end name was seen before the start, the pair is formed
								// right away as (start position, end position).
								if(lastSheetIndex > -1)
								{
									if(create)
									{
										return ExternRefPart.CreateInstance((short)
											relInfo.Worksheets.ExternSheets.FindIndex(
											supbookIndex, i, lastSheetIndex, true));
									}
									else
									{
										int index = relInfo.Worksheets.ExternSheets.FindIndex(
											supbookIndex, i, lastSheetIndex, false);
										//external reference don't be defined
										if(index < 0)
										{
											return ExternRefPart.CreateInstance(original, supbookIndex, 
												i, lastSheetIndex);
										}
										else
										{
											return ExternRefPart.CreateInstance((short)index);
										}
									}
								}

								//we got first sheet index
								firstSheetIndex = i;
							}
							else if(lastSheetIndex < 0 && 
								PalString.EqualsIgnoreCase(sd.SheetNamesList[i], endSheetName))
							{
								lastSheetIndex = i;
							}
						}
						else if(PalString.EqualsIgnoreCase(sd.SheetNamesList[i], endSheetName))
						{
							if(create)
							{
								return ExternRefPart.CreateInstance((short)
									relInfo.Worksheets.ExternSheets.FindIndex(
									supbookIndex, firstSheetIndex, i, true));
							}
							else
							{
								int index = relInfo.Worksheets.ExternSheets.FindIndex(
									supbookIndex, firstSheetIndex, i, false);
								//external reference don't be defined
								if(index < 0)
								{
									return ExternRefPart.CreateInstance(original, supbookIndex, 
										firstSheetIndex, i);
								}
								else
								{
									return ExternRefPart.CreateInstance((short)index);
								}
							}
						}
					}
				}

				// Without create, names not found, or only partly found, stay unresolved with
				// their text.
				if(!create)
				{
					return ExternRefPart.CreateInstance(original, supbookIndex, 
						startSheetName, endSheetName);
				}

				//add SheetName
				if(firstSheetIndex < 0)
				{
					// Missing names are appended to the supbook's sheet list in start-then-end
					// order before the extern sheet is added.
					sd.AddSheet(startSheetName);
					firstSheetIndex = sd.SheetNamesList.Length - 1;
				}

				if(lastSheetIndex < 0)
				{
					sd.AddSheet(endSheetName);
					lastSheetIndex = sd.SheetNamesList.Length - 1;
				}

				//add new ExternalSheet
				return ExternRefPart.CreateInstance((short)
					relInfo.Worksheets.ExternSheets.AddREF(
					supbookIndex, firstSheetIndex, lastSheetIndex));
			}
		}

		#endregion

		#region formula generate
		public static void WriteRow(long av, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			// A relative row is written as an offset from BaseRow when RelativeValueForReference
			// is set. The packed value holds the absolute row, so the base is subtracted here.
			if(relInfo.RelativeValueForReference && (av & ADDRESS_RELATIVEROW) != 0)
			{
				int t = (int)(av & 0xffffffffL) - relInfo.BaseRow;
				// Negative offsets are stored modulo the row count: row 3 with BaseRow 5 gives -2,
				// then -1 + MaxRowIndex, which is 65534 when MaxRowIndex is 65535, the 16-bit form
				// of -2.
				if(t < 0)
				{
					t++;
					t += relInfo.MaxRowIndex;
				}

				//write row
				if(relInfo.Is2003)
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, 
						buffer.DataSize, (short)t);
				else
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, 
						buffer.DataSize, (int)t);
			}
			else
			{
				//write row
				if(relInfo.Is2003)
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer,
						buffer.DataSize, (short)(av & 0xFFFF));
				else
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer,
						buffer.DataSize, (int)(av & 0xffffffffL));
			}
		}

		public static void WriteCol(long av, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			if(relInfo.RelativeValueForReference && (av & ADDRESS_RELATIVECOL) != 0)
			{
				// The column offset is taken from the 14-bit column only, so the flag bits don't
				// affect the subtraction. Negative offsets wrap by MaxColumnIndex + 1 like rows
				// do.
				int t = (int)((av >> 32)& 0x3fff) - relInfo.BaseColumn;
				if(t < 0)
				{
					t++;
					t += relInfo.MaxColumnIndex;
				}

				//write col
				if(relInfo.Is2003)
				{
					// In the 2003 layout the first byte holds the column, and the second holds
					// bits 14 and 15 of the column word shifted down by 8, so the relative flags
					// sit in its top two bits.
					buffer.Buffer[buffer.DataSize++] = (byte)t;
					buffer.Buffer[buffer.DataSize++] = 
						(byte)(((av >> 32)& 0xc000) >> (48 - 32 - 8));
				}
				else
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, 
						buffer.DataSize, (short)(t | (((av >> 32)& 0xc000))));
			}
			else
			{
				//write col
				if(relInfo.OwnerType == FormulaOwnerType.Chart 
					|| relInfo.OwnerType == FormulaOwnerType.PivotSource)
				{
					// Chart and pivot-source owners get only the 14-bit column, with the relative
					// flags removed; other owners get bits 14 and 15 too.
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer,
						buffer.DataSize, (short)((av >> 32) & 0x3fff));
				}
				else
				{
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer,
						buffer.DataSize, (short)((av >> 32) & 0xffff));
				}
			}
		}
		#endregion

		internal static ExternRefPart ParseCellRefPart(
			ExternRefPart eref, char[] cs, FormulaParseRelInfo relInfo)
		{
			// The prefix is parsed first. Name owners and prefixes that already point at a
			// specific sheet are returned unchanged.
			eref = eref.Parse(relInfo);
			if(relInfo.OwnerType == FormulaOwnerType.Name)
				return eref;

			ExternalSheet es = relInfo.Worksheets.ExternSheets[eref.ExternRefIndex & 0xffff];
			// Only an extern sheet with first sheet 65534 (no specific sheet) that points at an
			// external workbook gets a sheet picked below.
			if(es == null || es.FirstSheet != 65534)
				return eref;

			SupbookData sd = relInfo.Worksheets.SupbookList[es.SupbookIndex];
			if(sd.Type != SupbookType.External)
				return eref;

			// The sheet name comes from the workbook's file name, cut at its first '.'
			// ("Book2.xlsx" gives "Book2"); a name of 32 characters or more is replaced by
			// "Sheet1".
			string fileName = PalPathUtil.GetFileName(sd.URL);
			int pos = fileName.IndexOf('.');
			if(pos != -1)
			{
				fileName = fileName.Substring(0, pos);
			}

			if(fileName.Length >= 32)
				fileName = "Sheet1";

			// An existing sheet with that name, ignoring case, is reused; otherwise it is appended
			// and a new extern sheet is added for it.
			if(sd.SheetNamesList != null && sd.SheetNamesList.Length > 0)
			{
				for(int i = 0; i < sd.SheetNamesList.Length; i++)
				{
					if(PalString.EqualsIgnoreCase(sd.SheetNamesList[i], fileName))
					{
                        return ExternRefPart.CreateInstance((short)
							relInfo.Worksheets.ExternSheets.FindIndex(
							es.SupbookIndex, i, i, true));
					}
				}
			}

			sd.AddSheet(fileName);
			int last = sd.SheetNamesList.Length - 1;
			//add new ExternalSheet
			return ExternRefPart.CreateInstance((short)
				relInfo.Worksheets.ExternSheets.AddREF(es.SupbookIndex, last, last));
		}

		#region nested class
		class FormulaTreeNodeAddress : AbstractFormulaTreeNode
		{
			/// <summary>
			/// Packed address in the layout described at ADDRESS_NOROW; 3D subclasses share it and
			/// add only a sheet prefix.
			/// </summary>
			internal long mValue;
			/// <summary>
			/// Attribute-space value that is written before the reference token in ToSize, ToBinary
			/// and ToString; 0 means none.
			/// </summary>
			internal int _attrSpaceValue = 0;

			internal FormulaTreeNodeAddress(long v)
			{
				mValue = v;
			}

			public override RefMode RetMode
			{
				get
				{
					return RefMode.Reference;
				}			
			}

			public override int AttrSpaceValue
			{
				get
				{
					return _attrSpaceValue;
				}
			}

			public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
			{
				// Zero is ignored, so combining with 0 leaves the current value.
				if(attrSpaceValue != 0)
				{
					_attrSpaceValue =
						FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
				}

				return this;
			}

			public override IFormulaTreeNode RemoveAttrSpace()
			{
				_attrSpaceValue = 0;
				return this;
			}

			public override byte TokenId
			{
				get
				{
					return 250;
				}
			}

			public virtual bool HasExternRef
			{
				get
				{
					return false;
				}
			}

			public virtual ExternRefPart ExternRefPart
			{
				get
				{
					return null;
				}
			}

			public override IFormulaTreeNode
				ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				IFormulaTreeNode clone, attrClone;
				// For chart, conditional-format, pivot-source and name owners, a plain address is
				// serialized as a 3D node with a sheet prefix; the clone is what the caller should
				// keep.
				switch (relInfo.OwnerType)
				{
					case FormulaOwnerType.Chart:
					case FormulaOwnerType.ConditionalFormat:
					case FormulaOwnerType.PivotSource:
						// While loading with no current sheet, the prefix comes from
						// GetRefPartSame; otherwise it is the current sheet's prefix.
						if (relInfo.ProcessType == CellsProcessType.Loading
							&& relInfo.Sheet == null)
						{
							//All needn't relative sheet
							clone = new FormulaTreeNodeRefAddress(
								relInfo.GetRefPartSame(false), mValue);
						}
						else
						{
							clone = new FormulaTreeNodeRefAddress(
								relInfo.CurrentSheetRefPart, mValue);
						}
						if (_attrSpaceValue != 0)
						{
							clone = clone.CombineAttrSpace(_attrSpaceValue);
						}

						clone = clone.ToSize(cs, relInfo, buffer);
						return clone;
					case FormulaOwnerType.Name:
						attrClone = new FormulaTreeNodeRefAddress(
							relInfo.GetRefPartSame(false), mValue);
						if (_attrSpaceValue != 0)
						{
							attrClone = attrClone.CombineAttrSpace(_attrSpaceValue);
						}

						return attrClone.ToSize(cs, relInfo, buffer);
				}

				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				// Byte counts must match ToBinary: a cell is token, row and column (5 bytes in
				// 2003, 7 with a 4-byte row); a whole row or column is written as an area of 9 or
				// 13 bytes.
				if ((mValue & INVALID_ADDRESS) != 0)
				{
					buffer.DataSize += relInfo.Is2003 ? 9 : 13;
				}
				else
				{
					buffer.DataSize += relInfo.Is2003 ? 5 : 7;
				}

				return this;
			}

			/// <summary>
			/// Writes a whole row as an area: the same row twice, then column 0 and MaxColumnIndex.
			/// A relative row sets bit 15 on both columns, the bit ADDRESS_RELATIVEROW maps to
			/// after a 32-bit shift.
			/// </summary>
			protected void WriteSingleRow(FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				//Row index is written twice
				int pos = buffer.DataSize;
				WriteRow(mValue, relInfo, buffer);
				// Copies the row bytes just written right after them; source and target don't
				// overlap because the length equals the distance between them.
				Array.Copy((Array)buffer.Buffer, pos, (Array)buffer.Buffer, buffer.DataSize, buffer.DataSize - pos);
				buffer.DataSize += buffer.DataSize - pos;
				//Column index
				buffer.Buffer[buffer.DataSize++] = 0;
				if ((mValue & ADDRESS_RELATIVEROW) != 0)
				{
					//Row
					buffer.Buffer[buffer.DataSize++] = (byte)0x80;
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer,
						buffer.DataSize, (short)(0x8000 | relInfo.MaxColumnIndex));
				}
				else
				{
					buffer.Buffer[buffer.DataSize++] = (byte)0;
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer,
						buffer.DataSize, (short)relInfo.MaxColumnIndex);
				}
			}

			/// <summary>
			/// Writes a whole column as an area: first row 0 and last row MaxRowIndex (2 bytes each
			/// in 2003, 4 otherwise), then the column twice.
			/// </summary>
			protected void WriteSingleCol(FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				//Row First Column
				buffer.Buffer[buffer.DataSize++] = (byte)0;
				//Attention: Row can't be relative
				buffer.Buffer[buffer.DataSize++] = (byte)0;
				if(relInfo.Is2003)
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, 
						buffer.DataSize, (short)relInfo.MaxRowIndex);
				else
				{
					buffer.Buffer[buffer.DataSize++] = (byte)0;
					buffer.Buffer[buffer.DataSize++] = (byte)0;
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, 
						buffer.DataSize, (int)relInfo.MaxRowIndex);
				}
				int pos = buffer.DataSize;
				WriteCol(mValue, relInfo, buffer);
				//Column index is written twice
				Array.Copy((Array)buffer.Buffer, pos, (Array)buffer.Buffer, buffer.DataSize, buffer.DataSize - pos);
				buffer.DataSize += buffer.DataSize - pos;
			}

			public override IFormulaTreeNode
				ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				IFormulaTreeNode clone, attrClone;
				switch (relInfo.OwnerType)
				{
					case FormulaOwnerType.Chart:
					case FormulaOwnerType.ConditionalFormat:
					case FormulaOwnerType.PivotSource:
						if (relInfo.ProcessType == CellsProcessType.Loading
							&& relInfo.Sheet == null)
						{
							//All needn't relative sheet
							clone = new FormulaTreeNodeRefAddress(
								relInfo.GetRefPartSame(true), mValue);
						}
						else
						{
							clone = new FormulaTreeNodeRefAddress(
								relInfo.CurrentSheetRefPart, mValue);
						}
						if (_attrSpaceValue != 0)
						{
							clone = clone.CombineAttrSpace(_attrSpaceValue);
						}

						clone = clone.ToBinary(cs, relInfo, buffer);
						return clone;
					case FormulaOwnerType.Name:
						attrClone = new FormulaTreeNodeRefAddress(
							relInfo.GetRefPartSame(true), mValue);
						if (_attrSpaceValue != 0)
						{
							attrClone = attrClone.CombineAttrSpace(_attrSpaceValue);
						}

						return attrClone.ToBinary(cs, relInfo, buffer);
				}

				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				// The token byte keeps the caller's TokenId when its low nibble already names the
				// matching form; otherwise it is built from 13 or 5 (area) or 12 or 4 (cell),
				// picked by RelativeValueForReference, OR-ed with RefModeOfRef.
				if ((mValue & ADDRESS_NOROW) != 0)
				{
					if ((relInfo.TokenId != 0xff && (relInfo.TokenId & 0xf) == 5)
						|| (relInfo.TokenId & 0xf) == 13)
					{
						buffer.Buffer[buffer.DataSize++] = relInfo.TokenId;
					}
					else
					{
						buffer.Buffer[buffer.DataSize++] = (byte)((relInfo.RelativeValueForReference
							? 13 : 5) | (int)relInfo.RefModeOfRef);
					}

					WriteSingleCol(relInfo, buffer);
					return this;
				}

				if ((mValue & ADDRESS_NOCOL) != 0)
				{
					if ((relInfo.TokenId != 0xff && (relInfo.TokenId & 0xf) == 5)
						|| (relInfo.TokenId & 0xf) == 13)
					{
						buffer.Buffer[buffer.DataSize++] = relInfo.TokenId;
					}
					else
					{
						buffer.Buffer[buffer.DataSize++] = (byte)((relInfo.RelativeValueForReference
							 ? 13 : 5) | (int)relInfo.RefModeOfRef);
					}

					WriteSingleRow(relInfo, buffer);
					return this;
				}

				if ((relInfo.TokenId != 0xff && (relInfo.TokenId & 0xf) == 4)
					|| (relInfo.TokenId & 0xf) == 12)
				{
					buffer.Buffer[buffer.DataSize++] = relInfo.TokenId;
				}
				else
				{
					// The cell token uses 12 only when offsets are being written and at least one
					// part of the address is relative.
					buffer.Buffer[buffer.DataSize++]
						= (byte)(((relInfo.RelativeValueForReference
						&& ((mValue & ADDRESS_HASRELATIVE) != 0)) ?
							12 : 4)
							| (int)relInfo.RefModeOfRef);
				}

				// Row before column, each written as an offset or an absolute index by WriteRow
				// and WriteCol.
				WriteRow(mValue, relInfo, buffer);
				WriteCol(mValue, relInfo, buffer);
				return this;
			}

			public virtual RangeReference
				ToRangeReferenceWithoutExternRef(FormulaParseRelInfo relInfo)
			{
				// Whole columns span rows 0 to MaxRowIndex. Whole rows use 0x8000 on both columns
				// when the row is relative, matching the flag placement in WriteSingleRow.
				if ((mValue & ADDRESS_NOROW) != 0)
				{
					//Column
					int col = (int)(mValue >> 32);
					return RangeReference.CreateInstance(0, col, relInfo.MaxRowIndex, col);
				}
				else if ((mValue & ADDRESS_NOCOL) != 0)
				{
					int row = (int)(mValue & 0xffffffffL);
					if ((mValue & ADDRESS_RELATIVEROW) != 0)
					{
						return RangeReference.CreateInstance(row,
							0x8000, row, 0x8000 | relInfo.MaxColumnIndex);
					}
					else
					{
						return RangeReference.CreateInstance(row,
							0, row, relInfo.MaxColumnIndex);
					}
				}

				// A single cell passes the row and the column word with its flag bits.
				return RangeReference.CreateInstance(
					(int)(mValue & 0xffffffffL), (int)(mValue >> 32));
			}

			public virtual RangeReference ToRangeReference(FormulaParseRelInfo relInfo)
			{
				return ToRangeReferenceWithoutExternRef(relInfo);
			}

			public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				return new FormulaCalcNodeReference(relInfo.RefModeOfRef, ToRangeReference(relInfo));
			}


			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}
				ToString(mValue, res);
			}

			public override void ToString(StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}
				ToString(mValue, res);
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				ToString(sb);
				return sb.ToString();
			}

			/// <summary>
			/// Prints the A1 form: letters for the column unless ADDRESS_NOCOL is set, a one-based
			/// row unless ADDRESS_NOROW is set, each led by '$' when absolute. The packed 2 |
			/// (1L&lt;&lt;32) | ADDRESS_RELATIVEROW prints "$B3".
			/// </summary>
			internal static void ToString(long addressValue, StringBuilder res)
			{
				if ((addressValue & ADDRESS_NOCOL) == 0)
				{
					//Column
					if ((addressValue & ADDRESS_RELATIVECOL) == 0)
					{
						res.Append('$');
					}

					// Only the 14 column bits are passed, so the flag bits don't change the
					// letters.
					CellsHelper.ColumnIndexToName(res,
						(int)((addressValue >> 32) & 0x3FFF));
				}

				if ((addressValue & ADDRESS_NOROW) == 0)
				{
					//Row
					if ((addressValue & ADDRESS_RELATIVEROW) == 0)
					{
						res.Append('$');
					}
					res.Append((addressValue & 0xffffffffL) + 1);
				}
			}
		}

		class FormulaTreeNodeRefAddress : FormulaTreeNodeAddress
		{
			/// <summary>
			/// Sheet prefix; serialization and ToRangeReference may replace it with a parsed or
			/// revision form.
			/// </summary>
			private ExternRefPart mExternRef;

			public FormulaTreeNodeRefAddress(ExternRefPart eref, long v)
				:
				base(v)
			{
				mExternRef = eref;
			}

			public override bool HasExternRef
			{
				get { return true; }
			}

			public override ExternRefPart ExternRefPart
			{
				get { return mExternRef; }
			}

			public override IFormulaTreeNode
				ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				// In revision mode the prefix is converted and its own bytes are counted on top of
				// the fixed part.
				if (relInfo.Revision)
				{
					mExternRef = mExternRef.ToRevExternPart(relInfo);
					mExternRef.ToSize(relInfo, buffer);
				}

				// Two bytes more than the plain address for the extern sheet index: 7 or 9 bytes
				// for a cell, 11 or 15 for a whole row or column.
				if ((mValue & INVALID_ADDRESS) != 0)
				{
					buffer.DataSize += relInfo.Is2003 ? 11 : 15;
				}
				else
				{
					buffer.DataSize += relInfo.Is2003 ? 7 : 9;
				}

				return this;
			}
			public override IFormulaTreeNode ToBinary(
				char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				// In revision mode the prefix is written before the token; otherwise it is parsed
				// so a prefix without a specific sheet gets one.
				if (relInfo.Revision)
				{
					mExternRef = mExternRef.ToRevExternPart(relInfo);
					mExternRef.ToBinary(relInfo, buffer);
				}
				else
				{
					mExternRef = ParseCellRefPart(mExternRef, cs, relInfo);
				}

				if ((mValue & ADDRESS_NOROW) != 0)
				{
					if (relInfo.Revision)
					{
						// In revision mode the token byte is set and three bytes are skipped; the
						// bytes after the token are not written here.
						buffer.Buffer[buffer.DataSize] = 0x5B;
						buffer.DataSize += 3;
					}
					else
					{
						// Outside revision mode the token keeps the class bits of TokenId (mask
						// 0x60) or takes RefModeOfRef, and the prefix is written right after it.
						if (relInfo.TokenId != 0xff)
						{
							buffer.Buffer[buffer.DataSize++]
								= (byte)((relInfo.TokenId & 0x60) | 0x1B);
						}
						else
						{
							buffer.Buffer[buffer.DataSize++] =
								(byte)(0x1B | (int)relInfo.RefModeOfRef);
						}
						mExternRef = mExternRef.ToBinary(relInfo, buffer);
					}

					WriteSingleCol(relInfo, buffer);
					return this;
				}
				if ((mValue & ADDRESS_NOCOL) != 0)
				{
					if (relInfo.Revision)
					{
						buffer.Buffer[buffer.DataSize] = 0x5B;
						buffer.DataSize += 3;
					}
					else
					{
						if (relInfo.TokenId != 0xff)
						{
							buffer.Buffer[buffer.DataSize++]
								= (byte)((relInfo.TokenId & 0x60) | 0x1B);
						}
						else
						{
							buffer.Buffer[buffer.DataSize++] =
								(byte)(0x1B | (int)relInfo.RefModeOfRef);
						}
						mExternRef = mExternRef.ToBinary(relInfo, buffer);
					}

					WriteSingleRow(relInfo, buffer);
					return this;
				}

				if (relInfo.Revision)
				{
					buffer.Buffer[buffer.DataSize] = 0x5A;
					buffer.DataSize += 3;
				}
				else
				{

					if (relInfo.TokenId != 0xff)
					{
						buffer.Buffer[buffer.DataSize++]
							= (byte)((relInfo.TokenId & 0x60) | 0x1A);
					}
					else
					{
						buffer.Buffer[buffer.DataSize++] =
							(byte)(0x1A | (int)relInfo.RefModeOfRef);
					}
					mExternRef = mExternRef.ToBinary(relInfo, buffer);
				}

				// The row and column follow the prefix in the same way as for a plain cell.
				WriteRow(mValue, relInfo, buffer);
				WriteCol(mValue, relInfo, buffer);
				return this;
			}

			public override RangeReference ToRangeReference(FormulaParseRelInfo relInfo)
			{
				RangeReference rr = ToRangeReferenceWithoutExternRef(relInfo);

				// The prefix is parsed first so its extern index is valid; the range is then bound
				// to that extern sheet's sheets.
				mExternRef = mExternRef.Parse(relInfo);
				return rr.DeriveInstance(relInfo.Worksheets.ExternSheets[
					mExternRef.ExternRefIndex & 0xffff]);
			}

			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				// Prints the prefix, '!' and the A1 address, for example "Sheet1!$B3".
				mExternRef.ToString(relInfo, res);
				res.Append('!');
				ToString(mValue, res);
			}

			public override void ToString(StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				// Debug form that shows the prefix object inside "ExternSheet[...]" rather than as
				// formula text.
				res.Append("ExternSheet[");
				res.Append(mExternRef);
				res.Append("]!");
				ToString(mValue, res);
			}
		}

		class FormulaTreeNodeRefErr3D : FormulaTreeNodeAddress
		{
			private ExternRefPart mExternRef;

			internal FormulaTreeNodeRefErr3D(ExternRefPart eref)
				: base(INVALID_ADDRESS)
			{
				mExternRef = eref;
			}

			public override bool HasExternRef
			{
				get { return true; }
			}

			public override IFormulaTreeNode
				ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				// Fixed size of a 3D cell token; revision mode adds the prefix's own bytes.
				buffer.DataSize += relInfo.Is2003 ? 7 : 9;

				if (relInfo.Revision)
				{
					mExternRef = mExternRef.ToRevExternPart(relInfo);
					mExternRef.ToSize(relInfo, buffer);
				}
				return this;
			}

			public override IFormulaTreeNode
				ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				if (relInfo.Revision)
				{
					buffer.Buffer[buffer.DataSize++] = 0x5C;
					mExternRef = mExternRef.ToRevExternPart(relInfo);
					mExternRef.ToBinary(relInfo, buffer);
				}
				else
				{
					// Token with the class bits of TokenId (mask 0x60) or RefMode, then the
					// prefix; the row and column bytes are skipped, not written.
					if (relInfo.TokenId != 0xff)
					{
						buffer.Buffer[buffer.DataSize++]
							= (byte)((relInfo.TokenId & 0x60) | 0x1C);
					}
					else
					{
						buffer.Buffer[buffer.DataSize++] =
							(byte)(0x1C | (int)relInfo.RefMode);
					}
					mExternRef = mExternRef.ToBinary(relInfo, buffer);
				}

				buffer.DataSize += relInfo.Is2003 ? 4 : 6;
				return this;
			}

			public override RangeReference ToRangeReference(FormulaParseRelInfo relInfo)
			{
				// Reports an internal error because a #REF! reference has no range, and returns
				// null.
				relInfo.OnIntenalError("RefErr3d to range");
				return null;
			}

			public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				// Evaluates to the shared #REF! error node.
				return FormulaNodeError.RefInstance;
			}

			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				mExternRef.ToString(relInfo, res);
				// Prints the prefix followed by "!#REF!".
				res.Append("!#REF!");
			}

			public override void ToString(StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				res.Append("ExternErrRef[");
				res.Append(mExternRef);
				res.Append("]!#REF!");
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				ToString(sb);
				return sb.ToString();
			}
		}

		//eg: =$B$2:$H$6;
		class FormulaTreeNodeArea : AbstractFormulaTreeNode
		{
			/// <summary>
			/// Both corners use the packed layout; NO-row or NO-column flags on the start decide
			/// whether the area is whole columns, whole rows or cells.
			/// </summary>
			public readonly long mValueStart;
			public readonly long mValueEnd;
			internal int _attrSpaceValue = 0;

			internal FormulaTreeNodeArea(long start, long end)
			{
				mValueStart = start;
				mValueEnd = end;
			}

			public override RefMode RetMode
			{
				get
				{
					return RefMode.Reference;
				}
			}

			public override bool
				AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
			{
				relInfo.OnFormulaError("Simple operand should not have child.");

				return false;
			}

			public override int AttrSpaceValue
			{
				get
				{
					return _attrSpaceValue;
				}
			}

			public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
			{
				if(attrSpaceValue != 0)
				{
					_attrSpaceValue =
						FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
				}

				return this;
			}

			public override IFormulaTreeNode RemoveAttrSpace()
			{
				_attrSpaceValue = 0;
				return this;
			}

			public override byte TokenId
			{
				get
				{
					return 251;
				}
			}

			public virtual bool HasExternRef
			{
				get
				{
					return false;
				}
			}

			public virtual ExternRefPart ExternRefPart
			{
				get
				{
					return null;
				}
			}

			public override IFormulaTreeNode
				ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				IFormulaTreeNode clone, attrClone;
				// Same owner-based rewrapping as the address node, producing a 3D area.
				switch (relInfo.OwnerType)
				{
					case FormulaOwnerType.Chart:
					case FormulaOwnerType.ConditionalFormat:
					case FormulaOwnerType.PivotSource:
						if (relInfo.ProcessType == CellsProcessType.Loading
							&& relInfo.Sheet == null)
						{
							//All needn't relative sheet
							clone = new FormulaTreeNodeRefArea(
								relInfo.GetRefPartSame(false),
								mValueStart, mValueEnd);
						}
						else
						{

							clone = new FormulaTreeNodeRefArea(
								relInfo.CurrentSheetRefPart, mValueStart, mValueEnd);
						}
						if (_attrSpaceValue != 0)
						{
							clone = clone.CombineAttrSpace(_attrSpaceValue);
						}

						clone = clone.ToSize(cs, relInfo, buffer);
						return clone;
					case FormulaOwnerType.Name:
						attrClone = new FormulaTreeNodeRefArea(
							relInfo.GetRefPartSame(false), mValueStart, mValueEnd);
						if (_attrSpaceValue != 0)
						{
							attrClone = attrClone.CombineAttrSpace(_attrSpaceValue);
						}

						return attrClone.ToSize(cs, relInfo, buffer);
				}

				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				// Token, two rows and two columns: 9 bytes in 2003, 13 with 4-byte rows.
				buffer.DataSize += relInfo.Is2003 ? 9 : 13;
				return this;
			}

			public override IFormulaTreeNode ToBinary(
				char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				IFormulaTreeNode clone, attrClone;
				switch (relInfo.OwnerType)
				{
					case FormulaOwnerType.Chart:
					case FormulaOwnerType.ConditionalFormat:
					case FormulaOwnerType.PivotSource:
						if (relInfo.ProcessType == CellsProcessType.Loading
							&& relInfo.Sheet == null)
						{
							//All needn't relative sheet
							clone = new FormulaTreeNodeRefArea(
								relInfo.GetRefPartSame(false),
								mValueStart, mValueEnd);
						}
						else
						{
							clone = new FormulaTreeNodeRefArea(
								relInfo.CurrentSheetRefPart, mValueStart, mValueEnd);
						}
						if (_attrSpaceValue != 0)
						{
							clone = clone.CombineAttrSpace(_attrSpaceValue);
						}

						clone = clone.ToBinary(cs, relInfo, buffer);
						return clone;
					case FormulaOwnerType.Name:
						attrClone = new FormulaTreeNodeRefArea(
							relInfo.GetRefPartSame(false), mValueStart, mValueEnd);
						if (_attrSpaceValue != 0)
						{
							attrClone = attrClone.CombineAttrSpace(_attrSpaceValue);
						}

						return attrClone.ToBinary(cs, relInfo, buffer);
				}

				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				// The attribute space is written before the shared writer, which 3D areas also
				// call after their prefix.
				ToBinary(relInfo, buffer);
				return this;
			}

			protected void ToBinary(FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				// Token choice as for addresses, with 5 or 13 for the area form.
				if ((relInfo.TokenId != 0xff && (relInfo.TokenId & 0xf) == 5)
					|| (relInfo.TokenId & 0xf) == 13)
				{
					buffer.Buffer[buffer.DataSize++] = relInfo.TokenId;
				}
				else
				{
					buffer.Buffer[buffer.DataSize++] = (byte)((relInfo.RelativeValueForReference
						 ? 13 : 5) | (int)relInfo.RefModeOfRef);
				}

				// Whole columns write fixed first- and last-row bytes (4 in 2003, 8 otherwise)
				// before the two columns.
				if ((mValueStart & ADDRESS_NOROW) != 0)
				{
					//Column
					if (relInfo.Is2003)
					{
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0xff;
						buffer.Buffer[buffer.DataSize++] = 0xff;
					}
					else
					{
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0xff;
						buffer.Buffer[buffer.DataSize++] = 0xff;
						buffer.Buffer[buffer.DataSize++] = 0xf;
						buffer.Buffer[buffer.DataSize++] = 0;
					}

					WriteCol(mValueStart, relInfo, buffer);
					WriteCol(mValueEnd, relInfo, buffer);
					return;
				}

				if ((mValueStart & ADDRESS_NOCOL) != 0)
				{
					//Row
					WriteRow(mValueStart, relInfo, buffer);
					WriteRow(mValueEnd, relInfo, buffer);
					// Whole rows write both rows, then first column 0 and a last column of all
					// bits set. Bit 7 of each high byte carries the relative flag of the start or
					// end row.
					if ((mValueStart & ADDRESS_RELATIVEROW) != 0)
					{
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0x80;
					}
					else
					{
						buffer.Buffer[buffer.DataSize++] = 0;
						buffer.Buffer[buffer.DataSize++] = 0;
					}

					buffer.Buffer[buffer.DataSize++] = 0xff;
					if ((mValueEnd & ADDRESS_RELATIVEROW) != 0)
					{
						if (relInfo.Is2003)
							buffer.Buffer[buffer.DataSize++] = 0x80;
						else
						{
							buffer.Buffer[buffer.DataSize++] = 0xbf;
						}
					}
					else
					{
						if (relInfo.Is2003)
							buffer.Buffer[buffer.DataSize++] = 0;
						else
						{
							buffer.Buffer[buffer.DataSize++] = 0x3f;
						}
					}
					return;
				}

				// Full areas write both rows and then both columns, as the binary layout puts rows
				// before columns.
				WriteRow(mValueStart, relInfo, buffer);//Row1
				WriteRow(mValueEnd, relInfo, buffer);//Row2
				WriteCol(mValueStart, relInfo, buffer);//Col1
				WriteCol(mValueEnd, relInfo, buffer);//Col2
			}

			public virtual RangeReference
				ToRangeReferenceWithoutExternRef(FormulaParseRelInfo relInfo)
			{
				// Whole columns span rows 0 to MaxRowIndex; the end column comes from the end
				// value.
				if ((mValueStart & ADDRESS_NOROW) != 0)
				{
					return RangeReference.CreateInstance(0, (int)(mValueStart >> 32),
						relInfo.MaxRowIndex, (int)(mValueEnd >> 32));
				}
				// Whole rows span columns 0 to MaxColumnIndex, with 0x8000 set on each column
				// whose row is relative.
				if ((mValueStart & ADDRESS_NOCOL) != 0)
				{
					return RangeReference.CreateInstance((int)(mValueStart & 0xffffffffL),
						(mValueStart & ADDRESS_RELATIVEROW) != 0 ? 0x8000 : 0,
						(int)(mValueEnd & 0xffffffffL),
						(mValueEnd & ADDRESS_RELATIVEROW) != 0 ? 0x8000 | relInfo.MaxColumnIndex : relInfo.MaxColumnIndex);
				}
				else return RangeReference.CreateInstance((int)(mValueStart & 0xffffffffL),
					(int)(mValueStart >> 32), (int)(mValueEnd & 0xffffffffL), (int)(mValueEnd >> 32));
			}

			public virtual RangeReference ToRangeReference(FormulaParseRelInfo relInfo)
			{
				return ToRangeReferenceWithoutExternRef(relInfo);
			}

			public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				return new FormulaCalcNodeReference(relInfo.RefModeOfRef, ToRangeReference(relInfo));
			}

			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				// The formula-text form is the same as the debug form, "start:end", with the
				// attribute space first.
				ToString(res);
			}

			public override void ToString(StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}
				FormulaTreeNodeAddress.ToString(mValueStart, res);
				res.Append(':');
				FormulaTreeNodeAddress.ToString(mValueEnd, res);
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				ToString(sb);
				return sb.ToString();
			}
		}

		class FormulaTreeNodeRefArea : FormulaTreeNodeArea
		{
			/// <summary>
			/// Sheet prefix; may be replaced by a parsed or revision form during serialization.
			/// </summary>
			private ExternRefPart mExternRef;

			public FormulaTreeNodeRefArea(ExternRefPart eref, long start, long end)
				: base(start, end)
			{
				mExternRef = eref;
			}

			public override bool HasExternRef
			{
				get { return true; }
			}

			public override ExternRefPart ExternRefPart
			{
				get { return mExternRef; }
			}

			public override IFormulaTreeNode
				ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				if (relInfo.Revision)
				{
					mExternRef = mExternRef.ToRevExternPart(relInfo);
					mExternRef.ToSize(relInfo, buffer);
				}

				// Two bytes more than the plain area: 11 in 2003, 15 otherwise.
				buffer.DataSize += relInfo.Is2003 ? 11 : 15;
				return this;
			}

			public override IFormulaTreeNode ToBinary(
				char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				if (relInfo.Revision)
				{
					// Revision mode writes the token, skips one byte and then writes the converted
					// prefix.
					buffer.Buffer[buffer.DataSize++] = 0x5B;
					buffer.DataSize++;

					mExternRef = mExternRef.ToRevExternPart(relInfo);
					mExternRef.ToBinary(relInfo, buffer);
				}
				else
				{
					// Outside revision mode the prefix is parsed so it points at a specific sheet,
					// then the token and prefix are written.
					mExternRef = ParseCellRefPart(mExternRef, cs, relInfo);
					if (relInfo.TokenId != 0xff)
					{
						buffer.Buffer[buffer.DataSize++]
							= (byte)((relInfo.TokenId & 0x60) | 0x1B);
					}
					else
					{
						buffer.Buffer[buffer.DataSize++] =
							(byte)(0x1B | (int)relInfo.RefModeOfRef);
					}
					mExternRef = mExternRef.ToBinary(relInfo, buffer);
					// Steps back onto the last prefix byte, so the shared writer's own token lands
					// there.
					buffer.DataSize--;
				}

				// The byte at pos is saved and put back after the shared writer, so the second
				// token is dropped and the rows and columns follow the prefix.
				int pos = buffer.DataSize;
				byte mod = buffer.Buffer[pos];
				ToBinary(relInfo, buffer);
				buffer.Buffer[pos] = mod;
				return this;
			}

			public override RangeReference ToRangeReference(FormulaParseRelInfo relInfo)
			{
				RangeReference rr = ToRangeReferenceWithoutExternRef(relInfo);

				// The prefix is parsed before its extern index picks the sheets the range is bound
				// to.
				mExternRef = mExternRef.Parse(relInfo);
				return rr.DeriveInstance(relInfo.Worksheets.ExternSheets[
					mExternRef.ExternRefIndex & 0xffff]);
			}

			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				// Prints the prefix, '!', then "start:end", for example "Sheet1!$B$2:$H$6".
				mExternRef.ToString(relInfo, res);
				res.Append('!');
				FormulaTreeNodeAddress.ToString(mValueStart, res);
				res.Append(':');
				FormulaTreeNodeAddress.ToString(mValueEnd, res);
			}

			public override void ToString(StringBuilder res)
			{
				if (_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				res.Append("ExternSheet[");
				res.Append(mExternRef);
				res.Append("]!");
				FormulaTreeNodeAddress.ToString(mValueStart, res);
				res.Append(':');
				FormulaTreeNodeAddress.ToString(mValueEnd, res);
			}
		}

		class FormulaTreeNodeName : AbstractFormulaTreeNode
		{
			/// <summary>
			/// Holds the name as text, as an index plus one once resolved, or as the revision bytes
			/// once built; code checks the type before use.
			/// </summary>
			protected object mName;
			internal int _attrSpaceValue = 0;

			public FormulaTreeNodeName(string text)
			{
				mName = text;
			}

			public FormulaTreeNodeName(int nameIndex)
			{
				mName = nameIndex + 1;
			}

			/// <summary>
			/// Copies the name and attribute space, so a 3D wrapper keeps the resolved index.
			/// </summary>
			public FormulaTreeNodeName(FormulaTreeNodeName nn)
			{
				mName = nn.mName;
				_attrSpaceValue = nn._attrSpaceValue;
			}

			public override RefMode RetMode
			{
				get
				{
					return RefMode.Reference;
				}
			}

			public override int AttrSpaceValue
			{
				get
				{
					return _attrSpaceValue;
				}
			}

			public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
			{
				if(attrSpaceValue != 0)
				{
					_attrSpaceValue =
						FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
				}

				return this;
			}

			public override IFormulaTreeNode RemoveAttrSpace()
			{
				_attrSpaceValue = 0;
				return this;
			}

			public override byte TokenId
			{
				get
				{
					return 248;
				}
			}

			public virtual bool HasExternRef
			{
				get
				{
					return false;
				}
			}

			public virtual ExternRefPart ExternRefPart
			{
				get
				{
					return null;
				}
			}

			private FormulaTreeNodeExternName Create3DNode(FormulaParseRelInfo relInfo)
			{
				// Resolves a text name in the current sheet's scope and caches the index. A
				// sheet-local name (SheetIndex above 0, one-based) gets that sheet's prefix;
				// anything else, including an unresolved name, gets the global prefix.
				int nameIndex = -1;
				if(mName is string)
				{
					string name = (string)mName;
					if(relInfo.LocaleDependent)
						name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

					nameIndex = relInfo.Worksheets.m_Names.FindLocal(name,
						relInfo.Sheet == null ? -1 : relInfo.Sheet.Index, true);
					if(nameIndex > -1)
					{
						mName = nameIndex + 1;
					}
				}
				else
				{
					nameIndex = (int)mName - 1;
				}

				if(nameIndex > -1)
				{
					Name names = relInfo.Worksheets.m_Names[nameIndex];
					if(names.SheetIndex > 0)
					{
						return new FormulaTreeNodeExternName(relInfo.GetSheetRefPart(
							names.SheetIndex - 1), this);
					}
				}

				return new FormulaTreeNodeExternName(relInfo.GlobalRefPart, this);
			}

			/// <summary>
			/// Builds the extra data for revision records: the name string after a header of
			/// headSize + 3 bytes, and the sheet's TabId (or 0xffff for none) at headSize.
			/// </summary>
			protected byte[] CreateRevision(
				FormulaParseRelInfo relInfo, int sheetIndex, int headSize)
			{
				//Customed built-in name, localize dependent
				string name;
				if(mName is string)
				{
					name = (string)mName;
				}
				else
				{
					name = relInfo.Worksheets.m_Names[(int)mName - 1].Props.Name;
				}

				if(relInfo.LocaleDependent)
					name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

				// A built-in name is written as an empty string, with its built-in index plus one
				// stored in the byte at headSize + 2.
				int builtinType = Name.ToBuiltInIndex(name);
				byte[] add;
				if(builtinType > -1)
				{
					add = FormulaTreeNodeString.WriteAdditionalString(
						"", true, headSize + 3, 0);
					add[headSize + 2] = (byte)(builtinType  + 1);
				}
				else
				{
					add = FormulaTreeNodeString.WriteAdditionalString(
						name, true, headSize + 3, 0);
				}

				PalConvertUtil.ToBytes(add, headSize, (short)(sheetIndex < 0 ?
					0xffff : relInfo.Worksheets[sheetIndex].TabId));
				return add;
			}

			public override IFormulaTreeNode ToSize(
				char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				// Chart formulas serialize names as 3D names; the clone replaces this node for the
				// caller.
				if(relInfo.OwnerType == FormulaOwnerType.Chart)
				{
					IFormulaTreeNode clone = Create3DNode(relInfo);
					if(_attrSpaceValue != 0)
					{
						clone = clone.CombineAttrSpace(_attrSpaceValue);
					}

					clone = clone.ToSize(cs, relInfo, buffer);
					return clone;

				}

				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				// Revision bytes are built once and cached in mName, so ToBinary copies the same
				// bytes. Their length goes to the additional area, not the main data.
				if(relInfo.Revision)
				{
					byte[] tmpAdd;
					if(mName is byte[])
						tmpAdd = (byte[])mName;
					else
					{
						tmpAdd = CreateRevision(relInfo,
							relInfo.Sheet == null ? -1 : relInfo.Sheet.Index, 0);
						mName = tmpAdd;
					}

					buffer.DataSize += 5;
					buffer.AdditionalSize += tmpAdd.Length;
					return this;
				}

				// When volatility is still unknown and no token was given, the name is resolved
				// and relInfo.Volatile is set if its formula uses a volatile function; a found
				// index is cached.
				if(!relInfo.Volatile && relInfo.TokenId == 0xff)
				{
					if(mName is string)
					{
						string name = (string)mName;
						if(relInfo.LocaleDependent)
							name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

						int nameIndex = relInfo.Worksheets.m_Names.FindLocal(name,
							relInfo.Sheet == null ? -1 : relInfo.Sheet.Index, true);
						if(nameIndex > -1)
						{
							if(relInfo.Worksheets.m_Names[nameIndex].
								Props.HasVolatileFunc(relInfo.Is2003))
							{
								relInfo.Volatile = true;
							}
							mName = nameIndex + 1;
						}
					}
					else
					{
						if(relInfo.Worksheets.m_Names[(int)mName - 1].
							Props.HasVolatileFunc(relInfo.Is2003))
						{
							relInfo.Volatile = true;
						}
					}
				}


				// Token byte plus a 4-byte name index.
				buffer.DataSize += 5;
				return this;
			}

			public override IFormulaTreeNode
				ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if(relInfo.OwnerType == FormulaOwnerType.Chart)
				{
					IFormulaTreeNode clone = Create3DNode(relInfo);
					if(_attrSpaceValue != 0)
					{
						clone = clone.CombineAttrSpace(_attrSpaceValue);
					}

					clone = clone.ToBinary(cs, relInfo, buffer);
					return clone;

				}

				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				if(relInfo.Revision)
				{
					byte[] tmpAdd;
					if(mName is byte[])
						tmpAdd = (byte[])mName;
					else
					{
						tmpAdd = CreateRevision(relInfo, relInfo.Sheet == null ? -1 : relInfo.Sheet.Index, 0);
						mName = tmpAdd;
					}

					// Revision form: token, five skipped bytes, then the cached name bytes copied
					// at AdditionalSize into the same buffer.
					buffer.Buffer[buffer.DataSize++] = 0x43;
					buffer.DataSize += 5;
					Array.Copy((Array)tmpAdd, 0, (Array)buffer.Buffer, buffer.AdditionalSize, tmpAdd.Length);
					buffer.AdditionalSize += tmpAdd.Length;
					return this;
				}

				// Token with the class bits of TokenId (mask 0x60) or RefMode.
				if(relInfo.TokenId != 0xff)
				{
					buffer.Buffer[buffer.DataSize++]
						= (byte)((relInfo.TokenId & 0x60) | 0x03);
				}
				else
				{
					buffer.Buffer[buffer.DataSize++] =
						(byte)(0x03 | (int)relInfo.RefMode);
				}

				if(mName is string)
				{
					string name = (string)mName;
					if(relInfo.LocaleDependent)
						name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

					int nameIndex = relInfo.Worksheets.m_Names.FindLocal(name,
						relInfo.Sheet == null ? -1 : relInfo.Sheet.Index, true);
					// An unknown text name is added to the workbook's names, so the written index
					// always points at a name entry.
					if(nameIndex < 0)
					{
						Name newName = new Name(relInfo.Worksheets);
						newName.Props.Name = name;
						nameIndex = relInfo.Worksheets.m_Names.InnerAddName(newName, true);
					}
					else if(!relInfo.Volatile && relInfo.TokenId == 0xff &&
						relInfo.Worksheets.m_Names[nameIndex].Props.HasVolatileFunc(relInfo.Is2003))
					{
						relInfo.Volatile = true;
					}
					// Written indexes are one-based: the first name in the list is written as 1.
					nameIndex++;
					mName = nameIndex;
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, nameIndex);
				}
				else
				{
					// A resolved index is already one-based; volatility is checked on entry index
					// - 1.
					int nameIndex = (int)mName;
					if(!relInfo.Volatile && relInfo.TokenId == 0xff &&
						relInfo.Worksheets.m_Names[nameIndex - 1].Props.HasVolatileFunc(relInfo.Is2003))
					{
						relInfo.Volatile = true;
					}
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, nameIndex);
				}
				return this;
			}

			public override IFormulaCalcNode
				ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				if(mName is string)
				{
					string name = (string)mName;
					if(relInfo.LocaleDependent)
						name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

					int nameIndex = relInfo.Worksheets.m_Names.FindLocal(name,
						relInfo.Sheet == null ? -1 : relInfo.Sheet.Index, true);
					// A text name not found in the current sheet or workbook scope evaluates to
					// #NAME?.
					if(nameIndex < 0)
						return FormulaNodeError.NameInstance;
					mName = nameIndex + 1;

					// -1 marks that the name was not reached through an extern sheet.
					return new FormulaCalcNodeName(relInfo.RefMode,
						relInfo.Worksheets.m_Names[nameIndex], -1);
				}
				else
					return new FormulaCalcNodeName(relInfo.RefMode,
						relInfo.Worksheets.m_Names[(int)mName - 1], -1);
			}

			public override void ToString(
				char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				if(mName is string)
					res.Append(mName);
				else
				{
					// A stored value of 0 has no entry and prints "#NAME?".
					int nameIndex = (int)mName -1;
					if(nameIndex < 0)
					{
						res.Append("#NAME?");
						return;
					}

					res.Append(relInfo.Worksheets.m_Names[nameIndex].Text);
				}
			}

			public override void ToString(StringBuilder res)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				res.Append("Name[");
				res.Append(mName);
				res.Append(']');
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				ToString(sb);
				return sb.ToString();
			}
		}

		class FormulaTreeNodeExternName : FormulaTreeNodeName
		{
			/// <summary>
			/// Prefix naming the sheet, this workbook or another supbook that holds the name.
			/// </summary>
			private ExternRefPart mExternRef;

			public FormulaTreeNodeExternName(ExternRefPart eref, string name)
				: base(name)
			{
				mExternRef = eref;
			}

			public FormulaTreeNodeExternName(ExternRefPart eref, int nameIndex)
				: base(nameIndex)
			{
				mExternRef = eref;
			}

			public FormulaTreeNodeExternName(ExternRefPart eref, FormulaTreeNodeName nn)
				: base(nn)
			{
				mExternRef = eref;
			}

			public override bool HasExternRef
			{
				get { return true; }
			}

			public override ExternRefPart ExternRefPart
			{
				get { return mExternRef; }
			}

			private byte[] CreateRevisionNameX(FormulaParseRelInfo relInfo)
			{
				// A name already stored as an index has no text here, so name is null for it.
				string name = mName as string;
				if(name != null && relInfo.LocaleDependent)
					name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

				// Names in this workbook reuse the defined-name layout with a 3-byte header whose
				// first two bytes are set after building; a pending prefix uses sheet -1 (TabId
				// 0xffff).
				if(mExternRef.GetRefType(relInfo) == SupbookType.Internal)
				{
					int sheetIndex;
					if(mExternRef.ToAdd)
					{
						sheetIndex = -1;
					}
					else
					{
						sheetIndex = relInfo.Worksheets.ExternSheets[
							mExternRef.ExternRefIndex & 0xffff].FirstSheet;
					}

					byte[] add = CreateRevision(relInfo, sheetIndex, 3);
					add[0] = (byte)0x01;
					add[1] = (byte)0x02;
					return add;
				}
				else
				{
					// For another workbook, the prefix is sized in a scratch buffer to learn its
					// extra length. The string is then built with that much room plus one, and the
					// prefix is written into it from offset 0.
					mExternRef = mExternRef.ToRevNamePart(relInfo);
					FormulaBinaryBuffer buffer = new FormulaBinaryBuffer();
					//Write externsheet into formula first in another supbook
					mExternRef.ToSize(relInfo, buffer);
					buffer.Buffer = FormulaTreeNodeString.WriteAdditionalString(
						name, true, buffer.AdditionalSize + 1, 0);
					buffer.AdditionalSize = 0;
					mExternRef.ToBinary(relInfo, buffer);
					return buffer.Buffer;
				}
			}

			public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				if(relInfo.Revision)
				{
					byte[] tmpAdd;
					if(mName is byte[])
						tmpAdd = (byte[])mName;
					else
					{
						tmpAdd = CreateRevisionNameX(relInfo);
						mName = tmpAdd;
					}

					// Token, 2-byte extern index and 4-byte name index.
					buffer.DataSize += (5 + 2);
					buffer.AdditionalSize += tmpAdd.Length;
					return this;
				}

				// The volatility check runs only for names in this workbook, since only those have
				// formulas to inspect; the extern sheet's first sheet is the lookup scope.
				if(!relInfo.Volatile && !mExternRef.ToAdd && relInfo.TokenId == 0xff)
				{
					ExternalSheet space = relInfo.Worksheets.ExternSheets[
						mExternRef.ExternRefIndex & 0xffff];

					if(space.SupbookIndex == relInfo.Worksheets.InternalSupbook
						|| relInfo.Worksheets.SupbookList[space.SupbookIndex].IsInternal)
					{
						if(mName is string)
						{
							string name = (string)mName;
							if(relInfo.LocaleDependent)
								name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

							int nameIndex = relInfo.Worksheets.m_Names.FindLocal(name,
								space.FirstSheet, true);
							if(nameIndex > -1)
							{
								if(relInfo.Worksheets.m_Names[nameIndex].
									Props.HasVolatileFunc(relInfo.Is2003))
								{
									relInfo.Volatile = true;
								}
								mName = nameIndex + 1;
							}
						}
						else
						{
							if(relInfo.Worksheets.m_Names[(int)mName - 1].
								Props.HasVolatileFunc(relInfo.Is2003))
							{
								relInfo.Volatile = true;
							}
						}
					}
				}

				buffer.DataSize += (5 + 2);
				return this;
			}

			public override IFormulaTreeNode
				ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				if(relInfo.Revision)
				{
					byte[] tmpAdd;
					if(mName is byte[])
						tmpAdd = (byte[])mName;
					else
					{
						tmpAdd = CreateRevisionNameX(relInfo);
						mName = tmpAdd;
					}

					buffer.Buffer[buffer.DataSize++] = 0x59;
					buffer.DataSize += 5;
					buffer.DataSize += 2;
					Array.Copy((Array)tmpAdd, 0, (Array)buffer.Buffer, buffer.AdditionalSize, tmpAdd.Length);
					buffer.AdditionalSize += tmpAdd.Length;
					return this;
				}

				if(relInfo.TokenId != 0xff)
				{
					buffer.Buffer[buffer.DataSize++]
						= (byte)((relInfo.TokenId & 0x60) | 0x19);
				}
				else
				{
					buffer.Buffer[buffer.DataSize++] =
						(byte)(0x19 | (int)relInfo.RefMode);
				}
				// The prefix is written before the name index is resolved, so the extern sheet
				// used below is the final one.
				mExternRef = mExternRef.ToBinary(relInfo, buffer);

				if(mName is string)
				{
					ExternalSheet space = relInfo.Worksheets.ExternSheets[
						mExternRef.ExternRefIndex & 0xffff];
					int nameIndex;
					// A text name in this workbook is looked up in the extern sheet's scope and
					// added if missing. The new name is made sheet-local only when the extern
					// sheet is one real sheet (first equals last and is below 65534).
					if(space.SupbookIndex == relInfo.Worksheets.InternalSupbook
						|| relInfo.Worksheets.SupbookList[space.SupbookIndex].IsInternal)
					{
						string name = (string)mName;
						if(relInfo.LocaleDependent)
							name = relInfo.Workbook.Settings.GlobalizationSettings.GetStandardBuiltInName(name);

						nameIndex = relInfo.Worksheets.m_Names.FindLocal(name,
							space.FirstSheet, true);
						if(nameIndex < 0)
						{
							Name newName = new Name(relInfo.Worksheets);
							newName.Props.Name = name;
							if(space.FirstSheet == space.LastSheet &&
								space.FirstSheet < 65534)
								newName.Props.SheetIndex = space.FirstSheet;
							nameIndex = relInfo.Worksheets.m_Names.InnerAddName(newName, true);
						}
						else if(!relInfo.Volatile && relInfo.TokenId == 0xff &&
							relInfo.Worksheets.m_Names[nameIndex].Props.HasVolatileFunc(relInfo.Is2003))
						{
							relInfo.Volatile = true;
						}
					}
					else
					{
						//find the name in supbook[supbookIndex].m_ExternNameList
						SupbookData sd = relInfo.Worksheets.SupbookList[space.SupbookIndex];
						SupbookType sType = sd.Type;
						// DDE and OLE links are searched from the end, so the last of several
						// equal names wins.
						if(sType == SupbookType.DDELink || sType == SupbookType.OLELink)
						{
							string name = (string)mName;
							ArrayList ens = sd.ExternNameList;
							//use last one for same named
							nameIndex = -1;
							for(int i = ens.Count - 1; i > -1; i--)
							{
								ExternName en = (ExternName)ens[i];
								if(en.Name == name)
								{
									nameIndex = i;
									break;
								}
							}

							if(nameIndex < 0)
							{
								// An empty list gets the name followed by a "StdDocumentName"
								// entry. Otherwise a new name goes before a trailing
								// "StdDocumentName", or at the end: [A, StdDocumentName] plus B
								// gives [A, B, StdDocumentName] and writes 2.
								if(ens.Count == 0)
								{
									nameIndex = 0;
									ExternName en = new ExternName(sd);
									en.Name = name;
									ens.Add(en);

									en = new ExternName(sd);
									en.Name = "StdDocumentName";
									ens.Add(en);
								}
								else
								{
									ExternName en = new ExternName(sd);
									en.Name = name;
									if(((ExternName)ens[ens.Count - 1]).
										Name == "StdDocumentName")
									{
										nameIndex = ens.Count - 1;
										ens.Insert(nameIndex, en);
									}
									else
									{
										ens.Add(en);
										nameIndex = ens.Count - 1;
									}
								}
							}
						}
						else
						{
							// Other supbooks search their extern names by sheet. A new entry
							// stores sheet 0 for no specific sheet (65534), otherwise the first
							// sheet plus one.
							nameIndex = sd.FindExternName((string)mName, space.FirstSheet, true);
							if(nameIndex < 0)
							{
								//Add
								ExternName en = new ExternName(sd);
								en.Name = (string)mName;
								en.SheetIndex = (space.FirstSheet ==
									65534) ? 0
									: space.FirstSheet + 1;
								nameIndex = sd.ExternNameList.Add(en);
							}
						}
					}
					// Written indexes are one-based, and the resolved index is cached in mName.
					nameIndex++;
					mName = nameIndex;
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer,
						buffer.DataSize, nameIndex);
				}
				else
				{
					// A name already stored as an index is written as is; volatility is checked
					// only for names in this workbook.
					int nameIndex = (int)mName;
					if(!relInfo.Volatile && relInfo.TokenId == 0xff)
					{
						ExternalSheet space = relInfo.Worksheets.ExternSheets[
							mExternRef.ExternRefIndex & 0xffff];
						if(space.SupbookIndex == relInfo.Worksheets.InternalSupbook
							|| relInfo.Worksheets.SupbookList[space.SupbookIndex].IsInternal)
						{
							if(relInfo.Worksheets.m_Names[nameIndex - 1].
								Props.HasVolatileFunc(relInfo.Is2003))
							{
								relInfo.Volatile = true;
							}
						}
					}
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, nameIndex);
				}


				return this;
			}

			public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				mExternRef = mExternRef.Parse(relInfo);
				int externRefIndex = mExternRef.ExternRefIndex & 0xffff;
				ExternalSheet space = relInfo.Worksheets.ExternSheets[externRefIndex];
				// Names in this workbook resolve against the defined names in the extern sheet's
				// scope; an unknown text name gives #NAME?.
				if(space.SupbookIndex == relInfo.Worksheets.InternalSupbook
					|| relInfo.Worksheets.SupbookList[space.SupbookIndex].IsInternal)
				{
					if(mName is string)
					{
						int nameIndex = relInfo.Worksheets.m_Names.FindLocal(
							(String)mName, space.FirstSheet, true);
						if(nameIndex < 0) return FormulaNodeError.NameInstance;
						return new FormulaCalcNodeName(relInfo.RefMode,
							relInfo.Worksheets.m_Names[nameIndex], externRefIndex);
					}
					else
						return new FormulaCalcNodeName(relInfo.RefMode,
							relInfo.Worksheets.m_Names[(int)mName - 1], externRefIndex);
				}
				else
				{
					SupbookData sd = relInfo.Worksheets.SupbookList[space.SupbookIndex];
					if(mName is string)
					{
						SupbookType sType = sd.Type;
						// A text name through a DDE or OLE link gives #REF!. Other supbooks use a
						// found extern name or a temporary one that is not added to the list.
						if(sType == SupbookType.DDELink || sType == SupbookType.OLELink)
							return FormulaNodeError.RefInstance;
						else
						{
							int nameIndex = sd.FindExternName((String)mName, space.FirstSheet, true);
							if(nameIndex > -1)
								return new FormulaCalcNodeName(relInfo.RefMode,
									(ExternName)sd.ExternNameList[nameIndex], externRefIndex);

							ExternName en = new ExternName(sd);
							en.Name = (string)mName;
							en.SheetIndex = (space.FirstSheet ==
								65534) ? 0
								: space.FirstSheet + 1;
							return new FormulaCalcNodeName(
								relInfo.RefMode, en, externRefIndex);
						}
					}
					else
						return new FormulaCalcNodeName(relInfo.RefMode,
							(ExternName)sd.ExternNameList[(int)mName - 1], externRefIndex);
				}
			}

			public override void
				ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				// '!' is added only when the prefix printed something.
				if(mExternRef.ToString(relInfo, res))
				{
					res.Append('!');
				}

				if(mName is string)
					res.Append(mName);
				else
				{
					mExternRef = mExternRef.Parse(relInfo);
					ExternalSheet externSheet = relInfo.Worksheets.ExternSheets[
						mExternRef.ExternRefIndex & 0xffff];
					// Index names in this workbook are bounds-checked and print nothing if out of
					// range. Other internal supbooks print the defined name, and external ones
					// print their extern name.
					if(externSheet.SupbookIndex == relInfo.Worksheets.InternalSupbook)
					{
						//ExternName in current supbook
						int nameIndex = (int)mName - 1;
						if(nameIndex >= 0 && nameIndex < relInfo.Worksheets.m_Names.Count)
						res.Append(relInfo.Worksheets.m_Names[nameIndex].Text);
					}
					else
					{
						SupbookData supbook = relInfo.Worksheets.SupbookList[externSheet.SupbookIndex];
						if(supbook.Type == SupbookType.Internal)
						{
							res.Append(relInfo.Worksheets.m_Names[(int)mName - 1].Text);
						}
						else
							res.Append(((ExternName)supbook.ExternNameList[(int)mName - 1]).Name);
					}
				}
			}

			public override void ToString(StringBuilder res)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				res.Append("ExternName[");
				res.Append(mExternRef);
				res.Append("]!");
				// Debug form that shows the raw stored name, which may be text, an index or bytes.
				res.Append(mName);
			}
		}

		class FormulaTreeNodeAddInName : FormulaTreeNodeName
		{
			/// <summary>
			/// Original add-in name, passed to SetInternalAddIn for the extern name entry; mName
			/// holds the name used in the formula.
			/// </summary>
			private string mOrigName;

			public FormulaTreeNodeAddInName(string orig, string rn)
				: base(rn)
			{
				mOrigName = orig;
			}

			public override bool HasExternRef
			{
				get { return true; }
			}

			public override ExternRefPart ExternRefPart
			{
				get
				{
					// A new add-in prefix is created on each call.
					return ExternRefPart.CreateAddIn();
				}
			}

			public override IFormulaTreeNode
				ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				// Revision mode serializes the name as an extern name under an add-in prefix; the
				// clone replaces this node.
				if(relInfo.Revision)
				{
					IFormulaTreeNode clone = new FormulaTreeNodeExternName(
						ExternRefPart.CreateAddIn(),
						this);

					if(_attrSpaceValue != 0)
					{
						clone = clone.CombineAttrSpace(_attrSpaceValue);
					}

					clone = clone.ToSize(cs, relInfo, buffer);
					return clone;

				}

				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}

				// Same size as an extern name: token, 2-byte extern index and 4-byte name index.
				buffer.DataSize += 5 + 2;
				return this;
			}

			public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if(relInfo.Revision)
				{
					IFormulaTreeNode clone = new FormulaTreeNodeExternName(ExternRefPart.CreateAddIn(),
						(FormulaTreeNodeName)this);

					if(_attrSpaceValue != 0)
					{
						clone = clone.CombineAttrSpace(_attrSpaceValue);
					}

					clone = clone.ToBinary(cs, relInfo, buffer);
					return clone;

				}

				string name = (string)mName;
				// A node already cached for this name is reused, so repeated uses of one add-in
				// function share one extern name entry.
				IFormulaTreeNode ftn = relInfo.CheckAddIn(name);
				if(ftn != null && ftn != this)
				{
					if(_attrSpaceValue != 0)
					{
						ftn = ftn.CombineAttrSpace(_attrSpaceValue);
					}
					ftn = ftn.ToBinary(cs, relInfo, buffer);
					return ftn;
				}

				SupbookCollection sbs = relInfo.Worksheets.SupbookList;
				SupbookData sb = null;
				// Searches from the end for an add-in supbook with an empty URL.
				int i = sbs.Count - 1;
				for(; i > -1; i--)
				{
					sb = sbs[i];
					if(sb.IsAddIn && (sb.EncodedURL == null || sb.EncodedURL.Length == 0))
					{
						break;
					}
				}

				//Generate supbook and externsheet
				int supbookIndex, externNameIndex;
				// If none exists, a new add-in supbook is appended with an extern sheet spanning
				// 65534 to 65534. Its name list starts empty, so the new name gets index 0;
				// supbookIndex then holds the extern sheet index.
				if(i < 0)
				{
					sb = new SupbookData();
					supbookIndex = sbs.Count;
					sbs.Add(sb);
					sb.Type = SupbookType.AddIn;
					supbookIndex = relInfo.Worksheets.ExternSheets.AddREF(
						supbookIndex, 65534,
						65534);

					externNameIndex = 0;
				}
				else
				{
					sb = sbs[i];
					// For an existing supbook, the extern sheet is found or created, and the new
					// name will sit at the end of its name list.
					supbookIndex = relInfo.Worksheets.ExternSheets.FindIndex(i,
						65534,
						65534, true);
					externNameIndex = sb.ExternNameList.Count;
				}

				// The new entry is written in the 2003 add-in form only when AddInFmt2003 is set.
				ExternName en = new ExternName(sb);
				en.SetInternalAddIn(mOrigName, !relInfo.AddInFmt2003);
				sb.ExternNameList.Add(en);

				ftn = new FormulaTreeNodeExternName(
					ExternRefPart.CreateInstance((short)supbookIndex), externNameIndex);
				// The cache entry is what CheckAddIn returns for later uses of the same name.
				relInfo.CacheAddIn(name, ftn);

				if(_attrSpaceValue != 0)
				{
					ftn = ftn.CombineAttrSpace(_attrSpaceValue);
				}
				ftn = ftn.ToBinary(cs, relInfo, buffer);
				return ftn;
			}

			public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				// Add-in names have no value here, so evaluation gives #NAME?.
				return FormulaNodeError.NameInstance;
			}

			public override void ToString(StringBuilder res)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				res.Append(mName);
			}
		}

		class FormulaTreeNodeFuncName : FormulaTreeNodeName
		{
			public FormulaTreeNodeFuncName(string name)
				: base(name)
			{
			}

			public FormulaTreeNodeFuncName(int ni)
				: base(ni)
			{
			}

			public override IFormulaTreeNode
				ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				// Revision mode uses the plain name path.
				if (relInfo.Revision)
				{
					return base.ToBinary(cs, relInfo, buffer);
				}

				if(relInfo.TokenId != 0xff)
				{
					buffer.Buffer[buffer.DataSize++]
						= (byte)(0x03 | (relInfo.TokenId & 0x60));
				}
				else
				{
					buffer.Buffer[buffer.DataSize++] =
						(byte)(0x03 | (int)relInfo.RefMode);
				}

				if(mName is string)
				{
					// Function names are looked up at workbook level (-1). A missing one is added
					// with a fixed Grbit, so later lookups find it.
					int nameIndex = relInfo.Worksheets.m_Names.FindLocal((string)mName, -1, true);
					if(nameIndex < 0)
					{
						Name newName = new Name(relInfo.Worksheets);
						newName.Props.Name = (string)mName;
						newName.Grbit = (byte)0x0E;
						nameIndex = relInfo.Worksheets.m_Names.InnerAddName(newName, true);
					}
					// One-based index, cached in mName.
					nameIndex++;
					mName = nameIndex;
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, nameIndex);
				}
				else
				{
					buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, (int)mName);
				}
				return this;
			}

			public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				// Function names evaluate to #NAME? here.
				return FormulaNodeError.NameInstance;
			}

			public override void ToString(StringBuilder res)
			{
				// Prints only the name, without any attribute space.
				res.Append(mName);
			}
		}

		class FormulaTreeNodePivot : AbstractFormulaTreeNode
		{
			/// <summary>
			/// Index from ParseCalculatedField or ParseSxName, written as a 4-byte value.
			/// </summary>
			private int mIndex;
			private int _attrSpaceValue = 0;

			public FormulaTreeNodePivot(int index)
			{
				mIndex = index;
			}

			public override RefMode RetMode
			{
				get
				{
					return RefMode.Reference;
				}
			}

			public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
			{
				relInfo.OnFormulaError("Simple operand should not have child.");

				return false;
			}

			public override int AttrSpaceValue
			{
				get
				{
					return _attrSpaceValue;
				}
			}

			public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
			{
				if(attrSpaceValue != 0)
				{
					_attrSpaceValue =
						FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
				}

				return this;
			}

			public override IFormulaTreeNode RemoveAttrSpace()
			{
				_attrSpaceValue = 0;
				return this;
			}

			public override byte TokenId
			{
				get
				{
					return 247;
				}
			}

			public override IFormulaTreeNode
				ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
				}
				// Two fixed bytes plus a 4-byte index.
				buffer.DataSize += 6;
				return this;
			}

			public override IFormulaTreeNode ToBinary(
				char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
				}

				// Always the same two bytes; the caller's TokenId and RefMode are not used.
				buffer.Buffer[buffer.DataSize++] = 0x18;
				buffer.Buffer[buffer.DataSize++] = 0x1d;
				buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, mIndex);

				return this;
			}

			public override IFormulaCalcNode
				ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
			{
				byte[] tmp = new byte[6];
				FormulaBinaryBuffer fbb = new FormulaBinaryBuffer(tmp);
				// The attribute space is cleared for the write so the 6-byte scratch buffer holds
				// only the token bytes, and then restored.
				int attrSpace = _attrSpaceValue;
				_attrSpaceValue = 0;
				ToBinary(cs, relInfo, fbb);
				_attrSpaceValue = attrSpace;
				return new FormulaCalcNodeSxName(fbb.Buffer, 0);
			}

			public override void
				ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				ToString(res);
			}

			public override void ToString(StringBuilder res)
			{
				if(_attrSpaceValue != 0)
				{
					FormulaAttrSpace.ToString(_attrSpaceValue, res);
				}

				// Debug form "PivotTableRef[n]", also used as the formula text.
				res.Append("PivotTableRef[");
				res.Append(PalFormatter.IntToStr(mIndex));
				res.Append(']');
			}

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				ToString(sb);
				return sb.ToString();
			}
		}

		#endregion
	}
}
