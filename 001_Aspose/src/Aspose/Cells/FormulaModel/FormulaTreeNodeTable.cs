/*
 * Represents a structured table reference inside a parsed formula tree, and turns it into binary
 * token bytes or formula text. The abstract base holds the row-type bits and the leading-space
 * attribute, and writes the fixed-size token. Three nested kinds supply the parts that differ: a
 * table in this workbook, a table in an external workbook, and a reference that resolved to no
 * table. Callers collect row types through CombineRowType and columns through SetColumn before
 * serialising. ToFormulaCalcNode then runs ToSize to count bytes, builds the buffer and runs
 * ToBinary to fill it, while ToString renders the same state in bracketed table syntax.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.FormulaModel
{
	// Document: https://msdn.microsoft.com/en-us/library/dd908116(v=office.12).aspx
	internal abstract class FormulaTreeNodeTable : AbstractFormulaTreeNode
	{
		/// <summary>
		/// Packed leading-space attribute. Zero means none, and ToSize, ToBinary and ToString all
		/// skip the attribute bytes or text in that case.
		/// </summary>
		internal int _attrSpaceValue = 0;
		/// <summary>
		/// Bit set of row specifiers merged by CombineRowType. RowTypeToString maps 1 to All, 2 to
		/// Headers, 4 to Data, 8 to Totals and 16 to the current row.
		/// </summary>
		protected byte mRowType;

		protected FormulaTreeNodeTable()
		{
		}

		/// <summary>
		/// Records a column named in the reference. The first call sets the first column and later
		/// calls set the last column, so a range like [Qty]:[Price] takes two calls. Returns false
		/// when the column cannot be resolved.
		/// </summary>
		public abstract bool SetColumn(char[] cs, FormulaTreeNodeLiteral columnName);

		protected abstract void WriteExternSheet(FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer);


		/// <summary>
		/// The node keeps the table object, so the list id, the sheet and the column indexes can
		/// all be read from it.
		/// </summary>
		public static FormulaTreeNodeTable CreateInstance(Aspose.Cells.Tables.ListObject list)
		{
			return new FormulaTreeNodeInnerTable(list);
		}

		/// <summary>
		/// Only names are kept here, and they are written as text after the fixed token.
		/// </summary>
		public static FormulaTreeNodeTable CreateInstance(ExternRefPart eref, FormulaTreeNodeLiteral tableName)
		{
			return new FormulaTreeNodeExternTable(eref, tableName);
		}

		public static FormulaTreeNodeTable CreateInvalid()
		{
			return new FormulaTreeNodeInvalidTable();
		}

		public override byte TokenId
		{
			get { return 247; }
		}

		public override RefMode RetMode
		{
			get { return RefMode.Reference; }
		}

		public override int AttrSpaceValue
		{
			get { return _attrSpaceValue; }
		}

		/// <summary>
		/// Merges the extra spacing into any spacing already held rather than replacing it, and
		/// returns this node so calls can chain.
		/// </summary>
		public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
		{
			if (attrSpaceValue != 0)
				_attrSpaceValue = FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);

			return this;
		}

		public override IFormulaTreeNode RemoveAttrSpace()
		{
			_attrSpaceValue = 0;
			return this;
		}

		/// <summary>
		/// ORs the new specifier into the stored bits and reports whether the result is one of the
		/// allowed single or paired specifiers. The bits stay merged even when false is returned.
		/// For example, Headers (2) then Data (4) gives 6 and true, while All (1) then Headers (2)
		/// gives 3 and false.
		/// </summary>
		public bool CombineRowType(byte rowType)
		{
			mRowType |= rowType;

			switch (mRowType)
			{
				case 0:
				case 1:
				case 2:
				case 4:
				case 6:
				case 8:
				case 12:
				case 16:
					return true;
			}

			return false;
		}

		public bool IsCurrentRow
		{
			get { return (mRowType & 16) != 0; }
		}

		/// <summary>
		/// Makes two passes over the same buffer: ToSize adds up the fixed data size and any extra
		/// trailing bytes, BuildBuffer allocates, and ToBinary fills. AdditionalSize is read after
		/// BuildBuffer and before ToBinary, so the calc node learns where the extra bytes begin.
		/// </summary>
		public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
		{
			FormulaBinaryBuffer buf = new FormulaBinaryBuffer();
			IFormulaTreeNode size = ToSize(cs, relInfo, buf);

			buf.BuildBuffer(relInfo, true);

			int originBufSize = buf.AdditionalSize;
			size.ToBinary(cs, relInfo, buf);

			return new FormulaCalcNodeTable(buf.Buffer, 0, originBufSize);
		}

		/// <summary>
		/// 0 for no column, 1 for a single column, 2 for a column range. It fills the low two bits
		/// of the row/column byte written in ToBinary.
		/// </summary>
		public virtual byte ColumnType
		{
			get { return 0; }
		}

		protected virtual bool Invalid
		{
			get { return false; }
		}

		protected virtual bool NonResident
		{
			get { return false; }
		}

		protected virtual int ListId
		{
			get { return -1; }
		}

		protected virtual short FirstColumn
		{
			get { return 0; }
		}

		protected virtual short LastColumn
		{
			get { return 0; }
		}

		/// <summary>
		/// The fixed 14 bytes must stay in step with ToBinary: two leading bytes, the sheet part,
		/// the row/column byte, the flags byte, the list id and four column bytes. Subclasses with
		/// trailing text add to AdditionalSize instead.
		/// </summary>
		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			if (_attrSpaceValue != 0)
				FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);

			buffer.DataSize += 14;

			return this;
		}

		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
		{
			if (_attrSpaceValue != 0)
				FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);

			buffer.Buffer[buffer.DataSize++] = 24;
			buffer.Buffer[buffer.DataSize++] = 25;

			WriteExternSheet(relInfo, buffer);

			// Row bits sit above the two column-type bits, so Data (4) with one column gives (4 <<
			// 2) | 1 = 17.
			buffer.Buffer[buffer.DataSize++] = (byte)((mRowType << 2) | ColumnType);


			// Sets 32 for an external table and 16 for an unresolved one, plus 4 or 8 when the
			// reference is evaluated as a value or an array. An external table read as a value
			// gives 32 | 4 = 36.
			byte flags;
			if (NonResident)
				flags = 32;
			else
				flags = (byte)0;

			if (Invalid)
				flags |= 16;

			if (relInfo.RefMode == RefMode.Value)
				flags |= 4;
			else if (relInfo.RefMode == RefMode.Array)
				flags |= 8;

			buffer.Buffer[buffer.DataSize++] = flags;

			buffer.DataSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, ListId);


			// Column indexes are written only for a resolved table in this workbook that names a
			// column, and a single column repeats the first index as the last. DataSize is not
			// moved here.
			if (!Invalid && !NonResident)
			{
				byte t = ColumnType;

				if (t != 0)
				{
					PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize, FirstColumn);
					PalConvertUtil.ToBytes(buffer.Buffer, buffer.DataSize + 2, t == 2 ? LastColumn : FirstColumn);
				}
			}

			// Advances past the four column bytes whether or not they were written, so the token
			// has the length that ToSize counted.
			buffer.DataSize += 4;

			return this;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			ToString(sb);
			return sb.ToString();
		}

		/// <summary>
		/// Writes only the opening brackets and the row keyword. When a column follows, the bracket
		/// is left open, as in "[[#Data],[", and the caller appends the column names and the
		/// closing "]]". Keywords come from the workbook's globalization settings when relInfo asks
		/// for locale-dependent text, and are the English forms otherwise, including when relInfo
		/// is null.
		/// </summary>
		protected void RowTypeToString(StringBuilder sb, FormulaParseRelInfo relInfo)
		{
			switch (mRowType)
			{
				case 16:
					sb.Append(ColumnType < 1 ? "[@]" : "[@[");
					break;

				case 1:
					if (ColumnType < 1)
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfAll());
							sb.Append(']');
						}
						else
						{
							sb.Append("[#All]");
						}

					}
					else
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfAll());
							sb.Append("],[");
						}
						else
						{
							sb.Append("[[#All],[");
						}
					}
					break;
				case 2:
					if (ColumnType < 1)
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
							sb.Append(']');
						}
						else
						{
							sb.Append("[#Headers]");
						}
					}
					else
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
							sb.Append("],[");
						}
						else
						{
							sb.Append("[[#Headers],[");
						}					
					}
					break;
				case 4:
					if (ColumnType < 1)
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
							sb.Append(']');
						}
						else
						{
							sb.Append("[#Data]");
						}
					}
					else
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
							sb.Append("],[");
						}
						else
						{
							sb.Append("[[#Data],[");
						}
					}
					break;
				case 8:
					if (ColumnType < 1)
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
							sb.Append(']');
						}
						else
						{
							sb.Append("[#Totals]");
						}
					}
					else
					{
						if (relInfo != null && relInfo.LocaleDependent)
						{
							sb.Append("[[#");
							sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
							sb.Append("],[");
						}
						else
						{
							sb.Append("[[#Totals],[");
						}
					}
					break;
				// Paired specifiers are written in the bracketed list form whether or not a column
				// follows.
				case 6:
					if (relInfo != null && relInfo.LocaleDependent)
					{
						sb.Append("[[#");
						sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfHeaders());
						sb.Append("],[#");
						sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
						sb.Append(ColumnType < 1 ? "]]" : "],[");
					}
					else
					{
						sb.Append(ColumnType < 1 ? "[[#Headers],[#Data]]" : "[[#Headers],[#Data],[");
					}
					break;
				case 12:
					if (relInfo != null && relInfo.LocaleDependent)
					{
						sb.Append("[[#");
						sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfData());
						sb.Append("],[#");
						sb.Append(relInfo.Workbook.Settings.GlobalizationSettings.GetTableRowTypeOfTotals());
						sb.Append(ColumnType < 1 ? "]]" : "],[");
					}
					else
					{
						sb.Append(ColumnType < 1 ? "[[#Data],[#Totals]]" : "[[#Data],[#Totals],[");
					}
					break;
			}
		}

		#region InnerTable

		/// <summary>
		/// Resolves column names against the live table, so the stored state is column indexes
		/// rather than text.
		/// </summary>
		private class FormulaTreeNodeInnerTable : FormulaTreeNodeTable
		{
			internal Aspose.Cells.Tables.ListObject mList;
			/// <summary>
			/// -1 means unset, and ColumnType and ToString test the sign.
			/// </summary>
			internal short mFirstCol = -1;
			internal short mLastCol = -1;

			internal FormulaTreeNodeInnerTable(Aspose.Cells.Tables.ListObject list)
			{
				mList = list;
			}

			public override bool SetColumn(char[] cs, FormulaTreeNodeLiteral columnName)
			{
				ListColumn column;
				// In a current-row reference the column text may start with '@', which is skipped
				// before the name lookup.
				if ((mRowType & 16) != 0 && cs[columnName.StartIndex] == '@')
				{
					column = mList.ListColumns[columnName.GetContent(cs, 1)];
				}
				else
				{
					column = mList.ListColumns[columnName.GetContent(cs)];
				}

				if (column == null)
					return false;

				// A third call overwrites the last column instead of failing.
				if (mFirstCol < 0)
				{
					mFirstCol = (short)column.Index;
				}
				else
				{
					mLastCol = (short)column.Index;
				}

				return true;
			}

			public override byte ColumnType
			{
				get
				{
					if (mFirstCol < 0)
						return 0;
					else if (mLastCol < 0)
						return 1;
					else
						return 2;
				}
			}

			protected override int ListId
			{
				get { return mList.Id; }
			}

			protected override short FirstColumn
			{
				get { return mFirstCol; }
			}

			protected override short LastColumn
			{
				get { return mLastCol; }
			}

			protected override void WriteExternSheet(FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				// Writes the sheet part for the sheet that holds the table, as supplied by
				// relInfo.
				relInfo.GetSheetRefPart(mList.Parent.Sheet.Index).ToBinary(relInfo, buffer);
			}

			/// <summary>
			/// For a table named Sales with row bits 4 and columns Qty through Price, this yields
			/// Sales[[#Data],[Qty]:[Price]].
			/// </summary>
			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if (_attrSpaceValue != 0)
					FormulaAttrSpace.ToString(_attrSpaceValue, res);

				res.Append(mList.DisplayName);
				RowTypeToString(res, relInfo);

				if (mFirstCol >= 0)
				{
					res.Append(mList.ListColumns[mFirstCol].Name);
					if (mLastCol >= 0)
					{
						res.Append("]:[");
						res.Append(mList.ListColumns[mLastCol].Name);
					}
					res.Append("]]");
				}
			}

			public override void ToString(StringBuilder res)
			{
				// With no relInfo, the row keywords are the English forms.
				ToString(null, null, res);
			}
		}

		#endregion

		#region InvalidTable

		/// <summary>
		/// Accepts any column, sets the invalid flag so that no column indexes are written, and
		/// prints InvalidTableRef.
		/// </summary>
		private class FormulaTreeNodeInvalidTable : FormulaTreeNodeTable
		{
			public override bool SetColumn(char[] cs, FormulaTreeNodeLiteral columnName)
			{
				return true;
			}

			protected override bool Invalid
			{
				get { return true; }
			}

			protected override void WriteExternSheet(FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				// Writes two 0xFF bytes where a resolved table writes its sheet part.
				buffer.Buffer[buffer.DataSize++] = 0xFF;
				buffer.Buffer[buffer.DataSize++] = 0xFF;
			}

			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if (_attrSpaceValue != 0)
					FormulaAttrSpace.ToString(_attrSpaceValue, res);

				res.Append("InvalidTableRef");
			}

			public override void ToString(StringBuilder res)
			{
				if (_attrSpaceValue != 0)
					FormulaAttrSpace.ToString(_attrSpaceValue, res);

				res.Append("InvalidTableRef");
			}
		}

		#endregion

		#region ExternTable

		/// <summary>
		/// Table and column names cannot be looked up, so they are kept as literal spans into the
		/// formula characters. They are written as UTF-16 after the fixed token, in the
		/// AdditionalSize area.
		/// </summary>
		private class FormulaTreeNodeExternTable : FormulaTreeNodeTable
		{
			readonly FormulaTreeNodeLiteral mTableName;
			FormulaTreeNodeLiteral mFirstCol;
			FormulaTreeNodeLiteral mLastCol;
			ExternRefPart mExternRef;

			internal FormulaTreeNodeExternTable(ExternRefPart eref, FormulaTreeNodeLiteral tableName)
			{
				mExternRef = eref;
				mTableName = tableName;
			}

			public override bool SetColumn(char[] cs, FormulaTreeNodeLiteral columnName)
			{
				if (mFirstCol == null)
				{
					mFirstCol = columnName;
				}
				else
				{
					mLastCol = columnName;
				}

				return true;
			}

			public override byte ColumnType
			{
				get
				{
					if (mFirstCol == null)
						return 0;
					else if (mLastCol == null)
						return 1;
					else
						return 2;
				}
			}

			protected override bool NonResident
			{
				get { return true; }
			}

			protected override void WriteExternSheet(FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				// The extern part returned by ToBinary replaces the stored one, so later ToString
				// calls print that returned part.
				mExternRef = mExternRef.ToBinary(relInfo, buffer);
			}

			/// <summary>
			/// Counts must match ToBinary byte for byte. The table name takes a flag, the row bits,
			/// a skipped byte, a 2-byte length and two bytes per character, so 5 + 2n. The first
			/// column takes 8 + 2n, or 6 + 2n when a leading '@' is dropped, and the last column
			/// takes 5 + 2n. For table Sales and column Qty that is 15 + 14 = 29 bytes.
			/// </summary>
			public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				base.ToSize(cs, relInfo, buffer);

				buffer.AdditionalSize += 5 + (mTableName.ContentLength << 1);

				if (mFirstCol != null)
				{
					if (((mRowType & 16) != 0)
						 && cs[mFirstCol.StartIndex] == '@')
					{
						buffer.AdditionalSize += 6 + (mFirstCol.ContentLength << 1);
					}
					else
					{
						buffer.AdditionalSize += 8 + (mFirstCol.ContentLength << 1);
					}

					if (mLastCol != null)
					{
						buffer.AdditionalSize += 5 + (mLastCol.ContentLength << 1);
					}
				}

				return this;
			}

			public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
			{
				base.ToBinary(cs, relInfo, buffer);

				// 1 when any column follows the table name, 0 otherwise.
				buffer.Buffer[buffer.AdditionalSize++] = (byte)(mFirstCol == null ? 0 : 1);
				buffer.Buffer[buffer.AdditionalSize++] = mRowType;
				// This byte is left as it is.
				buffer.AdditionalSize++;
				buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (short)mTableName.ContentLength);
				buffer.AdditionalSize += mTableName.ContentToBytes(cs, System.Text.Encoding.Unicode, 0, mTableName.ContentLength, buffer.Buffer, buffer.AdditionalSize);

				if (mFirstCol != null)
				{
					buffer.AdditionalSize += 2; //Divider
					// rgtcd 1 with a blank second byte for a single column, or 2 followed by 1 for
					// a column range.
					if (mLastCol == null)
					{
						buffer.Buffer[buffer.AdditionalSize++] = 1; //rgtcd
						buffer.AdditionalSize++;
					}
					else
					{
						buffer.Buffer[buffer.AdditionalSize++] = 2; //rgtcd
						buffer.Buffer[buffer.AdditionalSize++] = 1;
					}

					buffer.Buffer[buffer.AdditionalSize++] = 2; //Divider
					buffer.AdditionalSize++;

					// Must use the same '@' test as ToSize, or the counted and written lengths
					// would differ by two bytes.
					if ((mRowType & 16) != 0
						 && cs[mFirstCol.StartIndex] == '@')
					{
						buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (short)(mFirstCol.ContentLength - 1));
						buffer.AdditionalSize += mFirstCol.ContentToBytes(cs, System.Text.Encoding.Unicode, 1, mFirstCol.ContentLength - 1, buffer.Buffer, buffer.AdditionalSize);
					}
					else
					{
						buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (short)mFirstCol.ContentLength);
						buffer.AdditionalSize += mFirstCol.ContentToBytes(cs, System.Text.Encoding.Unicode, 0, mFirstCol.ContentLength, buffer.Buffer, buffer.AdditionalSize);
					}



					if (mLastCol != null)
					{
						// One byte before the divider and one after it are left unwritten, giving
						// the 5 + 2n that ToSize counted.
						buffer.AdditionalSize++;
						buffer.Buffer[buffer.AdditionalSize++] = 2; //Divider
						buffer.AdditionalSize++;
						buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (short)mLastCol.ContentLength);
						buffer.AdditionalSize += mLastCol.ContentToBytes(cs, System.Text.Encoding.Unicode, 0, mLastCol.ContentLength, buffer.Buffer, buffer.AdditionalSize);
					}
				}

				return this;
			}

			/// <summary>
			/// Renders the workbook reference, '!', the table name, the row specifiers and the
			/// columns. A leading '@' on the first column is dropped only when the formula
			/// characters are available.
			/// </summary>
			public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
			{
				if (_attrSpaceValue != 0)
					FormulaAttrSpace.ToString(_attrSpaceValue, res);

				res.Append(mExternRef);
				res.Append('!');
				mTableName.ToString(cs, relInfo, res);

				RowTypeToString(res, relInfo);

				if (mFirstCol != null)
				{
					if (cs != null && (mRowType & 16) != 0 && cs[mFirstCol.StartIndex] == '@')
						res.Append(mFirstCol.GetContent(cs, 1));
					else
						mFirstCol.ToString(cs, relInfo, res);
					if (mLastCol != null)
					{
						res.Append("]:[");
						mLastCol.ToString(cs, relInfo, res);
					}
					res.Append("]]");
				}
			}

			public override void ToString(StringBuilder res)
			{
				ToString(null, null, res);
			}
		}

		#endregion
	}
}
