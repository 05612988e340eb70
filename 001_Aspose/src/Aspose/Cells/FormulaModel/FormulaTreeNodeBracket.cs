/*
 * Represents a bracketed formula fragment: an optional left node, the content inside [ ] and an
 * optional right node, whose meaning is settled only when Parse runs. In pivot-table formulas it
 * resolves to a name or table. In R1C1 mode ParseAddress first tries to read it as a cell, row or
 * column address. Otherwise it becomes a structured table reference whose rows and columns are
 * filled in by SetColumnOfFirst, SetColumnInList and SetColumn. ToSize, ToBinary and
 * ToFormulaCalcNode each parse afresh and delegate to the resulting node. Spaces taken from the
 * left node are held here and reapplied to whatever Parse produces.
 */
using System.Linq;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Tables;

namespace Aspose.Cells.FormulaModel
{
	//support [] syntax and table reference, but table reference still has a wrong position for operator precedence
	internal class FormulaTreeNodeBracket : AbstractFormulaTreeNode
	{
		/// <summary>
		/// Node written before the opening bracket, such as a table name or an R1C1 letter part;
		/// stored with its spaces stripped.
		/// </summary>
		private IFormulaTreeNode mLeft;
		/// <summary>
		/// Node inside the brackets. It stays null until AttachChild or the setter fills it, which
		/// is what IsClosed checks.
		/// </summary>
		private IFormulaTreeNode mBracketContent;
		/// <summary>
		/// Node written after the closing bracket, such as the C part in R[1]C2; the
		/// table-reference forms reject a non-null value.
		/// </summary>
		private IFormulaTreeNode mRight;
		/// <summary>
		/// Space attribute moved here from the left node so it can be reapplied to the node Parse
		/// returns.
		/// </summary>
		private int _attrSpaceValue = 0;

		internal FormulaTreeNodeBracket(IFormulaTreeNode left)
		{
			if (left != null)
			{
				// Spaces are taken off the left node so they end up on the final reference rather
				// than inside the table name or address letters.
				_attrSpaceValue = left.AttrSpaceValue;
				mLeft = left.RemoveAttrSpace();
			}
		}

		internal IFormulaTreeNode Left
		{
			get
			{
				return mLeft;
			}
		}

		internal IFormulaTreeNode Content
		{
			get
			{
				return mBracketContent;
			}
			set
			{
				mBracketContent = value;
			}
		}

		internal IFormulaTreeNode Right
		{
			get
			{
				return mRight;
			}
			set
			{
				mRight = value;
			}
		}

		public override byte TokenId
		{
			get
			{
				// Other code recognises a bracket node by this token id before casting to
				// FormulaTreeNodeBracket, as SetColumn and the range case in Parse do.
				return FormulaToken.FUNC_ARGUMENT_SEPARATOR;
			}
		}

		public override bool IsClosed
		{
			get
			{
				return mBracketContent != null;
			}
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
			// Accepts any child and overwrites earlier content; a non-null child marks the bracket
			// as closed.
			mBracketContent = child;
			return true;
		}

		public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo,
				FormulaBinaryBuffer buffer)
		{
			// Parse runs on every call and sizing works on the node it returns; a parse failure
			// yields null.
			IFormulaTreeNode n = Parse(cs, relInfo);
			if (n == null)
			{
				return null;
			}
			return n.ToSize(cs, relInfo, buffer);
		}

		public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo,
				FormulaBinaryBuffer buffer)
		{
			IFormulaTreeNode n = Parse(cs, relInfo);
			if (n == null)
			{
				return null;
			}
			return n.ToBinary(cs, relInfo, buffer);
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
			if (attrSpaceValue != 0)
			{
				// Both space methods change this node in place and return it, so callers holding
				// it see the new value.
				_attrSpaceValue = FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
			}
			return this;
		}

		public override IFormulaTreeNode RemoveAttrSpace()
		{
			_attrSpaceValue = 0;
			return this;
		}

		public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
		{
			IFormulaTreeNode n = Parse(cs, relInfo);
			if (n == null)
			{
				return null;
			}
			return n.ToFormulaCalcNode(cs, relInfo);
		}

		public override IFormulaTreeNode Process(FormulaTreeNodeHandler visitor)
		{
			// Only a handler of type STOP_IN_BRACKET sees the bracket itself. Other handlers get
			// it back unchanged, and this method does not pass them on to the children.
			if (visitor.HandlerType == FormulaTreeNodeHandler.STOP_IN_BRACKET)
			{
				return visitor.Process(this);
			}
			return this;
		}

		public override void ProcessChildren(FormulaTreeNodeHandler visitor)
		{
			// Each child is replaced by what the handler returns, so a handler may substitute
			// nodes.
			if (mLeft != null)
			{
				mLeft = mLeft.Process(visitor);
			}
			if (mRight != null)
			{
				mRight = mRight.Process(visitor);
			}
			if (mBracketContent != null)
			{
				mBracketContent = mBracketContent.Process(visitor);
			}
		}

		public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
		{
			return Parse(null, cs, relInfo);
		}

		internal IFormulaTreeNode Parse(ExternRefPart eref, char[] cs, FormulaParseRelInfo relInfo)
		{
			FormulaTreeNodeTable tn;
			// Pivot formulas allow only a single bracket naming a field or table, such as [name].
			// Anything on the right is reported as invalid.
			if (relInfo.OwnerType == FormulaOwnerType.PivotCache || relInfo.OwnerType == FormulaOwnerType.PivotItem)
			{
				// [name], [count of academic_title] are available, [item_rewards][#data], [[#data],item_rewards] are not available
				if (mRight != null)
				{
					StringBuilder msg = new StringBuilder();
					msg.Append("Invalid references for PivotTable formulas: ");
					this.ToString(cs, relInfo, msg);
					relInfo.OnFormulaError(msg);
					return null;
				}
				if (mBracketContent.TokenId != FormulaToken.LITERAL)
				{
					// Non-literal content is turned back into text so it can be looked up by name.
					StringBuilder refName = new StringBuilder();
					mBracketContent.ToString(cs, relInfo, refName);
					IFormulaTreeNode n = ReferenceParser.CreateNameOrTable(eref, refName.ToString(), relInfo);
					if (this._attrSpaceValue != 0)
					{
						n = n.CombineAttrSpace(this._attrSpaceValue);
					}
					return n;
				}
				IFormulaTreeNode nl = ReferenceParser.CreateNameOrTable(eref, ((FormulaTreeNodeLiteral)mBracketContent).GetContent(cs), relInfo);
				if (this._attrSpaceValue != 0)
				{
					nl = nl.CombineAttrSpace(this._attrSpaceValue);
				}
				return nl;
			}
			if (relInfo.IsRC)
			{
				// In R1C1 mode an address match wins. When ParseAddress rejects the shape, the
				// bracket falls through and is read as a table reference.
				long addr = ParseAddress(cs, relInfo);
				if (addr != FormulaTreeNodeInvalid.INVALID_REF)
				{
					IFormulaTreeNode n1 = (eref == null ? ReferenceParser.CreateInstance(addr) : ReferenceParser.CreateInstance(eref, addr));
					if (this._attrSpaceValue != 0)
					{
						n1 = n1.CombineAttrSpace(this._attrSpaceValue);
					}
					return n1;
				}
			}

			//Table Reference
			//[Column1] or [[Column1]:[Column4]] or [Table1[Column1]:[Column4]] or [[#All],[Column 1]:[Column4]]
			//[[Column1],[Column4]] or Table1[[Column1]:[Column4],[Column3]] or [Table1],[#All],[[Column1]:[Column4]]]
			//Externref + Tablename
			//[[#Data],[Column1]:[Column4]]  is valid for excel 2007 but is invalid for excel 2003
			if (mRight != null)
			{
				// A table reference never has anything after the closing bracket at this level.
				OnInvalid(mRight, cs, relInfo);
				return null;
			}
			if (mLeft != null)
			{
				//Externref + Tablename
				ExternRefPart refPart;
				IFormulaTreeNode name;
				if (mLeft.TokenId == FormulaToken.REFERENCE)
				{
					// For a reference operator, its left side is parsed as the reference prefix
					// and its right side is taken as the table name.
					FormulaTreeNodeOperatorTwo refOperator = (FormulaTreeNodeOperatorTwo)mLeft;
					refPart = FormulaTreeNodeOperatorTwo.ParseRefPart(refOperator.Left, cs, relInfo, false);
					if (refPart == null)
					{
						if (refOperator.Left.TokenId == FormulaToken.RANGE)
						{
							//'[3]Sheet1'!Table1[Column1]
							//Table1 can only be one table, not a range, otherwise will return #name?
							FormulaTreeNodeOperatorTwo rangeOperator = (FormulaTreeNodeOperatorTwo)refOperator.Left;
							// When the prefix is a range X:Y, the tree is rebuilt. A new range
							// operator gets X on its left and this bracket on its right, and the
							// reference operator inside this bracket now holds Y before the table
							// name. The new range is then parsed in place of this node, so the
							// range applies outside the table reference.
							FormulaTreeNodeOperatorTwo realRangeOperator = FormulaTreeNodeOperatorTwo.CreateInstanceRange();
							if (!realRangeOperator.SetLeft(rangeOperator.Left, relInfo))
							{
								return null;
							}
							if (!refOperator.SetLeft(rangeOperator.Right, relInfo))
							{
								return null;
							}
							if (!realRangeOperator.SetRight(this, relInfo))
							{
								return null;
							}
							IFormulaTreeNode n2 = (this._attrSpaceValue == 0 ? realRangeOperator.Parse(cs, relInfo) : realRangeOperator.CombineAttrSpace(this._attrSpaceValue).Parse(cs, relInfo));
							return n2;
						}
						// Any other prefix that does not parse as a reference part is rejected.
						OnInvalid(mLeft, cs, relInfo);
						return null;
					}
					name = refOperator.Right;
				}
				else
				{
					refPart = eref;
					name = mLeft;
				}
				// For a reference to another workbook, the table is not looked up. A table node is
				// built from the prefix and the name text, rebuilt as a literal when needed.
				if ((refPart != null) && (refPart.GetRefType(relInfo) != SupbookType.Internal))
				{
					if (name.TokenId == FormulaToken.LITERAL)
					{
						tn = FormulaTreeNodeTable.CreateInstance(refPart, (FormulaTreeNodeLiteral)name);
					}
					else
					{
						StringBuilder mName = new StringBuilder();
						name.ToString(cs, relInfo, mName);
						tn = FormulaTreeNodeTable.CreateInstance(refPart, FormulaTreeNodeLiteral.CreateInstance(0, mName.ToString()));
					}
				}
				else
				{
					string tableName;
					if (name.TokenId == FormulaToken.LITERAL)
					{
						tableName = ((FormulaTreeNodeLiteral)name).GetContent(cs);
					}
					else
					{
						StringBuilder mName = new StringBuilder();
						name.ToString(cs, relInfo, mName);
						tableName = mName.ToString();
					}
					//Get table
					ListObject table = relInfo.GetListObject(tableName);
					// A missing table is an error only when no processing mode is set. During
					// processing, an invalid table node is returned instead of failing.
					if (table == null)
					{
						//throws nullptr during edition.
						if (relInfo.ProcessType == CellsProcessType.None)
						{
							relInfo.OnFormulaError("Invalid table reference[" + tableName + "]");
							return null;
						}
						else
						{
							return FormulaTreeNodeTable.CreateInvalid();
						}
					}
					//Create
					tn = FormulaTreeNodeTable.CreateInstance(table);
				}
			}
			else
			{
				//[Column1] table ref doesn't have table name
				ListObject table = relInfo.GetCurrentTable();
				// Without a table name the formula must sit inside a table, which supplies the
				// reference.
				if (table == null)
				{
					relInfo.OnFormulaError("Invalid table reference, formula should be in table when specifing no table name.");
					return null;
				}
				tn = FormulaTreeNodeTable.CreateInstance(table);
			}
			//Table+Bracket
			switch (mBracketContent.TokenId)
			{
				case FormulaToken.CALL_ARGUMENT_SEPARATOR://,[[#All],[Column 1]:[Column4]]
					{
						FormulaTreeNodeOperatorTwo call = (FormulaTreeNodeOperatorTwo)mBracketContent;
						if (!SetColumnInList(call.Left, cs, relInfo, tn))
						{
							return null;
						}
						if (!SetColumnInList(call.Right, cs, relInfo, tn))
						{
							return null;
						}
						break;
					}
				case FormulaToken.ELEMNT_ARGUMENT_SEPARATOR://,[[Column1]:[Column4],[Column3]]
					{
						// A range of columns. Its left end may use the '@' or empty-bracket forms
						// checked by SetColumnOfFirst. Both ends are checked with inRange true,
						// which refuses row types such as #All.
						FormulaTreeNodeOperatorTwo range = (FormulaTreeNodeOperatorTwo)mBracketContent;
						if (range.Left.TokenId != FormulaToken.FUNC_ARGUMENT_SEPARATOR)
						{
							OnInvalid(range.Left, cs, relInfo);
							return null;
						}
						if (!SetColumnOfFirst((FormulaTreeNodeBracket)range.Left, cs, relInfo, tn, true))
						{
							return null;
						}
						if (!SetColumn(range.Right, cs, relInfo, tn, true, false))
						{
							return null;
						}
						break;
					}
				case FormulaToken.MISS_ARG://[Table1],[#All],[[Column1]:[Column4]]]
					break;
				case FormulaToken.LITERAL://[#All][#DATA][#HEADERS]
					{
						FormulaTreeNodeLiteral table = (FormulaTreeNodeLiteral)mBracketContent;
						// The first character decides the kind. '#' names a row type, '@' selects
						// this row with an optional column name after it, and anything else is a
						// column name.
						if (cs[table.StartIndex] == '#')
						{
							if (!tn.CombineRowType(relInfo.GetTableRowType(table.GetContent(cs))))
							{
								OnInvalidRowType(relInfo);
								return null;
							}
						}
						else if (cs[table.StartIndex] == '@')
						{
							if (!tn.CombineRowType((int)FormulaTreeNodeTable.RowType.ThisRow))
							{
								OnInvalidRowType(relInfo);
								return null;
							}
							if (table.ContentLength > 1)
							{
								if (!tn.SetColumn(cs, table))
								{
									// For @Column1 the column name starts after the '@', hence the
									// offset 1 when reading the content.
									relInfo.OnFormulaError("Invalid table column: " + table.GetContent(cs, 1));
									return null;
								}
							}
						}
						else
						{
							if (!tn.SetColumn(cs, table))
							{
								relInfo.OnFormulaError("Invalid table column: " + table.GetContent(cs));
								return null;
							}
						}
						break;
					}
				case FormulaToken.FUNC_ARGUMENT_SEPARATOR://[[Column1]]
					{
						if (!SetColumnOfFirst((FormulaTreeNodeBracket)mBracketContent, cs, relInfo, tn, false))
						{
							return null;
						}
						break;
					}
			}

			// Spaces captured from the left node are placed on the built table node.
			if (this._attrSpaceValue != 0)
			{
				IFormulaTreeNode n = tn.CombineAttrSpace(this._attrSpaceValue);
				return n;
			}
			return tn;
		}

		private bool SetColumnOfFirst(FormulaTreeNodeBracket b, char[] cs, FormulaParseRelInfo relInfo, FormulaTreeNodeTable tn, bool inRange)
		{
			// Handles a bracket nested as the first item. It is the only position where an '@'
			// prefix is allowed, as in a nested @[Column1]. inRange is true when it is the left
			// end of a column range, where row types and empty brackets are refused.
			if (b.mRight != null)
			{
				OnInvalid(b.mRight, cs, relInfo);
				return false;
			}
			if (b.mLeft != null)
			{
				if (b.mLeft.TokenId != FormulaToken.LITERAL)
				{
					OnInvalid(b.mLeft, cs, relInfo);
					return false;
				}
				FormulaTreeNodeLiteral bl = (FormulaTreeNodeLiteral)b.mLeft;
				// The prefix must be exactly the single character '@'.
				if ((bl.ContentLength != 1) || (cs[bl.StartIndex] != '@'))
				{
					OnInvalid(b.mLeft, cs, relInfo);
					return false;
				}
				if (!tn.CombineRowType((int)FormulaTreeNodeTable.RowType.ThisRow))//@
				{
					OnInvalidRowType(relInfo);
					return false;
				}
				switch (b.mBracketContent.TokenId)
				{
					case FormulaToken.LITERAL:
						bl = (FormulaTreeNodeLiteral)b.mBracketContent;
						if (cs[bl.StartIndex] == '#')
						{
							// After '@' only a column name may follow; a '#' row type is refused.
							OnInvalid(bl, cs, relInfo);
							return false;
						}
						else
						{
							if (!tn.SetColumn(cs, bl))
							{
								relInfo.OnFormulaError("Invalid table column: " + bl.GetContent(cs));
								return false;
							}
						}
						break;
					case FormulaToken.MISS_ARG:
						// An empty bracket after '@' combines the TablesColumns row type rather
						// than naming a column; inside a range it is refused.
						if (inRange)
						{
							OnInvalid(b.mBracketContent, cs, relInfo);
							return false;
						}
						else
						{
							if (!tn.CombineRowType((int)FormulaTreeNodeTable.RowType.TablesColumns))//[@]
							{
								OnInvalidRowType(relInfo);
								return false;
							}
						}
						break;
					default:
						OnInvalid(b.mBracketContent, cs, relInfo);
						return false;
				}
			}
			else
			{
				switch (b.mBracketContent.TokenId)
				{
					case FormulaToken.LITERAL:
						FormulaTreeNodeLiteral bl = (FormulaTreeNodeLiteral)b.mBracketContent;
						if (cs[bl.StartIndex] == '#')
						{
							if (inRange)
							{
								OnInvalid(bl, cs, relInfo);
								return false;
							}
							if (!tn.CombineRowType(relInfo.GetTableRowType(bl.GetContent(cs))))
							{
								OnInvalidRowType(relInfo);
								return false;
							}
						}
						else
						{
							if (!tn.SetColumn(cs, bl))
							{
								relInfo.OnFormulaError("Invalid table column: " + bl.GetContent(cs));
								return false;
							}
						}
						break;
					case FormulaToken.MISS_ARG:
						if (inRange)
						{
							OnInvalid(b.mBracketContent, cs, relInfo);
							return false;
						}
						else
						{
							if (!tn.CombineRowType((int)FormulaTreeNodeTable.RowType.TablesColumns))//[]
							{
								OnInvalidRowType(relInfo);
								return false;
							}
						}
						break;
					default:
						OnInvalid(b.mBracketContent, cs, relInfo);
						return false;
				}
			}
			return true;
		}

		private bool SetColumnInList(IFormulaTreeNode listChild, char[] cs, FormulaParseRelInfo relInfo, FormulaTreeNodeTable tn)
		{
			// Walks a comma-separated list recursively. Each item is a single bracket, a nested
			// list or a column range, and all of them narrow the same tn.
			switch (listChild.TokenId)
			{
				case FormulaToken.FUNC_ARGUMENT_SEPARATOR:
					if (!SetColumn(listChild, cs, relInfo, tn, false, true))
					{
						return false;
					}
					break;
				case FormulaToken.CALL_ARGUMENT_SEPARATOR:
					FormulaTreeNodeOperatorTwo call = (FormulaTreeNodeOperatorTwo)listChild;
					if (!SetColumnInList(call.Left, cs, relInfo, tn))
					{
						return false;
					}
					if (!SetColumnInList(call.Right, cs, relInfo, tn))
					{
						return false;
					}
					break;
				case FormulaToken.ELEMNT_ARGUMENT_SEPARATOR:
					FormulaTreeNodeOperatorTwo range = (FormulaTreeNodeOperatorTwo)listChild;
					// Both ends of a range are plain column brackets. Only the left end is checked
					// as a first column, so the right end can follow it.
					if (!SetColumn(range.Left, cs, relInfo, tn, true, true))
					{
						return false;
					}
					if (!SetColumn(range.Right, cs, relInfo, tn, true, false))
					{
						return false;
					}
					break;
				default:
					OnInvalid(listChild, cs, relInfo);
					return false;
			}
			return true;
		}

		private bool SetColumn(IFormulaTreeNode cn, char[] cs, FormulaParseRelInfo relInfo, FormulaTreeNodeTable tn, bool inRange, bool firstCol)
		{
			// Accepts only a plain bracket with no left or right part and literal content. inRange
			// refuses row types, and firstCol refuses a second column start.
			if (cn.TokenId != FormulaToken.FUNC_ARGUMENT_SEPARATOR)
			{
				OnInvalid(cn, cs, relInfo);
				return false;
			}
			FormulaTreeNodeBracket b = (FormulaTreeNodeBracket)cn;
			if ((b.mLeft != null) || (b.mRight != null))
			{
				OnInvalid(b, cs, relInfo);
				return false;
			}
			if (b.mBracketContent.TokenId != FormulaToken.LITERAL)
			{
				OnInvalid(b.mBracketContent, cs, relInfo);
				return false;
			}
			FormulaTreeNodeLiteral table = (FormulaTreeNodeLiteral)b.mBracketContent;//[#All]
			if (cs[table.StartIndex] == '#')
			{
				if (inRange)
				{
					OnInvalid(table, cs, relInfo);
					return false;
				}
				if (!tn.CombineRowType(relInfo.GetTableRowType(table.GetContent(cs))))
				{
					OnInvalidRowType(relInfo);
					return false;
				}
			}
			else
			{
				// A first column when tn already has a column type means two separate columns were
				// listed, which cannot form one contiguous range.
				if (firstCol && (tn.ColumnType > 0))//[[Column1],[Column2]]
				{
					OnInvalid(table, cs, relInfo);
					return false;
				}

				if (!tn.SetColumn(cs, table))//[[Column1],[Column2]]
				{
					relInfo.OnFormulaError("Invalid table column: " + table.GetContent(cs));
					return false;
				}
			}
			return true;
		}

		private void OnInvalid(IFormulaTreeNode n, char[] cs, FormulaParseRelInfo relInfo)
		{
			// Reports the offending node's text through relInfo; callers then return false or
			// null.
			StringBuilder msg = new StringBuilder();
			msg.Append("Unknown token with bracket: ");
			n.ToString(cs, relInfo, msg);
			relInfo.OnFormulaError(msg);
		}

		private void OnInvalidRowType(FormulaParseRelInfo relInfo)
		{
			relInfo.OnFormulaError("Invalid table references. Specified rows to make up the contiguous range can only be one of following items: Headers, Data, Totals, Data and Headers, Data and Totals, CurrentRow");
		}

		//R1C1
		//[r[1]], [c], [r[-1]], [r1] [c1] [r1c1] [R1C1] all in capital is also supported
		//[r]/[c] are relative
		//[-1]/1/0 is absolute, and objects are concatenated
		public long ParseAddress(char[] cs, FormulaParseRelInfo relInfo)
		{
			// Returns INVALID_REF whenever the bracket is not an R1C1 shape. It needs a left part,
			// and content that is empty, an integer or a literal integer.
			if ((mLeft == null) || ((mBracketContent != FormulaTreeNodeMiss.Instance) && (mBracketContent.TokenId != FormulaToken.INT) && (mBracketContent.TokenId != FormulaToken.LITERAL)))
			{
				return FormulaTreeNodeInvalid.INVALID_REF;
			}
			if (mLeft.TokenId == FormulaToken.LITERAL)
			{
				FormulaTreeNodeLiteral left = (FormulaTreeNodeLiteral)mLeft;
				//c
				if (left.IsQuoted(cs))
				{
					return FormulaTreeNodeInvalid.INVALID_REF;
				}
				if (left.ContentLength > 1)
				{
					if (mRight != null)
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					// OR-ing 0x20 folds an ASCII capital to lower case, so 'R' and 'r' both match
					// 0x72 ('r'). With relInfo.IsZS set, 'z' and 's' take the place of 'r' and
					// 'c'.
					if ((cs[left.StartIndex] | 0x0020) != (relInfo.IsZS ? 0x007a : 0x0072))
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					// A two-letter left part RC with bracket content is RC[n]: the current row and
					// a column offset n from BaseColumn.
					if (left.ContentLength == 2)
					{
						//relative
						if ((cs[left.StartIndex + 1] | 0x0020) != (relInfo.IsZS ? 0x0073 : 0x0063))
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						if (mBracketContent == FormulaTreeNodeMiss.Instance)
						{
							return ReferenceParser.BuildAddress(relInfo.BaseRow, true, relInfo.BaseColumn, true);
						}
						int col;
						if (mBracketContent.TokenId == FormulaToken.INT)
						{
							col = ((FormulaTreeNodeDouble)mBracketContent).IntValue;
						}
						else
						{
							FormulaTreeNodeDouble tn = ((FormulaTreeNodeLiteral)mBracketContent).ParseInt(cs);
							if (tn == null)
							{
								return FormulaTreeNodeInvalid.INVALID_REF;
							}
							col = tn.IntValue;
						}

						// The offset is bounded by ±MaxColumnIndex and then wraps by
						// MaxColumnIndex+1. With MaxColumnIndex 16383 and BaseColumn 2, an offset
						// of -5 gives -3, then -2, then 16381.
						if (col > relInfo.MaxColumnIndex || col < -relInfo.MaxColumnIndex)
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						col += relInfo.BaseColumn;
						if (col < 0)
						{
							col++;
							col += relInfo.MaxColumnIndex;
						}
						else if (col > relInfo.MaxColumnIndex)
						{
							// Past the right edge the column wraps back to the start: BaseColumn
							// 16380 plus 10 is 16390, then 16389, then 6.
							col--;
							col -= relInfo.MaxColumnIndex;
						}
						return ReferenceParser.BuildAddress(relInfo.BaseRow, true, col, true);
					}
					else if (left.ContentLength > (relInfo.Is2003 ? 7 : 9))
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					else
					{
						// Here the left part is R<digits>C, as in R3C[2]. The digits give row 3,
						// stored zero-based as 2, and the bracket holds a relative column offset.
						int end = left.StartIndex + left.ContentLength - 1;
						//r1c1
						if ((cs[end] | 0x0020) != (relInfo.IsZS ? 0x0073 : 0x0063))
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						int row = 0;
						for (int i = left.StartIndex + 1; i < end; i++)
						{
							char ch = cs[i];
							//R[-10]C: c[-20] is invalid
							if (ch < '0' || ch > '9')
							{
								return FormulaTreeNodeInvalid.INVALID_REF;
							}
							row *= 10;
							row += (ch - '0');
						}
						row--;
						// R0C is rejected because the decremented row is -1.
						if (row < 0 || row > relInfo.MaxRowIndex)
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						// Empty brackets keep the base column beside the absolute row.
						if (mBracketContent == FormulaTreeNodeMiss.Instance)
						{
							return ReferenceParser.BuildAddress(row, false, relInfo.BaseColumn, true);
						}
						int col;
						if (mBracketContent.TokenId == FormulaToken.INT)
						{
							col = ((FormulaTreeNodeDouble)mBracketContent).IntValue;
						}
						else
						{
							FormulaTreeNodeDouble tn = ((FormulaTreeNodeLiteral)mBracketContent).ParseInt(cs);
							if (tn == null)
							{
								return FormulaTreeNodeInvalid.INVALID_REF;
							}
							col = tn.IntValue;
						}
						if (col > relInfo.MaxColumnIndex || col < -relInfo.MaxColumnIndex)
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						col += relInfo.BaseColumn;
						if (col < 0)
						{
							col++;
							col += relInfo.MaxColumnIndex;
						}
						else if (col > relInfo.MaxColumnIndex)
						{
							col--;
							col -= relInfo.MaxColumnIndex;
						}
						return ReferenceParser.BuildAddress(row, false, col, true);
					}
				}
				//r
				else if ((cs[left.StartIndex] | 0x0020) == (relInfo.IsZS ? 0x007a : 0x0072))
				{
					// A lone R with brackets, R[n], is a row offset from BaseRow, bounded and
					// wrapped the same way as columns. Empty brackets mean the base row.
					int row;
					if (mBracketContent == FormulaTreeNodeMiss.Instance)
					{
						row = relInfo.BaseRow;
					}
					else
					{
						if (mBracketContent.TokenId == FormulaToken.INT)
						{
							row = ((FormulaTreeNodeDouble)mBracketContent).IntValue;
						}
						else
						{
							FormulaTreeNodeDouble tn = ((FormulaTreeNodeLiteral)mBracketContent).ParseInt(cs);
							if (tn == null)
							{
								return FormulaTreeNodeInvalid.INVALID_REF;
							}
							row = tn.IntValue;
						}

						if (row > relInfo.MaxRowIndex || row < -relInfo.MaxRowIndex)
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						row += relInfo.BaseRow;
						if (row < 0)
						{
							row++;
							row += relInfo.MaxRowIndex;
						}
						else if (row > relInfo.MaxRowIndex)
						{
							row--;
							row -= relInfo.MaxRowIndex;
						}
					}
					// Without a right part the result is a whole row.
					if (mRight == null)
					{
						return ReferenceParser.BuildSingleRow(row, true);
					}
					if (mRight.TokenId != FormulaToken.LITERAL)
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					left = (FormulaTreeNodeLiteral)mRight;
					//r*c, the c is absolute column
					if ((cs[left.StartIndex] | 0x0020) != (relInfo.IsZS ? 0x0073 : 0x0063))
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					if (left.ContentLength == 1)
					{
						return ReferenceParser.BuildAddress(row, true, relInfo.BaseColumn, true);
					}
					else if (left.ContentLength > (relInfo.Is2003 ? 4 : 6))
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					else
					{
						int col = 0;
						int end = left.StartIndex + left.ContentLength;
						for (int i = left.StartIndex + 1; i < end; i++)
						{
							char ch = cs[i];
							if (ch < '0' || ch > '9')
							{
								return FormulaTreeNodeInvalid.INVALID_REF;
							}
							col *= 10;
							col += (ch - '0');
						}
						col--;
						if (col < 0 || col > relInfo.MaxColumnIndex)
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						return ReferenceParser.BuildAddress(row, true, col, false);
					}
				}
				//c*r
				else if ((cs[left.StartIndex] | 0x0020) == (relInfo.IsZS ? 0x0073 : 0x0063))
				{
					// C[n] gives a whole column relative to BaseColumn, and nothing may follow it.
					if (mRight != null)
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					if (mBracketContent == FormulaTreeNodeMiss.Instance)
					{
						return ReferenceParser.BuildSingleColumn(relInfo.BaseColumn, true);
					}
					int col;
					if (mBracketContent.TokenId == FormulaToken.INT)
					{
						col = ((FormulaTreeNodeDouble)mBracketContent).IntValue;
					}
					else
					{
						FormulaTreeNodeDouble tn = ((FormulaTreeNodeLiteral)mBracketContent).ParseInt(cs);
						if (tn == null)
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						col = tn.IntValue;
					}
					if (col > relInfo.MaxColumnIndex || col < -relInfo.MaxColumnIndex)
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					col += relInfo.BaseColumn;
					if (col < 0)
					{
						col++;
						col += relInfo.MaxColumnIndex;
					}
					else if (col > relInfo.MaxColumnIndex)
					{
						col--;
						col -= relInfo.MaxColumnIndex;
					}
					return ReferenceParser.BuildSingleColumn(col, true);
				}
			}
			//Support 2003 error that [[r][c]] parse in to formula [r]c[c]. Then the r is treated as column
			//Excel 2003 will parse [[rc][-1]] into formulas rc-1
			else if (mLeft.TokenId == FormulaToken.FUNC_ARGUMENT_SEPARATOR && mRight == null)
			{
				FormulaTreeNodeBracket bleft = (FormulaTreeNodeBracket)mLeft;
				// The left node must be a bracket with a single-letter row part before it and a
				// column part after it. Its content is the row offset and this bracket's content
				// is the column offset, both resolved and wrapped as above.
				if ((bleft.mLeft == null) || (bleft.mRight == null) || (bleft.mLeft.TokenId != FormulaToken.LITERAL) || (bleft.mRight.TokenId != FormulaToken.LITERAL))
				{
					return FormulaTreeNodeInvalid.INVALID_REF;
				}
				if ((bleft.mBracketContent != FormulaTreeNodeMiss.Instance) && (bleft.mBracketContent.TokenId != FormulaToken.INT) && (bleft.mBracketContent.TokenId != FormulaToken.LITERAL))
				{
					return FormulaTreeNodeInvalid.INVALID_REF;
				}
				//r
				FormulaTreeNodeLiteral left = (FormulaTreeNodeLiteral)bleft.mLeft;
				if (left.ContentLength != 1 || left.IsQuoted(cs) || (cs[left.StartIndex] | 0x0020) != (relInfo.IsZS ? 0x007a : 0x0072))
				{
					return FormulaTreeNodeInvalid.INVALID_REF;
				}
				//c
				left = (FormulaTreeNodeLiteral)bleft.mRight;
				if (left.ContentLength != 1 || left.IsQuoted(cs) || (cs[left.StartIndex] | 0x0020) != (relInfo.IsZS ? 0x0073 : 0x0063))
				{
					return FormulaTreeNodeInvalid.INVALID_REF;
				}
				int row;
				if (bleft.mBracketContent == FormulaTreeNodeMiss.Instance)
				{
					row = relInfo.BaseRow;
				}
				else
				{
					if (bleft.mBracketContent.TokenId == FormulaToken.INT)
					{
						row = ((FormulaTreeNodeDouble)bleft.mBracketContent).IntValue;
					}
					else
					{
						FormulaTreeNodeDouble tn = ((FormulaTreeNodeLiteral)bleft.mBracketContent).ParseInt(cs);
						if (tn == null)
						{
							return FormulaTreeNodeInvalid.INVALID_REF;
						}
						row = tn.IntValue;
					}
					if (row > relInfo.MaxRowIndex || row < -relInfo.MaxRowIndex)
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					row += relInfo.BaseRow;
					if (row < 0)
					{
						row++;
						row += relInfo.MaxRowIndex;
					}
					else if (row > relInfo.MaxRowIndex)
					{
						row--;
						row -= relInfo.MaxRowIndex;
					}
				}
				if (mBracketContent == FormulaTreeNodeMiss.Instance)
				{
					return ReferenceParser.BuildAddress(row, true, relInfo.BaseColumn, true);
				}
				int col;
				if (mBracketContent.TokenId == FormulaToken.INT)
				{
					col = ((FormulaTreeNodeDouble)mBracketContent).IntValue;
				}
				else
				{
					FormulaTreeNodeDouble tn = ((FormulaTreeNodeLiteral)mBracketContent).ParseInt(cs);
					if (tn == null)
					{
						return FormulaTreeNodeInvalid.INVALID_REF;
					}
					col = tn.IntValue;
				}
				if (col > relInfo.MaxColumnIndex || col < -relInfo.MaxColumnIndex)
				{
					return FormulaTreeNodeInvalid.INVALID_REF;
				}
				col += relInfo.BaseColumn;
				if (col < 0)
				{
					col++;
					col += relInfo.MaxColumnIndex;
				}
				else if (col > relInfo.MaxColumnIndex)
				{
					col--;
					col -= relInfo.MaxColumnIndex;
				}
				return ReferenceParser.BuildAddress(row, true, col, true);
			}
			// A left token that is neither a literal nor such a nested bracket is not an address.
			// The same holds for a left part with a right part attached here.
			return FormulaTreeNodeInvalid.INVALID_REF;
		}

		public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
		{
			// Rebuilds source text as spaces, left, [content] and right, using cs to read literal
			// text.
			if (this._attrSpaceValue != 0)
			{
				FormulaAttrSpace.ToString(this._attrSpaceValue, res);
			}

			if (mLeft != null)
			{
				mLeft.ToString(cs, relInfo, res);
			}
			res.Append('[');
			mBracketContent.ToString(cs, relInfo, res);
			res.Append(']');
			if (mRight != null)
			{
				mRight.ToString(cs, relInfo, res);
			}
		}

		public override void ToString(StringBuilder res)
		{
			if (this._attrSpaceValue != 0)
			{
				FormulaAttrSpace.ToString(this._attrSpaceValue, res);
			}

			if (mLeft != null)
			{
				mLeft.ToString(res);
			}
			res.Append('[');
			// The content is appended through its own ToString().
			res.Append(mBracketContent);
			res.Append(']');
			if (mRight != null)
			{
				mRight.ToString(res);
			}
		}

		public override string ToString()
		{
			StringBuilder res = new StringBuilder();
			// Debug text only, formed with the shared debug character sequence and relation info.
			ToString(FormulaParseRelInfo.DEBUG_CHARSEQUENCE, FormulaParseRelInfo.DEBUG_RELINFO, res);
			return res.ToString();
		}
	}
}
