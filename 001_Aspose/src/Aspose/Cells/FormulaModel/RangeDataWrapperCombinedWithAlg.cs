/*
 * Presents an inner wrapper's items transformed one by one by an ICombinedAlgorithmSingle.
 * Positioning and shape pass through to the inner wrapper, while values are mapped through
 * BuildItem on the way out. Cells the inner wrapper reports as default all map to one lazily
 * computed object held in _defaultValue, which IsDefault compares by reference. The current item
 * is built once per position and kept in _value until the next move. Copies, slices and reordered
 * views come from the private constructor, which copies the algorithm.
 */
using System;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.CommonInterface;


namespace Aspose.Cells.FormulaModel
{
    class RangeDataWrapperCombinedWithAlg : RangeDataWrapperWrapper
    {
        protected const int MASK_LASTDEFINED3 = 0x40;

        /// <summary>
        /// Kept from construction, handed to every copy made through the private constructor, and
        /// used there to copy the algorithm.
        /// </summary>
        private readonly FormulaCalcRelInfo _relInfo;

        private readonly ICombinedAlgorithmSingle _algorithm;

        /// <summary>
        /// Computed default for the inner wrapper's default cells; null until first needed. It is
        /// built once and reused, so IsDefault can recognize it by reference.
        /// </summary>
        private IFormulaCalcNode _defaultValue;

        /// <summary>
        /// Item built from the inner wrapper's Current at the present position; null means it has
        /// not been built since the last move.
        /// </summary>
        private IFormulaCalcNode _value;

        public RangeDataWrapperCombinedWithAlg(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, ICombinedAlgorithmSingle algorithm, FormulaCalcRelInfo relInfo)
            : base(wrapper, refMode, baseType)
        {
            _relInfo = relInfo;
            _algorithm = algorithm;
        }
        /// <summary>
        /// Takes relInfo from the source and a copy of its algorithm; _defaultValue and _value
        /// start null, and each caller decides what to carry over.
        /// </summary>
        private RangeDataWrapperCombinedWithAlg(RangeDataWrapperCombinedWithAlg source, IRangeDataWrapperFormulaNode wrapper)
            : base(wrapper)
        {
            _relInfo = source._relInfo;
            _algorithm = (ICombinedAlgorithmSingle)source._algorithm.GetCopy(_relInfo);
        }

        internal ICombinedAlgorithmSingle Algorithm
        {
            get { return _algorithm; }
        }

        /// <summary>
        /// sameData is not consulted; every new instance gets its own algorithm copy.
        /// </summary>
        protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
        {
            return new RangeDataWrapperCombinedWithAlg(this, source);
        }

        /// <summary>
        /// Both GetCopy overloads keep the position, so they carry over both the default and the
        /// current item.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            RangeDataWrapperCombinedWithAlg dest = new RangeDataWrapperCombinedWithAlg(this, _wrapper.GetCopy(_relInfo));
            dest._defaultValue = _defaultValue;
            dest._value = _value;
            return dest;
        }
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            RangeDataWrapperCombinedWithAlg dest = new RangeDataWrapperCombinedWithAlg(this, _wrapper.GetCopy(relInfo));
            dest._defaultValue = _defaultValue;
            dest._value = _value;
            return dest;
        }

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // Transpose and Reverse carry over only the default, because the current item was
            // built for a position in the old order.
            RangeDataWrapperCombinedWithAlg snapshot = new RangeDataWrapperCombinedWithAlg(this, _wrapper.Transpose());
            snapshot._defaultValue = _defaultValue;
            return snapshot;
        }
        public override IRangeDataWrapperFormulaNode Reverse()
        {
            RangeDataWrapperCombinedWithAlg snapshot = new RangeDataWrapperCombinedWithAlg(this, _wrapper.Reverse());
            snapshot._defaultValue = _defaultValue;
            return snapshot;
        }

        /// <summary>
        /// An inner default item is turned into the shared default once (CalcDefault with false,
        /// then Cache(false)), and that same object is returned for every default cell. Other items
        /// pass through BuildItem on each call without being kept.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int column)
        {
            IFormulaCalcNode item = _wrapper.GetValue(row, column);
            if (_wrapper.IsDefault(item))
            {
                if (_defaultValue == null)
                {
                    _defaultValue = _algorithm.CalcDefault(item, false);
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
            else return _algorithm.BuildItem(item);
        }

        /// <summary>
        /// Same mapping as GetValue, addressed by sequence index.
        /// </summary>
        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            IFormulaCalcNode item = _wrapper.GetValueBySequence(dataIndex);
            if (_wrapper.IsDefault(item))
            {
                if (_defaultValue == null)
                {
                    _defaultValue = _algorithm.CalcDefault(item, false);
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
            else return _algorithm.BuildItem(item);
        }

        public override bool MoveTo(int row, int col)
        {
            // Every move drops _value so Current rebuilds from the inner wrapper's new position.
            _value = null;
            return _wrapper.MoveTo(row, col);
        }

        public override bool MoveToSequence(int dataIndex)
        {
            _value = null;
            return _wrapper.MoveToSequence(dataIndex);
        }

        public override bool MoveNext()
        {
            _value = null;
            return _wrapper.MoveNext();
        }

        /// <summary>
        /// Builds the item from the inner Current at most once per position.
        /// </summary>
        public override IFormulaCalcNode Current
        {
            get
            {
                if (_value != null) return _value;
                _value = _algorithm.BuildItem(_wrapper.Current);
                return _value;
            }
        }

        /// <summary>
        /// Itself when already a single row. A single column gives the transformed cell as a
        /// RangeDataWrapperSingle. Otherwise the inner row slice is wrapped with a copy of the
        /// algorithm.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if (_wrapper.SingleRow)
            {
                return this;
            }
            else if (_wrapper.SingleColumn)
            {
                return new RangeDataWrapperSingle(GetValue(row, 0), RefMode, BaseType, ContainsVariableItem);
            }
            else return new RangeDataWrapperCombinedWithAlg(this, _wrapper.GetSingleRow(row));
        }

        /// <summary>
        /// This instance only for a full-width single row whose mode and type pass IsOf. A single
        /// column gives its one cell. Otherwise the inner slice is wrapped and given the requested
        /// mode and type through Update.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_wrapper.SingleRow && colOffset == 0 && colCount == _wrapper.ColumnCount && IsOf(refMode, baseType))
            {
                return this;
            }
            else if (_wrapper.SingleColumn)
            {
                return new RangeDataWrapperSingle(GetValue(row, 0), refMode, baseType, ContainsVariableItem);
            }
            else
            {
                RangeDataWrapperCombinedWithAlg wrapper = new RangeDataWrapperCombinedWithAlg(this, _wrapper.GetSingleRow(row, colOffset, colCount));
                wrapper.Update(refMode, baseType);
                return wrapper;
            }
        }

        /// <summary>
        /// Mirror of GetSingleRow(int) for columns.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (_wrapper.SingleColumn)
            {
                return this;
            }
            else if (_wrapper.SingleRow)
            {
                return new RangeDataWrapperSingle(GetValue(0, column), RefMode, BaseType, ContainsVariableItem);
            }
            else return new RangeDataWrapperCombinedWithAlg(this, _wrapper.GetSingleColumn(column));
        }

        /// <summary>
        /// Mirror of the ranged GetSingleRow, with rows in place of columns.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_wrapper.SingleColumn && rowOffset == 0 && rowCount == _wrapper.RowCount && IsOf(refMode, baseType))
            {
                return this;
            }
            else if (_wrapper.SingleRow)
            {
                return new RangeDataWrapperSingle(GetValue(0, column), refMode, baseType, ContainsVariableItem);
            }
            else
            {
                RangeDataWrapperCombinedWithAlg wrapper = new RangeDataWrapperCombinedWithAlg(this, _wrapper.GetSingleColumn(column, rowOffset, rowCount));
                wrapper.Update(refMode, baseType);
                return wrapper;
            }
        }
        /// <summary>
        /// Returns itself when the inner wrapper is a single value or has no enumerable row.
        /// Otherwise the cache is 1D for a single row or column and 2D otherwise, is seeded with
        /// _defaultValue and built from this instance. The wrapped node is a copy made for relInfo.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            if (_wrapper.Single || _wrapper.MaxEnumerableRowIndex < 0)
            {
                return this;
            }
            IWrapperValueCache cache;
            if (_wrapper.SingleRow || _wrapper.SingleColumn)
            {
                cache = new WrapperValueCache1D(this, _defaultValue);
            }
            else
            {
                cache = new WrapperValueCache2D(this, _defaultValue);
            }
            return new RangeDataWrapperCombinedWithCache(GetCopy(relInfo), cache, relInfo);
        }
        #region IRangeDataWrapperFormulaNode 成员

        /// <summary>
        /// Lazily computes the shared default from the inner DefaultValue and marks it with
        /// Cache(false).
        /// </summary>
        public override IFormulaCalcNode DefaultValue
        {
            get
            {
                if (_defaultValue == null)
                {
                    _defaultValue = _algorithm.CalcDefault(_wrapper.DefaultValue, false);
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
        }

        /// <summary>
        /// Variant that passes true to CalcDefault. It returns null without storing anything when
        /// the inner value or CalcDefault yields null, so a later call tries again.
        /// </summary>
        public override IFormulaCalcNode DefaultValueWithoutRecursion
        {
            get
            {
                if (_defaultValue != null)
                {
                    return _defaultValue;
                }
                IFormulaCalcNode item = _wrapper.DefaultValueWithoutRecursion;
                if (item == null)
                {
                    return null;
                }
                _defaultValue = _algorithm.CalcDefault(item, true);
                if (_defaultValue != null)
                {
                    _defaultValue.Cache(false);
                }
                return _defaultValue;
            }
        }

        /// <summary>
        /// Reference comparison: only the object this wrapper handed out as its default matches.
        /// </summary>
        public override bool IsDefault(IFormulaCalcNode value)
        {
            return value == _defaultValue;
        }

        #endregion
        /// <summary>
        /// Raw mode holds only when both the algorithm and the inner wrapper are raw; the setter
        /// pushes the value to both.
        /// </summary>
        public override bool RawValueMode
        {
            get
            {
                if (!_algorithm.RawValueMode)
                {
                    return false;
                }
                return _wrapper.RawValueMode;
            }
            set
            {
                _algorithm.RawValueMode = value;
                _wrapper.RawValueMode = value;
            }
        }

        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            // After base.Shift, the algorithm is shifted with the same relInfo.
            base.Shift(relInfo);
            _algorithm.Shift(relInfo);
        }

        public override bool CacheItemPreference
        {
            get { return true; }
        }
    }
}
