/*
 * Concatenates several child wrappers into one sequence laid out as a single row, or as a single
 * column when the vertical flag is set. _listCount holds running totals of the children's
 * DataCount. Each lookup by index finds its child through the first total that exceeds the index,
 * then subtracts the previous total. Iteration walks the children in order through their own
 * cursors, with _index naming the active child. MoveNext returns false until ResetIterator or
 * MoveToSequence selects a child. The enumerable edges are computed lazily from the children and
 * cached.
 */
using System;
using System.Collections;

namespace Aspose.Cells.FormulaModel
{
    class RangeDataWrapperList : RangeDataWrapperAbstract
    {
        protected const int MASK_VERTICAL = 1 << 7;
        protected const int MASK_LASTDEFINED2 = 1 << 7;

		private readonly IRangeDataWrapperFormulaNode[] _list; 
        /// <summary>
        /// Running totals of the children's DataCount. Sizes 3, 0 and 4 give 3, 3, 7, so the last
        /// entry is the whole length and a zero-sized child covers no index of its own.
        /// </summary>
        private readonly int[] _listCount;

        /// <summary>
        /// The child at _index, meaningful only while _index is non-negative.
        /// </summary>
        private IRangeDataWrapperFormulaNode _cur;

        /// <summary>
        /// -2 means the edges have not been computed yet, and -1, set by InitEdge, means no child
        /// has an enumerable item.
        /// </summary>
        private int _maxEnumerableIndex = -2;

        private int _minEnumerableIndex = -2;

        /// <summary>
        /// -1 before the first ResetIterator or MoveToSequence and after MoveNext runs past the
        /// last child. Current and the index properties then return null or -1.
        /// </summary>
        private int _index = -1;
		/// <summary>
		/// Keeps the list array as passed and builds the running totals from it.
		/// </summary>
		public RangeDataWrapperList(RefMode refMode, FormulaNodeType baseType,IRangeDataWrapperFormulaNode[] list, bool vertical)
            : base(refMode, baseType)
		{
			_list = list;
            _listCount = new int[_list.Length];
            if (vertical)
            {
                _options |= MASK_VERTICAL;
            }
            int count = 0;
            for (int i = 0; i < _list.Length; i++)
            {
                count += list[i].DataCount;
                _listCount[i] = count;
            }
		}
        /// <summary>
        /// Flattens the operand tree into its leaf wrappers from left to right, then builds the
        /// running totals the same way as the array constructor.
        /// </summary>
        public RangeDataWrapperList(RefMode refMode, FormulaNodeType baseType,
            FormulaCalcNodeOperatorTwo list, FormulaCalcRelInfo relInfo, bool isRef)
            : base(refMode, baseType)
        {
            ArrayList tmp = new ArrayList();
            AddWrapper(list.Left, relInfo, tmp, isRef);
            AddWrapper(list.Right, relInfo, tmp, isRef);
            int count = 0;
            _list = new IRangeDataWrapperFormulaNode[tmp.Count];
            _listCount = new int[_list.Length];
            for (int i = 0; i < _list.Length; i++)
            {
                _list[i] = (IRangeDataWrapperFormulaNode)tmp[i];
                count += _list[i].DataCount;
                _listCount[i] = count;
            }
        }

        /// <summary>
        /// Each child is copied, using relInfo when it is given, while the _listCount array is
        /// shared with the source. The cursor and cached edges carry over, and _cur is rebound to
        /// the copied child so iteration resumes on the copy.
        /// </summary>
        private RangeDataWrapperList(RangeDataWrapperList source, FormulaCalcRelInfo relInfo)
            : base(source._options)
        {
            _list = new IRangeDataWrapperFormulaNode[source._list.Length];
            if (relInfo == null)
            {
                for (int i = 0; i < _list.Length; i++)
                {
                    _list[i] = source._list[i].GetCopy();
                }
            }
            else
            {
                for (int i = 0; i < _list.Length; i++)
                {
                    _list[i] = source._list[i].GetCopy(relInfo);
                }
            }
            _listCount = source._listCount;
            _maxEnumerableIndex = source._maxEnumerableIndex;
            _minEnumerableIndex = source._minEnumerableIndex;
            _index = source._index;
            _cur = _index >= 0 ? _list[_index] : null;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperList(this, null);
        }
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperList(this, relInfo);
        }

        public override int RowCount
		{
            get { return (_options & MASK_VERTICAL) != 0 ? _listCount[_listCount.Length - 1] : 1; }
		}
		public override int ColumnCount
		{
            get { return (_options & MASK_VERTICAL) != 0 ? 1 : _listCount[_listCount.Length - 1];}
		}	
		public override int DataCount
		{
            get { return _listCount[_listCount.Length - 1];}
		}
		public override bool Single
		{
			get{return _listCount[_listCount.Length - 1] < 2;}
		}
		public override bool SingleRow
		{
            get { return (_options & MASK_VERTICAL) == 0 || _listCount[_listCount.Length - 1] < 2; }
		}
		public override bool SingleColumn
		{
            get { return (_options & MASK_VERTICAL) != 0 || _listCount[_listCount.Length - 1] < 2; }
		}
		/// <summary>
		/// Uses only row, as a position in the concatenated sequence. With totals 3, 3, 7 and row
		/// 5, the first total above 5 is 7, so child 2 gets offset 2, which a ColumnCount of 2
		/// splits into (1, 0). A lone child of one value is read at (0,0) directly, and a position
		/// past the end yields null.
		/// </summary>
		public override IFormulaCalcNode GetValue(int row, int column)
        {
            if (_listCount.Length == 1 && _listCount[0] == 1)
            {
                return _list[0].GetValue(0, 0);
            }
            for (int i = 0; i < _listCount.Length; i++)
            {
                if (row < _listCount[i])
                {
                    int tmpRow = i > 0 ? row - _listCount[i - 1] : row;
                    int columnCount = _list[i].ColumnCount;
                    return _list[i].GetValue(tmpRow / columnCount,tmpRow % columnCount );
                }
            }
            return null; 
		}
		/// <summary>
		/// Performs the same search by linear index and delegates to the child's sequence lookup.
		/// Index 3 with totals 3, 3, 7 skips the empty child and reads index 0 of child 2.
		/// </summary>
		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            if (_listCount.Length == 1 && _listCount[0] == 1)
            {
                return _list[0].GetValue(0, 0);
            }
            if (dataIndex < _listCount[0])
            {
				return _list[0].GetValueBySequence(dataIndex);
			}
			for(int i = 1; i < _listCount.Length; i++)
			{
                if (dataIndex < _listCount[i])
				{
                    return _list[i].GetValueBySequence(dataIndex - _listCount[i - 1]);
				}
			}
			return null;
		}
		public override void ResetIterator()
		{
            _index = 0;
            _cur = _list[0];
            _cur.ResetIterator();
		}
		/// <summary>
		/// Turns the pair into a linear index. In a row layout it is row + col, so (0,4) gives 4.
		/// In a column layout any col above 0 moves on to the next row.
		/// </summary>
		public override bool MoveTo(int row, int col)
		{
			if ((_options & MASK_VERTICAL) == 0) row += col; else if (col > 0) row++;
			return MoveToSequence(row);
		}
		/// <summary>
		/// Finds the child holding dataIndex and moves inside it. When that child has no enumerable
		/// item at or after the offset, alwaysMoved makes the loop reset each later child and take
		/// its first item instead. With totals 3, 3, 7 and dataIndex 1, a failed move in child 0
		/// falls through the empty child 1 to child 2. An index past the end moves nothing and
		/// returns false.
		/// </summary>
		public override bool MoveToSequence(int dataIndex)
        {
            bool alwaysMoved;
			if (dataIndex < _listCount[0])
			{
				_index = 0;
				_cur = _list[0];
				_cur.ResetIterator();
				if (_cur.MoveToSequence(dataIndex))
				{
					return true;
				}
				alwaysMoved = true;
			}
			else
			{
				alwaysMoved = false; 
			}

			for (int i = 1; i < _listCount.Length; i++)
			{
				if (alwaysMoved)
				{
					_index = i;
					_cur = _list[i];
					_cur.ResetIterator();
					if (_cur.MoveNext())
					{
                        return true;
                    }
                }
                else if (dataIndex < _listCount[i])
                {
                    _index = i;
                    _cur = _list[i];
                    _cur.ResetIterator();
                    if (_cur.MoveToSequence(dataIndex - _listCount[i - 1]))
                    {
						return true;
					}
					alwaysMoved = true;
				}
            }
            return false;
        }
		/// <summary>
		/// Advances the active child, and when that child is exhausted, resets and tries each
		/// following child in turn. Past the last child, _index returns to -1 so the state reads as
		/// finished.
		/// </summary>
		public override bool MoveNext()
		{
			if (_index < 0)
			{
				return false;
			}
            if (_cur.MoveNext())
            {
                return true;
            }
            ++_index;
            if (_index < _list.Length)
            {
                _cur = _list[_index];
                _cur.ResetIterator();
                if (_cur.MoveNext())
                {
                    return true;
                }
                do
                {
                    if (++_index >= _list.Length)
                    {
                        break;
                    }
                    _cur = _list[_index];
                    _cur.ResetIterator();
                    if (_cur.MoveNext())
                    {
                        return true;
                    }
                } while (true);
            }
            _index = -1;
            return false;
        }
		public override IFormulaCalcNode Current
		{
            get 
            {
                if (_index < 0)
                {
                    return null;
                }
                return _cur.Current;
            }
		}
		/// <summary>
		/// In the column layout the row is the child's starting total plus the child's own
		/// DataIndex. With totals 3, 3, 7 and child 2 at DataIndex 1, the row is 4. The row layout
		/// reports row 0.
		/// </summary>
		public override int RowIndex
		{
			get
			{
                if (_index < 0)
                {
                    return -1;
                }
                if ((_options & MASK_VERTICAL) == 0)
                {
                    return 0;
                }
                return _index > 0 ? _listCount[_index - 1] + _cur.DataIndex : _cur.DataIndex;
			}
		}
		/// <summary>
		/// Mirror of RowIndex: the row layout gives the offset position, and the column layout
		/// gives 0.
		/// </summary>
		public override int ColumnIndex
		{
			get
            {
                if (_index < 0)
                {
                    return -1;
                }
                if ((_options & MASK_VERTICAL) != 0)
                {
                    return 0;
                }
                return _index > 0 ? _listCount[_index - 1] + _cur.DataIndex : _cur.DataIndex; 
            }
		}
		public override int DataIndex
		{
			get
			{
                if (_index < 0)
                {
                    return -1;
                }
                return _index > 0 ? _listCount[_index - 1] + _cur.DataIndex : _cur.DataIndex;
			}
		} 
		/// <summary>
		/// A row layout is already one row. In a column layout, row is a position in the sequence,
		/// so the element there is wrapped on its own.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
            if ((_options & MASK_VERTICAL) == 0)
            {
                return this;
            }
			return new RangeDataWrapperSingle(GetValueBySequence(row), RefMode,BaseType, ContainsVariableItem);
		}
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
            if ((_options & MASK_VERTICAL) != 0)
            {
                return this;
            }
            return new RangeDataWrapperSingle(GetValueBySequence(column), RefMode,BaseType, ContainsVariableItem);
		}
		/// <summary>
		/// Idle only when every child is idle, and setting it writes the same value to each child.
		/// </summary>
		public override bool IsIdle
		{
			get 
			{
				for(int i =0 ; i < _list.Length; i ++)
				{
					if(!_list[i].IsIdle)
					{
						return false;
					}
				}
                return true;
			}
			set
			{
				for(int i = 0; i < _list.Length; i ++)
				{
                    _list[i].IsIdle = value;
				}
			}
		}
		/// <summary>
		/// True once InitEdge has replaced the -2 sentinel.
		/// </summary>
		public override bool EnumerableEdgeInited
		{
			get{return _maxEnumerableIndex > -2;}
		}	
		public override int MinEnumerableRowIndex
		{
			get{
                if (_minEnumerableIndex < -1)
                {
                    InitEdge();
                }
                return _minEnumerableIndex;
            }
		}
		public override int MinEnumerableDataIndex
		{	
			get{
                if (_minEnumerableIndex < -1)
                {
                    InitEdge();
                }
                return _minEnumerableIndex;}
		}

		public override int MaxEnumerableRowIndex
		{	
			get{
                if (_maxEnumerableIndex < -1) InitEdge();
                return _maxEnumerableIndex;}
		}	
		public override int MaxEnumerableDataIndex
		{	
			get{
                if (_maxEnumerableIndex < -1) InitEdge();
                return _maxEnumerableIndex;
            }
		}

		/// <summary>
		/// Reports the whole list as column 0 whenever anything is enumerable, in either layout.
		/// </summary>
		public override int MaxEnumerableColumnIndex
		{
			get{
                if (_maxEnumerableIndex < -1) InitEdge();
                return _maxEnumerableIndex < 0 ? -1 : 0;}
		}

		public override int MinEnumerableColumnIndex
		{
			get{
                if (_maxEnumerableIndex < -1) InitEdge();
                return _maxEnumerableIndex < 0 ? -1 : 0;
            }
		}
		/// <summary>
		/// The first child with an enumerable item sets the minimum, shifted by the totals before
		/// it. The maximum comes from the last later child that has one, or else from the same
		/// child. With totals 3, 3, 7, child 0 empty, child 1 spanning 0 to 2 and child 2 empty,
		/// the result is 3 to 5. When no child is enumerable, both are left at -1.
		/// </summary>
		private void InitEdge()
		{
			for(int i = 0; i < _list.Length; i++)
			{
                _minEnumerableIndex = _list[i].MinEnumerableDataIndex;
                if (_minEnumerableIndex > -1)
                {
					if(i > 0 )
					{
                        _minEnumerableIndex += _listCount[i - 1]; 
					}
					if(i < _list.Length - 1)
					{
						for(var j = _list.Length - 1; j > i; j--)
						{
                            _maxEnumerableIndex = _list[j].MaxEnumerableDataIndex;
                            if (_maxEnumerableIndex > -1)
                            {
                                _maxEnumerableIndex += _listCount[j - 1];
                                return;
							}
						}
					}
                    _maxEnumerableIndex = _list[i].MaxEnumerableDataIndex;
					if(i > 0)
					{
                        _maxEnumerableIndex += _listCount[i - 1];
					}
					return;
				}
			}
            _minEnumerableIndex = -1;
            _maxEnumerableIndex = -1;
        }

        /// <summary>
        /// Recurses through nested FT_OperatorTwo nodes, so a chain of them yields its leaves from
        /// left to right, and a null side adds nothing. Each leaf is wrapped as a reference or an
        /// array according to isRef, and ToDefaultNull is then applied.
        /// </summary>
        private void AddWrapper(IFormulaCalcNode child, FormulaCalcRelInfo relInfo, ArrayList al, bool isRef)
        {
            if (child != null)
            {
                if (child.TokenId == FormulaToken.FT_OperatorTwo)
                {
                    FormulaCalcNodeOperatorTwo tmp = (FormulaCalcNodeOperatorTwo)child;
                    AddWrapper(tmp.Left, relInfo, al, isRef);
                    AddWrapper(tmp.Right, relInfo, al, isRef);
                }
                else
                {
                    al.Add(RangeDataWrapperDefaultNull.ToDefaultNull(
                        child.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(
                        isRef ? RefMode.Reference : RefMode.Array)), relInfo));
                }
            }
        }
    }
}
