using System;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using System.Collections;
using System.Text;
using Aspose.Cells.Collections;

namespace Aspose.Cells
{
	/// <summary>
	/// Summary description for ValueComparer.
	/// </summary>
	internal class SortedValueComparer : SortedItemComparer
	{
        readonly FormulaCalcRelInfo _relInfo;
		readonly bool _ignoreCase;
		readonly bool _asNumber;
		readonly Hashtable _customList;


        internal SortedValueComparer(SortedItem[] vs, bool descend, FormulaCalcRelInfo relInfo, bool ignoreCase, bool asNumber, Hashtable customList)
            : base(vs, descend)
		{
            _relInfo = relInfo;
			_ignoreCase = ignoreCase;
			_asNumber = asNumber;
			_customList = customList;
		}

		internal bool IgnoreCase
		{
			get{return _ignoreCase;}
		}

		internal bool AsNumber
		{
			get { return _asNumber;}
		}

		/// <summary>
		/// Strings found in the custom list are replaced by their list position. With _asNumber,
		/// numeric text becomes a number. Otherwise a collation key is built for string comparison.
		/// Strings, even empty ones, always mark the item non-null.
		/// </summary>
		internal override void SetItemValue(object v, int index)
		{
			IFormulaCalcNode node = (IFormulaCalcNode)v;
			if (node.IsStringNode)
			{
				_vs[index].OnNonNull();
				FormulaCalcNodeString s = (FormulaCalcNodeString)node;
				if (_customList != null && _customList.ContainsKey(s.StringValue))
				{
					_vs[index].Value = new CustomListSortedNode((int)_customList[s.StringValue]);
					return;
				}
				if (_asNumber)
				{
                    IFormulaCalcNode d = FormulaNodeValueUtil.ParseDouble(s.StringValue, _relInfo);
					if (d != null)
					{
						_vs[index].Value = d;
						return;
					}
				}
				_vs[index].Value = v;
                s.InitCollationKey(_relInfo.Cache.GlobalizationSettings, _ignoreCase);
			}
			else
			{
				_vs[index].Value = v;
                if (!node.IsNullNode)
				{
					_vs[index].OnNonNull();
				}
			}
		}

		/// <summary>
		/// Nulls sort last in both directions. Custom-list entries sort before other values when
		/// ascending and after them when descending. Other mixed pairs are ordered by the
		/// difference of their node type numbers.
		/// </summary>
		public override int Compare(object x, object y)
		{
			IFormulaCalcNode xn = (IFormulaCalcNode)x;
			IFormulaCalcNode yn = (IFormulaCalcNode)y;
			if (xn == yn) return 0; // the item with higher index is equal to the item with lower item.
			if (yn.IsNullNode) return -1; //any item is always greater than item with 'Null'.

			switch (xn.NodeType)
			{
				case FormulaNodeType.Null: //deal with 'Null'
					return 1; //'Null' is always the lowest.
				case FormulaNodeType.Error: //deal with 'Error' value.
                    if (yn.IsErrorNode)
					{
						return 0;
					}
					else
					{
						return _descend ? (int)yn.NodeType - (int)FormulaNodeType.Error : (int)FormulaNodeType.Error - (int)yn.NodeType;
					}
				case FormulaNodeType.Double: //deal with 'Number' value.
                    if (yn.IsNumericNode)
					{
						//Note:
						//For numberic nodes, we shouldn't compare their type first, but the raw values.
						//As some numberic nodes can be longer than double's precision, comparing their raw types will be unhandy.
						int c = CriteriaNumber.Compare(((FormulaCalcNodeDouble)xn).DoubleValue, ((FormulaCalcNodeDouble)yn).DoubleValue);
						if (c == 0)
						{
							return 0;
						}
						else
						{
							return _descend ? -c : c;
						}
					}
					else
					{	
						//the element with lesser type should precede the element with greater type.
						return _descend ? (int)yn.NodeType - (int)FormulaNodeType.Double : (int)FormulaNodeType.Double - (int)yn.NodeType; 
					}
				case FormulaNodeType.String: //deal with 'String' value
                    if (yn.IsStringNode)
					{
						FormulaCalcNodeString xs = (FormulaCalcNodeString)xn;
						FormulaCalcNodeString ys = (FormulaCalcNodeString)yn;
						//Note:
						//Comparing strings' collation keys is the safest way to sort strings,
						//as currently we cannot assure the equality of comparing of 2 strings directly is the same as comparing of 2 CollationKeys.
						//It's a shame, Microsoft .Net Framework didn't performed this very well.
						int c;
						if (xs.CollationKey == null || ys.CollationKey == null)
						{
                            c = _relInfo.Cache.GlobalizationSettings.Compare(xs.StringValue, ys.StringValue, _ignoreCase);
						}
						else
						{
							c = xs.CollationKey.CompareTo(ys.CollationKey);
						}
						if (c == 0)
						{
							return 0;
						}
						else
						{
							return _descend ? -c : c;
						}
					}
					else
					{
						return _descend ? (int)yn.NodeType - (int)FormulaNodeType.String : (int)FormulaNodeType.String - (int)yn.NodeType;
					}
				case FormulaNodeType.Boolean:
                    if (yn.IsBooleanNode)
					{
						return _descend == ((FormulaNodeBoolean)xn).BooleanValue ? -1 : 1;
					}
					else
					{
						return _descend ? (int)yn.NodeType - (int)FormulaNodeType.Boolean : (int)FormulaNodeType.Boolean - (int)yn.NodeType;
					}
				case FormulaNodeType.Array: //X is CustomListSortedNode
                    if (yn.NodeType == FormulaNodeType.Array)
					{
						// Lower list positions come first when ascending, e.g. positions 2 and 5
						// give -3.
						return _descend ? ((CustomListSortedNode)yn).Order - ((CustomListSortedNode)xn).Order : ((CustomListSortedNode)xn).Order - ((CustomListSortedNode)yn).Order; 
					}
					else
					{
						return _descend ? 1 : -1;
					}
				default:
					if (PalDebugUtil.DebugEnabled())
					{
						PalDebugUtil.Debug("Unsupported node type to compare: " + xn.NodeType.ToString());
					}
					return 1;
			}
		}

		/// <summary>
		/// A simple node that repensent the item's order in custom list.
		/// </summary>
        private class CustomListSortedNode : FormulaCalcNodeArray
		{
            /// <summary>
            /// Holds only a custom-list position. Compare handles it in its Array case, and every
            /// cell-value view of it is null or empty.
            /// </summary>
            readonly int _order;
            internal CustomListSortedNode(int order)
                : base(RefMode.Value, FormulaNodeType.Null, false)
			{
                _order = order;
			}

			internal int Order
			{
                get { return _order; }
			}

			public override object NodeValue
			{
                get { return FormulaCalcNodeNull.Instance; }
			}

			public override int RowCount
			{
                get { return 1; }
			}

			public override int ColumnCount
			{
                get { return 1; }
			}

			public override IFormulaCalcNode DefaultValue
			{
                get { return FormulaCalcNodeNull.Instance; }
			}

			public override IFormulaCalcNode GetItem(int row, int col)
			{
                return FormulaCalcNodeNull.Instance;
			}

			public override FormulaCalcNodeArray DeriveInstance(int rowOffset, int rowCount, int colOffset, int colCount)
			{
				return this;
			}

			internal override IFormulaCalcNode ItemInSourceToCalcNode(int row, int col)
			{
				return this;
			}

			internal override IFormulaTreeNode ItemInSourceToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
			{
				return FormulaTreeNodeMiss.Instance;
			}
			
			internal override object ItemInSourceToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
			{
				return null;
			}

			internal override void ItemInSourceToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				//do nothing.
			}

			protected override object BuildArray(IArrayOutputBuilder builder)
			{
				builder.InitProcess(1);
				builder.ProcessDefaultRow(0, 1, 1);
				return builder.FinishProcess();
			}

			public override string ToString()
			{		
				return "Order-" + PalFormatter.IntToStr(_order);
			}
		}
	}
}
