/*
 * Formula-calculation nodes for four kinds of operand: an array view over a range data wrapper, a
 * slice of a binary token stream, a double value, and a reference to a formula cell. The array
 * node forwards sizing, item access and slicing to its wrapper, and streams the wrapper's sparse
 * items into an output builder, filling gaps with defaults. The binary node keeps a byte slice and
 * stores its resolved value in a values cache. The double node turns itself into text, choosing a
 * fixed-point or exponent layout from a 15-digit scientific string. The cell node calculates the
 * referenced formula cell when asked for its value and records circular references it finds.
 */
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Array node whose data lives in an IRangeDataWrapperFormulaNode; size, items and slices are
    /// read from the wrapper on demand rather than copied.
    /// </summary>
    class FormulaCalcNodeArrayWrapper : FormulaCalcNodeArray
    {
        private readonly IRangeDataWrapperFormulaNode _wrapper;

        /// <summary>
        /// A wrapper that reports Single is unwrapped to its one element, so callers get a plain
        /// value node instead of a 1x1 array.
        /// </summary>
        public static IFormulaCalcNode ToCalcNode(IRangeDataWrapperFormulaNode wrapper)
        {
            return wrapper.Single ? wrapper.GetValue(0, 0) : new FormulaCalcNodeArrayWrapper(wrapper);
        }

        /// <summary>
        /// The base type gets the wrapper's reference mode and base type; the wrapper must be
        /// non-null because every member reads through it.
        /// </summary>
        public FormulaCalcNodeArrayWrapper(IRangeDataWrapperFormulaNode wrapper) : base(wrapper.RefMode, wrapper.BaseType, false)
        {
            _wrapper = wrapper;
        }

        public override int RowCount
        {
            get { return _wrapper.RowCount; }
        }

        public override int ColumnCount
        {
            get { return _wrapper.ColumnCount; }
        }

        public override IFormulaCalcNode DefaultValue
        {
            get { return _wrapper.DefaultValue; }
        }

        /// <summary>
        /// The wrapper object itself is exposed as the value, which EqualsValue uses for identity
        /// comparison.
        /// </summary>
        public override object NodeValue
        {
            get { return _wrapper; }
        }

        public override RefMode RetMode
        {
            get { return _wrapper.RefMode; }
        }

        public override IFormulaCalcNode GetItem(int row, int col)
        {
            return _wrapper.GetValue(row, col);
        }

        /// <summary>
        /// Returns a sub-array, picking the cheapest representation for the requested window of
        /// rowCount by colCount starting at the given offsets.
        /// </summary>
        public override FormulaCalcNodeArray DeriveInstance(int rowOffset, int rowCount, int colOffset, int colCount)
        {
            // A window covering the whole wrapper needs no new node.
            if (rowOffset == 0 && colOffset == 0 && colCount == _wrapper.ColumnCount && rowCount == _wrapper.RowCount)
            {
                return this;
            }

            // The window lies fully outside the rows or columns the wrapper can enumerate, so it
            // holds only defaults. Example: with enumerable rows 3 to 6, rowOffset 0 and rowCount
            // 3 give 0+3 <= 3, so the window ends before the first enumerable row.
            if (rowOffset + rowCount <= _wrapper.MinEnumerableRowIndex || rowOffset > _wrapper.MaxEnumerableRowIndex ||
                colOffset + colCount <= _wrapper.MinEnumerableColumnIndex || colOffset > _wrapper.MaxEnumerableColumnIndex)
            {
                // Empty array of the requested size whose every item is the wrapper's default
                // value.
                return new FormulaCalcNodeArrayEmpty(_wrapper.DefaultValue, rowCount,  colCount, RefMode, BaseType, false);
            }
            // A 1x1 window becomes an empty-array node holding the single item; a one-row window
            // uses the wrapper's row view.
            if (rowCount == 1)
            {
                return colCount == 1
                    ? new FormulaCalcNodeArrayEmpty(_wrapper.GetValue(rowOffset, colOffset), 1, 1, RefMode, BaseType, false)
                    : new FormulaCalcNodeArrayWrapper(_wrapper.GetSingleRow(rowOffset, colOffset, colCount));
            }
            if (colCount == 1)
            {
                // Single-column window; GetSingleColumn takes the column first, then the starting
                // row and row count.
                return new FormulaCalcNodeArrayWrapper(_wrapper.GetSingleColumn(colOffset, rowOffset, rowCount));
            }
            // General case: a rectangular sub-wrapper, itself wrapped again so further slicing
            // follows the same rules.
            return new FormulaCalcNodeArrayWrapper(_wrapper.Sub(rowOffset, colOffset, rowCount, colCount));
        }

        /// <summary>
        /// All four ItemInSource methods resolve the item at (row, col) through the wrapper, then
        /// convert that one node to a value, tree node, custom-function parameter or text.
        /// </summary>
        internal override IFormulaCalcNode ItemInSourceToCalcNode(int row, int col)
        {
            return _wrapper.GetValue(row, col);
        }

        internal override IFormulaTreeNode ItemInSourceToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return _wrapper.GetValue(row, col).ToFormulaTreeNode(relInfo);

        }

        internal override object ItemInSourceToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            return _wrapper.GetValue(row, col).ToCustomFunctionParam(relInfo);

        }

        internal override void ItemInSourceToString(int row, int col, System.Text.StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _wrapper.GetValue(row, col).ToString(sb, relInfo);

        }

        /// <summary>
        /// Streams the wrapper's sparse items into the builder in row-major order. rIndex and
        /// cIndex track the next cell not yet handed to the builder; gaps before each enumerated
        /// item are sent as defaults. Any builder step that returns false stops the row or the
        /// whole build. Example, 3x3 with items at (0,1) and (2,0): InitRowProcess(0),
        /// ProcessDefault(0,1), ProcessItem(1); then ProcessDefault(2,3) ends row 0,
        /// ProcessDefaultRow(1,2) covers row 1, InitRowProcess(2), ProcessItem(0); after the loop
        /// ProcessDefault(1,3) finishes row 2.
        /// </summary>
        protected override object BuildArray(IArrayOutputBuilder builder)
        {
            // The builder is told the total row count before any row or item is sent.
            builder.InitProcess(_wrapper.RowCount);
            int colCount = _wrapper.ColumnCount;
            int rIndex = 0, cIndex = 0;
            // The iterator is rewound so the walk always starts from the first stored item,
            // whatever an earlier caller left it at.
            _wrapper.ResetIterator();
            while (_wrapper.MoveNext())
            {
                // The logic relies on the iterator yielding positions in ascending row, then
                // column order; a position behind rIndex and cIndex would be handed to the builder
                // out of place.
                int nr = _wrapper.RowIndex;
                int nc = _wrapper.ColumnIndex;
                // The next item lies on a later row, so the current partial row and any wholly
                // missing rows must be filled first.
                if (rIndex < nr)
                {
                    // A row is partly written: its remaining columns get defaults, then rows
                    // strictly between it and nr get default rows.
                    if (cIndex > 0)
                    {
                        builder.ProcessDefault(cIndex, colCount);
                        rIndex++;
                        if (rIndex < nr)
                        {
                            // A false result from ProcessDefaultRow ends the build at once with
                            // whatever the builder has so far.
                            if (!builder.ProcessDefaultRow(rIndex, nr, colCount))
                                return builder.FinishProcess();
                            rIndex = nr;
                        }
                    }
                    else
                    {
                        if (!builder.ProcessDefaultRow(rIndex, nr, colCount))
                            return builder.FinishProcess();
                        rIndex = nr;
                    }

                    cIndex = 0;
                }
                // Every row that receives items is opened with InitRowProcess once, when its first
                // column is reached; false ends the whole build.
                if (cIndex == 0 && !builder.InitRowProcess(nr, colCount))
                {
                    return builder.FinishProcess();
                }
                // Columns skipped before this item in the same row get default values first.
                if (cIndex < nc)
                {
                    // The builder rejected the defaults for this row, so the rest of the row is
                    // abandoned and the next row starts from column 0.
                    if (!builder.ProcessDefault(cIndex, nc))
                    {
                        rIndex++;
                        cIndex = 0;
                        // Moving the iterator to the row's last column makes the next MoveNext
                        // land on a following row; at the last column already no move is needed.
                        // If MoveTo fails the loop stops and the trailing fill below handles the
                        // remaining rows.
                        if (nc < colCount - 1)
                        {
                            if (!_wrapper.MoveTo(nr, colCount - 1))
                                break;
                        }
                        continue;
                    }
                    cIndex = nc;
                }
                // Same row-abandoning logic as above when the builder rejects the item itself.
                if (!builder.ProcessItem(cIndex, _wrapper.Current))
                {
                    rIndex++;
                    cIndex = 0;
                    if (nc < colCount - 1)
                    {
                        if (!_wrapper.MoveTo(nr, colCount - 1))
                            break;
                    }
                }
                else
                {
                    cIndex++;
                    // Reaching the last column closes the row so the next item starts a fresh row.
                    if (cIndex == colCount)
                    {
                        rIndex++;
                        cIndex = 0;
                    }
                }
            }
            // Items ran out before the last row: the open row is completed with defaults and every
            // remaining row is sent as a default row, so the builder always sees RowCount rows
            // unless it stopped early.
            if (rIndex < _wrapper.RowCount)
            {
                if (cIndex > 0)
                {
                    builder.ProcessDefault(cIndex, colCount);
                    rIndex++;
                    if (rIndex < _wrapper.RowCount)
                    {
                        builder.ProcessDefaultRow(rIndex, _wrapper.RowCount, colCount);
                    }
                }
                else
                {
                    builder.ProcessDefaultRow(rIndex, _wrapper.RowCount, colCount);
                }
            }
            return builder.FinishProcess();
        }

        /// <summary>
        /// Single-valued wrappers and array-wrap mode report no volatility; a multi-cell wrapper is
        /// marked for recalculation.
        /// </summary>
        public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
        {
            return _wrapper.Single || RangeDataWrapperUtil.IsArrayWrapMode(options) ? NodeValueVolatileType.None : NodeValueVolatileType.Calculate;
        }

        /// <summary>
        /// The single value is that of the top-left item, as in implicit intersection of a range
        /// with one cell.
        /// </summary>
        public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode v = _wrapper.GetValue(0, 0).GetSingleValue(relInfo);
            return v;
        }

        /// <summary>
        /// In array-wrap mode the whole array is wrapped as one array item; otherwise the caller
        /// gets a copy of the wrapper made for relInfo.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            return RangeDataWrapperUtil.IsArrayWrapMode(options) ? new RangeDataWrapperSingle(this, RefMode.Array, FormulaNodeType.Array, false) : _wrapper.GetCopy(relInfo);
        }

        /// <summary>
        /// Array-wrap mode treats the entire array as one value, so IsSingle, IsSingleRow and
        /// IsSingleColumn all report true there.
        /// </summary>
        public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
        {
            return _wrapper.Single || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }

        public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
        {
            return _wrapper.SingleRow || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }

        public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
        {
            return _wrapper.SingleColumn || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }

        /// <summary>
        /// DIMENSION_SINGLE in array-wrap mode; otherwise the dimension is built from the wrapper's
        /// row and column counts.
        /// </summary>
        public override long  GetDimension(FormulaCalcRelInfo relInfo, int options)
        {
            return RangeDataWrapperUtil.IsArrayWrapMode(options) ? DIMENSION_SINGLE : BuildDimension(_wrapper.RowCount, _wrapper.ColumnCount);
        } 

        /// <summary>
        /// rangeInfo is in/out: on entry it holds the requested row and column, on return the
        /// array's row and column counts.
        /// </summary>
        public override IFormulaCalcNode GetItem(int[] rangeInfo,FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                // In array-wrap mode the whole node is one item, so the reported size is 1x1 and
                // the node itself is returned.
                rangeInfo[0] = 1;
                rangeInfo[1] = 1;
                return this;
            }
            int row = rangeInfo[0];
            int col = rangeInfo[1];
            // Counts are written back before the index adjustment because the negative-index rule
            // below uses them.
            rangeInfo[0] = _wrapper.RowCount;
            rangeInfo[1] = _wrapper.ColumnCount;
            // Negative indices count from the end: row -1 in a 4-row array becomes 3.
            if (row < 0)
            {
                row += rangeInfo[0];
            }
            if (col < 0)
            {
                col += rangeInfo[1];
            }
            return _wrapper.GetValue(row, col);
        }

        /// <summary>
        /// rowInfo is in/out: the requested row goes in, the number of rows comes back.
        /// </summary>
        public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (_wrapper.SingleRow || RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                rowInfo[0] = 1;
                return this;
            }
            int row = rowInfo[0];
            rowInfo[0] = _wrapper.RowCount;
            if (row < 0)
            {
                row += rowInfo[0];
            }
            // For a single-column wrapper a row is one item, fetched by its sequence number and
            // returned as a 1x1 array.
            if (_wrapper.SingleColumn)
            {
                return new FormulaCalcNodeArrayEmpty(_wrapper.GetValueBySequence(row), 1, 1, RefMode, BaseType, false);
            }
            return new FormulaCalcNodeArrayWrapper(_wrapper.GetSingleRow(row));
        }

        /// <summary>
        /// Mirror of GetRow for columns: columnInfo carries the column index in and the column
        /// count out, with negative indices counted from the end.
        /// </summary>
        public override IFormulaCalcNode GetColumn(int[] columnInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (_wrapper.SingleColumn || RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                columnInfo[0] = 1;
                return this;
            }
            int column = columnInfo[0];
            columnInfo[0] = _wrapper.ColumnCount;
            if (column < 0)
            {
                column += columnInfo[0];
            }
            if (_wrapper.SingleRow)
            {
                return new FormulaCalcNodeArrayEmpty(_wrapper.GetValueBySequence(column), 1, 1, RefMode, BaseType, false);
            }
            return new FormulaCalcNodeArrayWrapper(_wrapper.GetSingleColumn(column));
        }

        /// <summary>
        /// NodeValue is typed object, so this is reference equality on the wrapper objects; two
        /// nodes over the same wrapper compare equal, equal contents in different wrappers do not.
        /// </summary>
        public override bool EqualsValue(IFormulaCalcNode another)
        {
            return NodeValue == another.NodeValue;
        }

        public override IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
        {
            return EqualsValue(toFind) ? this : null;
        }
    }
    /// <summary>
    /// Node for one token of a binary formula, kept as a position and length in the shared token
    /// array; its resolved value is stored in a FormulaNodeValuesCache.
    /// </summary>
    class FormulaCalcNodeBinary : FormulaCalcNodeAbstract
    {
        /// <summary>
        /// Created lazily by Cache or GetSingleValue; its CalculatedValue holds the resolved
        /// result.
        /// </summary>
        protected FormulaNodeValuesCache _cachedValue;
        /// <summary>
        /// The whole formula byte array; this node's token occupies _length bytes starting at
        /// _tokenPos.
        /// </summary>
        protected byte[] _formula;
        protected int _tokenPos;
        protected int _length;
        public FormulaCalcNodeBinary(byte[] formula, int tokenPos, int length)
        {
            _formula = formula;
            _tokenPos = tokenPos;
            _length = length;
        }

        internal int TokenPosition
        {
            get { return _tokenPos; }
        }

        /// <summary>
        /// Offset is relative to the token start, so GetByte(0) equals TokenId.
        /// </summary>
        internal byte GetByte(int offset)
        {
            return _formula[_tokenPos + offset];
        }

        /// <summary>
        /// Only creates an empty cache; the recursive flag is ignored because this node has no
        /// children.
        /// </summary>
        public override void Cache(bool recursive)
        {
            if (_cachedValue == null)
            {
                _cachedValue = new FormulaNodeValuesCache();
            }
        }

        /// <summary>
        /// Returns true when nothing is cached yet; otherwise the cached result decides whether it
        /// needs updating.
        /// </summary>
        public override bool UpdateCache(FormulaCalcRelInfo relInfo, int flag)
        {
            return _cachedValue == null || _cachedValue.CalculatedValue == null || _cachedValue.CalculatedValue.UpdateCache(relInfo, flag);
        }

        public override FormulaNodeValuesCache ValuesCache
        {
            get
            {
                return _cachedValue;
            }
            set
            {
                _cachedValue = value;
            }
        }

        public override FormulaNodeType NodeType
        {
            get { return FormulaNodeType.Binary; }
        }

        public override object NodeValue
        {
            get { return _formula; }
        }

        /// <summary>
        /// If the single value were this node itself, the value-error text is passed instead of
        /// recursing into the same conversion.
        /// </summary>
        public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode v = this.GetSingleValue(relInfo);
            return (v == this) ? FormulaNodeError.ValueInstance.ErrorString : v.ToCustomFunctionParam(relInfo);
        }


        /// <summary>
        /// The tree node is rebuilt from the same bytes, so it carries the exact token.
        /// </summary>
        public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
        {
            return FormulaTreeNodeBinary.CreateInstance(_formula, _tokenPos, _length);
        }

        public override byte TokenId
        {
            get { return _formula[_tokenPos]; }
        }

        public override bool SimpleValue
        {
            get { return false; }
        }

        /// <summary>
        /// Always asks for recursive calculation, since the value can only be resolved at
        /// calculation time.
        /// </summary>
        public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
        {
            return true;
        }

        /// <summary>
        /// Resolves the token once per cache: a stored CalculatedValue is returned directly,
        /// otherwise the result computed below is stored for later calls.
        /// </summary>
        public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
        {
            if (_cachedValue != null)
            {
                if (_cachedValue.CalculatedValue != null)
                {
                    return _cachedValue.CalculatedValue;
                }
            }
            else
            {
                // A missing cache is created here so the computed value can be kept.
                _cachedValue = new FormulaNodeValuesCache();
            }
            // Only the token whose first two bytes are 0x18, 0x07 is resolved to a cell; every
            // other token resolves to the null node.
            if (_formula[_tokenPos] == 0x18 && _formula[_tokenPos + 1] == 0x07)
            {
                // Bytes 2 and 3 of the token are read as an unsigned 16-bit row and byte 4 as a
                // column.
                int r = System.BitConverter.ToUInt16(_formula, _tokenPos + 2);
                // The cell is taken only when the stored row is below the base row; the lookup
                // uses relInfo.BaseRow as its row and the stored byte as its column.
                if (r < relInfo.BaseRow)
                {
                    _cachedValue.CalculatedValue = FormulaNodeValueUtil.GetCellNode(relInfo.Cells, relInfo.BaseRow,
                        _formula[_tokenPos + 4] & 0xFF, false, relInfo);
                    return _cachedValue.CalculatedValue;
                }
            }
            // Unresolvable tokens cache the null node, so later calls return it without decoding
            // the bytes again.
            _cachedValue.CalculatedValue = FormulaCalcNodeNull.Instance;
            return FormulaCalcNodeNull.Instance;
        }

        /// <summary>
        /// Writes text only for tokens whose first byte is 0x18; any other token appends nothing.
        /// </summary>
        public override void ToString(System.Text.StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            if (_formula[_tokenPos] == 0x18)
            {
                switch (_formula[_tokenPos + 1])
                {
                    // For sub-type 0x1d a 32-bit id at offset 2 is rendered by the owner, when the
                    // owner is a pivot calculated item or a pivot cache.
                    case 0x1d:
                        if (relInfo != null)
                        {
                            if (relInfo.OwnerType == FormulaOwnerType.PivotItem)
                            {
                                int id = System.BitConverter.ToInt32(_formula, _tokenPos + 2);
                                ((Pivot.PivotCalculatedItem)relInfo.Owner).ToSxNameFormula(sb, id, false);
                                return;
                            }
                            if (relInfo.OwnerType == FormulaOwnerType.PivotCache)
                            {
                                int id = System.BitConverter.ToInt32(_formula, _tokenPos + 2);
                                ((Pivot.PivotCache)relInfo.Owner).ToSxNameFormula(sb, id);
                                return;
                            }
                        }
                        break;
                    // For sub-type 0x07 the row at offset 2 and column at offset 4 locate a cell;
                    // only a string cell value is written out.
                    case 0x07:
                        if (relInfo != null)
                        {
                            // CheckCell is used to find the cell; when it returns null the token
                            // falls through to the error text.
                            Cell cell = relInfo.Sheet.Cells.CheckCell(System.BitConverter.ToUInt16(_formula, _tokenPos + 2),
                                _formula[_tokenPos + 4] & 0xFF);
                            if (cell != null)
                            {
                                object v = cell.Value;
                                if (v is string)
                                {
                                    sb.Append((string)v);
                                    return;
                                }
                            }
                        }
                        break;
                }
                // Every sub-type not handled above, and every failed lookup, produces the
                // reference error text.
                sb.Append("#REF!");
            }
        }

        /// <summary>
        /// Binary nodes are equal when their token bytes match, wherever they sit.
        /// </summary>
        public override bool EqualsValue(IFormulaCalcNode another)
        {
            if (another.NodeType != FormulaNodeType.Binary)
            {
                return false;
            }
            FormulaCalcNodeBinary bn = (FormulaCalcNodeBinary)another;
            if (_length != bn._length)
            {
                return false;
            }
            // Same array and same position means the same bytes, so the byte loop is skipped.
            if (_formula == bn._formula)
            {
                if (_tokenPos == bn._tokenPos)
                    return true;
            }
            for (int i = 0; i < _length; i++)
            {
                if (_formula[_tokenPos + i] != bn._formula[bn._tokenPos + i])
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Numeric value node wrapping one double; two shared instances cover 0 and 1.
    /// </summary>
    class FormulaCalcNodeDouble : FormulaCalcNodeAbstract
    {
        internal static readonly FormulaCalcNodeDouble VALUENODE_ZERO = new FormulaCalcNodeDouble(0);
        internal static readonly FormulaCalcNodeDouble VALUENODE_ONE = new FormulaCalcNodeDouble(1);


        private readonly double _value;

        public FormulaCalcNodeDouble(double value)
        {
            this._value = value;
        }

        public double DoubleValue
        {
            get { return _value; }
        }

        /// <summary>
        /// Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public int IntValue
        {
            get { return (int)_value; }
        }

        /// <summary>
        /// False for infinities and NaN, true for every finite value.
        /// </summary>
        public bool IsValid
        {
            get { return !(double.IsInfinity(_value) || double.IsNaN(_value));}
        }


        public bool IsZero
        {
            get
            {
                return _value == 0;
            }
        }

        /// <summary>
        /// True when truncating to int loses nothing, such as 3.0 but not 3.5.
        /// </summary>
        public bool IsInt
        {
            get { return (int) _value == _value; }
        }

        /// <summary>
        /// Unlike IsZero, treats any magnitude below 2.2250738585072014e-308 as zero, so tiny
        /// subnormal values count as zero too.
        /// </summary>
        public bool IsEqualZero()
        {
             return _value < 2.2250738585072014e-308 && _value > -2.2250738585072014e-308;
        }

        /// <summary>
        /// Returns 0, 1 or -1, using the same near-zero band as IsEqualZero.
        /// </summary>
        public int CompareToZero()
        {
              if (_value < 2.2250738585072014e-308 && _value > -2.2250738585072014e-308)
              {
                  return 0;
              }
            return _value > 0 ? 1 : -1;
        }


        /// <summary>
        /// Equality with 1 goes through CalcMath.IsEqual rather than ==, so the tolerance is
        /// whatever that helper applies.
        /// </summary>
        public int CompareToOne()
        {
            return CalcMath.IsEqual(_value, 1)  ? 0 : (_value > 1 ? 1 : -1);
        }

        /// <summary>
        /// Returns a new node; this one is left unchanged.
        /// </summary>
        public FormulaCalcNodeDouble To15Digits()
        {
            return new FormulaCalcNodeDouble(Aspose.Cells.Internal.Porting.PalDouble.ToExcelValue(_value));
        }

        public override FormulaNodeType NodeType
        {
            get { return FormulaNodeType.Double; }
        }

        public override object NodeValue
        {
            get { return _value; }
        }

        public override bool IsNumericNode
        {
            get { return true; }
        }

        public override byte TokenId
        {
            get
            {
                int v = (int)_value;
                // Integral values from 0 through 65535 report token 0x1e; fractions, negatives and
                // larger values report 0x1f.
                return (_value == v && v >= 0 && v <= 0xFFFF) ? (byte)0x1e : (byte)0x1f;
            }
        }

        public override FormulaCalcNodeDouble ToDoubleValue(FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type)
        {
            return this;
        }

        /// <summary>
        /// Builds the text from the scientific string es. expStart is the index of 'E'; expEnd is
        /// the mantissa length without a leading '-', so "1.25E-3" and "-1.25E-3" both give 4. A
        /// mantissa of three characters ending in '0', such as "5.0", is a single significant
        /// digit. After 'E' a negative exponent has '-' and then digits, while a positive one has
        /// its digits directly, as the checks below read them.
        /// </summary>
        public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo)
        {
            // Near-zero values, in the same band as IsEqualZero, map to the shared zero string.
            if ( _value < 2.2250738585072014e-308 && _value > -2.2250738585072014e-308)
            {
                return FormulaCalcNodeString.VALUENODE_ZERO;
            }
            string es = Aspose.Cells.Internal.Porting.PalFormatter.DoubleTo15DigitsE(_value);
            int expStart = es.IndexOf('E');
            int expEnd = expStart;
            if (es[0] == '-')
            {
                expEnd--;
            }
            // negative exp
            if (es[expStart+1] == '-')
            {
                // zero as exponent part
                if (es[expStart+2] == '0')
                {
                    // two zero in fraction part, remove them
                    if (expEnd == 3 && es[expStart-1] == '0')
                    {
                        // Exponent zero with a one-digit mantissa: "5.0E-0" would lose ".0" and
                        // give "5"; otherwise only the exponent part is cut.
                        return new FormulaCalcNodeString(es.Substring(0, expStart - 2));
                    }
                    else
                    {
                        return new FormulaCalcNodeString(es.Substring(0, expStart));
                    }
                }
                // single exp digits with 0 exp
                if (expEnd == 3 && es[expStart-1] == '0')
                {
                    // one exp digit
                    if (expStart+3 == es.Length)
                    {
                        // One significant digit and a one-digit negative exponent give a plain
                        // decimal. Example: "5.0E-3" gives a 5-character array "0", separator,
                        // "0", "0", "5", that is 0.005; a negative value gets a leading '-'.
                        char[] chs ;
                        if (es[0] == '-')
                        {
                            chs = new char[(es[expStart+2]-'0')+3];
                            chs[0] = '-';
                            chs[1] = '0';
                            chs[2] = relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
                            // abs value, only one character
                            chs[chs.Length-1] = es[1] ;
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, 3, chs.Length - 1, '0');
                        }
                        else                          
                        {
                            chs = new char[(es[expStart+2]-'0')+2];
                            chs[chs.Length-1] = es[0] ;
                            chs[0] = '0';
                            chs[1] = relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, 2, chs.Length-1, '0');
                        }
                        return new FormulaCalcNodeString(new string(chs));
                    }
                    // 2 chars for exponents
                    if ((expStart+4) == es.Length && es[expStart+2] == '1' && es[expStart+3] < '9')
                    {
                        // Same layout for exponents 10 through 18: "5.0E-12" gives "0." followed
                        // by eleven zeros and 5.
                        char[] chs;
                        if (es[0] == '-')
                        {
                            chs = new char[(es[expStart+3]-'0'+10)+3];
                            chs[0] = '-';
                            chs[1] = '0';
                            chs[2] = relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
                            // abs value, only one character
                            chs[chs.Length-1] = es[1] ;
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, 3, chs.Length - 1, '0');
                        }
                        else                          
                        {
                            chs = new char[(es[expStart+3]-'0'+10)+2];
                            chs[chs.Length-1] = es[0] ;
                            chs[0] = '0';
                            chs[1] = relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, 2, chs.Length - 1, '0');
                        }
                        return new FormulaCalcNodeString(new string(chs));
                    }
                    // One-digit mantissa with a larger exponent: the ".0" before 'E' is dropped,
                    // so "5.0E-25" becomes "5E-25".
                    if (relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator == '.')
                    {
                        return new FormulaCalcNodeString(es.Remove(expStart-2,2));
                    }
                    else
                    {
                        return new FormulaCalcNodeString(es.Remove(expStart-2,2).Replace('.', relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
                    }
                }
                // single exp digit
                if ((expStart+3) == es.Length)
                {
                    // Multi-digit mantissa with a one-digit negative exponent: plain decimal while
                    // exponent plus mantissa length stays below 21. Example: "1.25E-3" gives 3 + 4
                    // = 7, so the result is "0.00125".
                    if (es[expStart+2]-'0'+expEnd < 21)
                    {
                        return new FormulaCalcNodeString(GetNegExpDigitsString(es[expStart+2]-'0', es, expEnd - 1, relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
                    }
                    else
                    {
                        // Longer results stay in exponent form with the locale separator and a
                        // two-digit exponent: "1.23456789012345E-9" becomes "1" + separator +
                        // "23456789012345E-09".
                        char[] chs = new char[es.Length+1];
                        int fraction = ((expStart-expEnd+1));
                        es.CopyTo(0, chs, 0, fraction);
                        chs[fraction++] = relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
                        es.CopyTo(fraction, chs, fraction, expEnd);
                        chs[expStart+2] = '0';
                        chs[expStart+3] = es[expStart+2];
                        return new FormulaCalcNodeString(new string(chs));
                    }
                }
                // two exp digits
                if (expEnd < 11 && (expStart+4)==es.Length && es[expStart+2] == '1' && (es[expStart+3]-'0') < (11-expEnd) )
                {
                    // Negative exponents 10 to 19 become plain decimals only for short mantissas;
                    // "1.25E-12" gives "0." + eleven zeros + "125".
                    return new FormulaCalcNodeString(GetNegExpDigitsString(es[expStart+3]-'0'+10, es, expEnd - 1, relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
                }
                else
                {
                    // Everything else keeps the scientific form, with '.' swapped for the locale
                    // separator when it differs.
                    if (relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator == '.')
                    {
                        return new FormulaCalcNodeString(es);
                    }
                    else
                    {
                        return new FormulaCalcNodeString(es.Replace('.', relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
                    }
                }
            }

            // From here on the exponent is positive, and its first digit sits right after 'E'.
            char norm = es[expStart+1];
            // normal exp
            if (norm == '0')
            {                                                                                   
                // Exponent zero: the exponent is cut, and ".0" too when the mantissa is one digit,
                // so "5.0E0" gives "5" and "1.25E0" gives "1.25".
                es = es.Substring(0, (expEnd == 3 && es[expStart-1] == '0') ? expStart-2 : expStart);
                if (relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator == '.')
                {
                    return new FormulaCalcNodeString(es);
                }
                else
                {
                    return new FormulaCalcNodeString(es.Replace('.', relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
                }
            }

            // exp digit is 1
            if (expEnd == 3 && es[expStart-1] == '0')
            {
                // 1 exp digits
                if ((expStart+2)==es.Length)
                {
                    // One significant digit, exponent 0 to 19: the digit followed by zeros, so
                    // "5.0E3" gives "5000" and "5.0E12" gives a 5 with twelve zeros.
                    return new FormulaCalcNodeString(GetPosExpOneDigitString(es[expStart+1]-'0', es));
                }
                // exp digits is 2
                else if ((expStart+3)==es.Length && es[expStart+1]=='1')
                {
                    return new FormulaCalcNodeString(GetPosExpOneDigitString(es[expStart+2]-'0'+10, es));
                }
                else
                {
                    // One significant digit and a larger exponent: ".0" is dropped and "E+"
                    // inserted, so "5.0E25" becomes "5E+25".
                    char[] chs = new char[es.Length - 1];
                    es.CopyTo(0, chs, 0, expStart - 2);
                    chs[expStart - 2] = 'E';
                    chs[expStart - 1] = '+';
                    es.CopyTo(expStart + 1, chs, expStart, es.Length - expStart - 1);
                    es = new string(chs);
                }
                return new FormulaCalcNodeString(es);
            }
            // single exp digits
            if ((expStart+2)==es.Length)
            {
                // Multi-digit mantissa: count is the number of significant digits; the decimal
                // point moves right by the exponent.
                return new FormulaCalcNodeString(GetPosExpDigitsString(es[expStart+1]-'0', es, expEnd-1, relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
            }
            // double exp digits
            if ((expStart+3)==es.Length && es[expStart+1]=='1')
            {
                return new FormulaCalcNodeString(GetPosExpDigitsString(es[expStart+2]-'0'+10, es, expEnd-1, relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator));
            }
            else
            {
               // Exponent 20 or more: kept in scientific form with the locale separator and "E+",
               // so "1.25E25" becomes "1" + separator + "25E+25".
               char[] chs = new char[es.Length + 1];
                int beg = (expStart - expEnd + 1);
                es.CopyTo(0, chs, 0, beg);
                chs[beg++] = relInfo.Cache.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;
                es.CopyTo(beg, chs, beg, expEnd - 1);
                chs[expStart + 1] = '+';
                es.CopyTo(expStart + 1, chs, expStart + 2, es.Length - expStart - 1);
                return new FormulaCalcNodeString(new string(chs));
            }
        }

        private string GetNegExpOneDigitString(int exp, string es, char sep)
        {
            char[] chs;
            int i;
            if(es[0] == '-')
            {
                chs = new char[exp+3];
                chs[0] = '-';
                i = 1;
            }
            else
            {
                chs = new char[exp+2];
                i = 0;
            }
            chs[chs.Length-1] = es[i];
            chs[i++] = '0';
            chs[i++] = sep;
            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, i, chs.Length-1, '0');
            return new string(chs);
        }

        /// <summary>
        /// Writes the one significant digit followed by exp zeros; es[1] is the digit when es
        /// starts with '-'.
        /// </summary>
        private string GetPosExpOneDigitString(int exp, string es)
        {
            char[] chs;
            if(es[0] == '-')
            {
                chs = new char[exp+2];
                chs[0] = '-';
                chs[1] = es[1];
                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, 2, chs.Length, '0');
            }
            else
            {
                chs = new char[exp+1];
                chs[0] = es[0];
                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, 1, chs.Length, '0');
            }
            return new string(chs);
        }

        /// <summary>
        /// Builds "0", separator, then zeros, then the count mantissa digits. Example: exp 3, count
        /// 3, es "1.25E-3": the array is 7 long, "25" lands at 5 and 6, '1' at 4, zeros at 2 and 3,
        /// giving "0.00125".
        /// </summary>
        private string GetNegExpDigitsString(int exp, string es, int count, char sep)
        {
            char[] chs;
            int i;
            if (es[0] == '-')
            {
                chs = new char[exp + count + 2];
                chs[0] = '-';
                i = 1;
            }
            else
            {
                chs = new char[exp + count + 1];
                i = 0;
            }
            // The fractional mantissa digits, which start two characters after the first digit,
            // fill the end of the array.
            es.CopyTo(i + 2, chs, chs.Length - count + 1, count - 1);
            chs[chs.Length-count] = es[i];
            chs[i++] = '0';
            chs[i++] = sep;
            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, i, chs.Length - count, '0');
            return new string(chs);
        }

        /// <summary>
        /// Moves the decimal point right by exp places in a mantissa of count digits; i marks the
        /// first digit after the sign. Examples with es "1.25E…": exp 1 gives "12.5", exp 2 gives
        /// "125", exp 3 gives "1250".
        /// </summary>
        private string GetPosExpDigitsString(int exp, string es, int count, char sep)
        {
            char[] chs;
            int i;
            if(es[0] == '-')
            {
                i = 2;
            }
            else 
            {
                i = 1;
            }
            int beg = i+count;
            // The point still falls inside the digits: exp digits after the first one are copied,
            // then the separator, then the rest.
            if(exp < count-1)
            {
                chs = new char[beg];
                chs[0] = es[0];
                if(i == 2)
                {
                    chs[1] = es[1];
                }
                es.CopyTo(i+1, chs, i, exp);
                i += exp;
                chs[i++] = sep;
                es.CopyTo(i, chs, i, beg - i);
                return new string(chs);
            }
            else if(exp == count-1)
            {
                // The point falls exactly after the last digit, so all digits are copied with no
                // separator.
                chs = new char[beg-1];
                chs[0] = es[0];
                if(i == 2)
                {
                    chs[1] = es[1];
                }
                es.CopyTo(i+1, chs, i, exp);
                return new string(chs);
            }
            else 
            {
                // The exponent runs past the digits, so trailing zeros pad the integer part.
                chs = new char[beg+(exp-count)];
                chs[0] = es[0];
                if (i == 2)
                {
                    chs[1] = es[1];
                }
                es.CopyTo(i + 1, chs, i, count - 1);
                i += count-1;
                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(chs, i, chs.Length, '0');
                return new string(chs);
            }
        }

        /// <summary>
        /// True for any magnitude at or above the near-zero threshold, false inside that band.
        /// </summary>
        public override FormulaNodeBoolean ToBooleanValue(FormulaCalcRelInfo relInfo)
        {
            if (_value >= 2.2250738585072014e-308 || _value <= -2.2250738585072014e-308)
            {
                return FormulaNodeBoolean.TrueInstance;
            }
            return FormulaNodeBoolean.FalseInstance;
        }

        public override void ToString(System.Text.StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            // A null relInfo falls back to '.' as the decimal separator.
            sb.Append(FormulaBuildRelInfo.DoubleToString(_value, relInfo == null ? '.' : relInfo.DecimalSeparator));
        }

        public override string ToString(FormulaBuildRelInfo relInfo)
        {
            return FormulaBuildRelInfo.DoubleToString(_value, relInfo == null ? '.' : relInfo.DecimalSeparator);
        }

        public override string ToString()
        {
            return FormulaBuildRelInfo.DoubleToString(_value, '.');
        }

        /// <summary>
        /// Any numeric node is cast to this class and compared with exact ==, without the near-zero
        /// band used elsewhere.
        /// </summary>
        public override bool EqualsValue(IFormulaCalcNode another)
        {
            return another == this || (another.IsNumericNode && ((FormulaCalcNodeDouble)another)._value == _value);
        }

        public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
        {
            return FormulaTreeNodeDouble.CreateInstance(_value);
        }

        /// <summary>
        /// Numbers compare through CriteriaNumber; against a non-numeric node the result is 1 minus
        /// that node's NodeType as an int.
        /// </summary>
        public override int CompareTo(object another)
        {
            IFormulaCalcNode nd = (IFormulaCalcNode)another;
            return nd.IsNumericNode
                ? CriteriaNumber.Compare(_value, ((FormulaCalcNodeDouble)nd).DoubleValue)
                : (1 - (int)nd.NodeType);
        }
    }
    /// <summary>
    /// Node standing for one formula cell on a given sheet; reading its value may first calculate
    /// that cell.
    /// </summary>
    class FormulaCalcNodeFormulaCalcCell : FormulaCalcNodeAbstract
    {
        /// <summary>
        /// The referenced formula cell; row and column for addresses and text come from it.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private readonly FormulaCell _fc;
        private readonly int _sheetIndex;

        /// <summary>
        /// Variant that only changes the reported RetMode; Derive creates it for modes other than
        /// Reference.
        /// </summary>
        class FormulaCalcNodeCellWithRefMode : FormulaCalcNodeFormulaCalcCell
        {
            private readonly RefMode _refMode;
            internal FormulaCalcNodeCellWithRefMode(int sheet, FormulaCell fc, RefMode refMode) : base(sheet, fc)
            {
                _refMode = refMode;
            }

            public override RefMode RetMode
            {
                get { return _refMode; }
            }
        }

        public FormulaCalcNodeFormulaCalcCell(int sheet, FormulaCell fc)
        {
            _fc = fc;
            _sheetIndex = sheet;
        }

        /// <summary>
        /// Reference mode reuses this instance, since that is what the base node already reports.
        /// </summary>
        public FormulaCalcNodeFormulaCalcCell Derive(RefMode refMode)
        {
            return refMode == RefMode.Reference ? this : new FormulaCalcNodeCellWithRefMode(_sheetIndex, _fc, refMode);
        }

        public FormulaCell FormulaCell
        {
            get { return _fc; }
        }

        public int SheetIndex
        {
            get { return _sheetIndex; }
        }

        public override bool IsFormulaCell
        {
            get { return true; }
        }

        public override FormulaNodeType NodeType
        {
            get { return FormulaNodeType.Cell; }
        }

        public override object NodeValue
        {
            get { return _fc; }
        }

        public override RefMode RetMode
        {
            get { return RefMode.Reference; }
        }

        public override byte TokenId
        {
            get { return 0xFF; }
        }

        public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
        {
            return this.GetSingleValue(relInfo).ToCustomFunctionParam(relInfo);
        }

        /// <summary>
        /// A cell on the current sheet becomes a plain address; one on another sheet gets an
        /// external part naming that sheet, with the same index used for both ends of the sheet
        /// range.
        /// </summary>
        public override IFormulaTreeNode ToFormulaTreeNode( FormulaBaseRelInfo relInfo)
        {
            if (_sheetIndex == relInfo.Sheet.Index)
            {
                return ReferenceParser.CreateInstance(
                    ReferenceParser.BuildAddress(_fc.CellRow, false, _fc.CellColumn, false));
            }
            WorksheetCollection sheets = relInfo.GetWorksheets();
            return ReferenceParser.CreateInstance(ExternRefPart.CreateInstance(sheets[_sheetIndex].Name,
                sheets.InternalSupbook, _sheetIndex, _sheetIndex),
                ReferenceParser.BuildAddress(_fc.CellRow, false, _fc.CellColumn, false));
        }

        public override FormulaCalcNodeDouble ToDoubleValue(FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type)
        {
            return this.GetSingleValue(relInfo).ToDoubleValue(relInfo, type);
        }

        public override FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo)
        {
            return this.GetSingleValue(relInfo).ToStringValue(relInfo);
        }

        public override FormulaNodeBoolean ToBooleanValue(FormulaCalcRelInfo relInfo)
        {
            return this.GetSingleValue(relInfo).ToBooleanValue(relInfo);
        }

        /// <summary>
        /// When inner recursion is enabled and PrepareCalculation returns true, the cell is
        /// calculated before its value is read; otherwise the value already stored in the cell is
        /// returned.
        /// </summary>
        public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
        {
            if (relInfo.Cache.CalcOptions.InnerRecursive && _fc.PrepareCalculation(relInfo, _sheetIndex))
            {
                // A copy of relInfo is used so switching sheets does not change the caller's
                // context.
                FormulaCalcRelInfo myRelInfo = new FormulaCalcRelInfo(relInfo);
                // The target cell must be calculated against its own sheet, so the copy is reset
                // when the sheets differ.
                if (myRelInfo.SheetIndex != _sheetIndex)
                {
                    myRelInfo.ResetSheet(relInfo.Cache.Worksheets[_sheetIndex]);
                }
                _fc.Calculate( myRelInfo );
                // When the calculated cell ended up circular and no circular pass is already
                // running, the pair of owning cell and referenced cell is recorded, but only when
                // the owner is a cell.
                if (!relInfo.Cache.InCircular && _fc.InCircular && relInfo.OwnerType == FormulaOwnerType.Cell)
                {
                    relInfo.Cache.AddCircular(relInfo.SheetIndex, (FormulaCell) relInfo.Owner, _sheetIndex, _fc);
                }
            }
            return _fc.FormulaCalcNodeValue;
        }

        public override IFormulaCalcNode Calculate( FormulaCalcRelInfo relInfo)
        {
            return this.GetSingleValue(relInfo);
        }

        public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
        {
            return this.GetSingleValue(relInfo);
        }

        public override bool SimpleValue
        {
            get {return false;}
        }

        public override bool HasCalculation
        {
            get { return true; }
        }

        /// <summary>
        /// A single cell is always 1x1, so the counts are set to 1 and its value returned whatever
        /// index was asked for.
        /// </summary>
        public override IFormulaCalcNode GetItem(int[] rangeInfo,FormulaCalcRelInfo relInfo,  int options)
        {
            rangeInfo[0] = 1;
            rangeInfo[1] = 1;
            return GetSingleValue(relInfo);
        }
         
        /// <summary>
        /// The calculated value is wrapped as a single reference item, so range consumers treat it
        /// as one cell.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            return new RangeDataWrapperSingle(GetSingleValue(relInfo), RefMode.Reference, FormulaNodeType.Reference, false);
        }

        /// <summary>
        /// Delegates to the cell, passing the sheet index this node refers to.
        /// </summary>
        public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
        {
            return _fc.NeedRawNode(relInfo, _sheetIndex);
        }

        /// <summary>
        /// With context the text is "SheetName!A1"; without it the sheet shows as "Sheet[index]!"
        /// followed by the cell name.
        /// </summary>
        public override void ToString(System.Text.StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            if (relInfo != null)
            {
                sb.Append(relInfo.Worksheets[_sheetIndex].Name);
                sb.Append("!");
                CellsHelper.CellIndexToName(sb, _fc.CellRow, _fc.CellColumn);
            }
            else
            {
                sb.Append("Sheet[");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_sheetIndex));
                sb.Append("]!");
                CellsHelper.CellIndexToName(sb, _fc.CellRow, _fc.CellColumn);
            }
        }
    }
}
