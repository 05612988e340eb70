using System;
using Aspose.Cells.Calculation;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Slicing, filtering, transposing and reversing here pick the cheapest shape for the result:
    /// the grid itself when nothing changes, a single-value wrapper for one cell, a 1D view for one
    /// row or column, and a 2D view otherwise. GetCachedWrapper returns this, so by default a grid
    /// serves as its own cache entry and SetCachedWrapper stores nothing.
    /// </summary>
    abstract class RangeDataWrapperAbstract : IRangeDataWrapperFormulaNode, ISharedWrapperCache, ICalculationDataCache
    {
        protected const int MASK_LASTDEFINED1 = 0x40;
        /// <summary>
        /// Packed state: base type in the bits under 0x1F, reference mode in the bits under 0x60,
        /// and bits above 0x7F free for subclass flags such as the edge-initialized and vertical
        /// bits of the 1D view. Update and IsOf touch only the low seven bits, so those flags
        /// survive a change of mode or type.
        /// </summary>
        protected int _options;
        protected RangeDataWrapperAbstract(RefMode refMode, FormulaNodeType baseType)
        {
            // The field starts at zero, so OR-ing here acts as assignment; the result matches the
            // getters only if each enum value stays inside its own mask.
            _options |= (int)refMode | (int)baseType;
        }

        /// <summary>
        /// Takes a whole options word, subclass flags included; the views use this to carry a
        /// source's mode and type, for example when Transpose passes _options on unchanged.
        /// </summary>
        protected RangeDataWrapperAbstract(int options)
        {
            _options = options;
        }

        internal void Update(RefMode refMode, FormulaNodeType baseType)
        {
            // Clears both packed fields before setting them, so no bit of the old mode can remain;
            // flags above 0x7F are kept, e.g. 0x1A3 becomes 0x180 and then gets the new values
            // ORed in.
            _options &= ~0x7F;
            _options |= (int)refMode | (int)baseType;
        }

        /// <summary>
        /// Same masking as the instance Update, applied to a detached options word and returned, so
        /// the word can be built before a view exists.
        /// </summary>
        internal static int Update(int options, RefMode refMode, FormulaNodeType baseType)
        {
            options &= ~0x7F;
            return options | (int)refMode | (int)baseType;
        }

        /// <summary>
        /// Sets or clears every bit of mask in _options; a mask reaching into 0x7F would overwrite
        /// the packed base type or mode.
        /// </summary>
        protected void SetFlag(int mask, bool value)
        {
            if (value)
                this._options |= mask;
            else
                this._options &= ~mask;
        }

        public abstract bool IsIdle { get; set; }

        public abstract int RowCount { get; }

        public abstract int ColumnCount { get; }

        /// <summary>
        /// Random access by zero-based row and column of this grid; the views translate the pair
        /// into their source's coordinates.
        /// </summary>
        public abstract IFormulaCalcNode GetValue(int row, int col);

        /// <summary>
        /// Restarts enumeration; the transposed and reversed views park their cursor just before
        /// the first cell they may read, so the next MoveNext lands on it.
        /// </summary>
        public abstract void ResetIterator();

        /// <summary>
        /// Advances to the next cell that enumeration returns, in ascending data-index order for
        /// the views here, and returns false when none remain; the conversion methods rely on that
        /// order to detect skipped cells.
        /// </summary>
        public abstract bool MoveNext();

        public abstract IFormulaCalcNode Current { get; }

        /// <summary>
        /// In the views here, places the cursor on the first enumerated cell at or after the given
        /// cell and returns false when none remains.
        /// </summary>
        public abstract bool MoveTo(int row, int col);

        /// <summary>
        /// Same as MoveTo, addressed by row-major data index.
        /// </summary>
        public abstract bool MoveToSequence(int dataIndex);

        public abstract int RowIndex { get; }

        public abstract int ColumnIndex { get; }

        /// <summary>
        /// Return one row or one column of this grid as its own wrapper; implementations may return
        /// this when the grid already has that shape.
        /// </summary>
        public abstract IRangeDataWrapperFormulaNode GetSingleRow(int row);

        public abstract IRangeDataWrapperFormulaNode GetSingleColumn(int column);

        public abstract IRangeDataWrapperFormulaNode GetCopy();

        public abstract IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo);

        /// <summary>
        /// True when the Min/Max enumerable bounds can be read; the transposed and reversed views
        /// check it before using the bounds to shorten their scans.
        /// </summary>
        public abstract bool EnumerableEdgeInited { get; }

        /// <summary>
        /// Bounding box of enumerable cells in this grid's coordinates; a negative minimum row
        /// means nothing is enumerable, which the data-index bounds and
        /// GetEnumerableEdge2DForRangeFormula test.
        /// </summary>
        public abstract int MinEnumerableRowIndex { get; }

        public abstract int MaxEnumerableRowIndex { get; }

        public abstract int MinEnumerableColumnIndex { get; }

        public abstract int MaxEnumerableColumnIndex { get; }

        public FormulaNodeType BaseType
        {
            // Low five bits of the packed options.
            get { return (FormulaNodeType)(this._options & 0x1F); }
            set
            {
                // Clears only the base-type bits, so the reference mode and subclass flags stay.
                this._options &= ~0x1F;
                this._options |= (int)value;
            }
        }

        public RefMode RefMode
        {
            // Reads the bits under 0x60 without shifting them, so the RefMode values are defined
            // at that bit position.
            get { return (RefMode)(this._options & 0x60); }
            set
            {
                this._options &= ~0x60;
                this._options |= (int)value;
            }
        }

        public bool IsOf(RefMode refMode, FormulaNodeType baseType)
        {
            // Compares mode and type together while ignoring subclass flags; the slicing methods
            // use it to decide whether this grid can be returned unchanged instead of a new view
            // with another mode or type.
            return (this._options & 0x7F) == ((int)refMode | (int)baseType);
        }

        /// <summary>
        /// Identity is checked first as a cheap match; otherwise the comparison goes through
        /// defaultValue.EqualsValue, so defaultValue must not be null.
        /// </summary>
        protected static bool IsDefault(IFormulaCalcNode value, IFormulaCalcNode defaultValue)
        {
            if (defaultValue == value)
            {
                return true;
            }
            return defaultValue.EqualsValue(value);
        }

        public virtual bool Single
        {
            // Derived from the counts; the 1D and 2D views override these with flags or constants.
            get { return RowCount == 1 && ColumnCount == 1; }
        }

        public virtual bool SingleRow
        {
            get { return RowCount == 1; }
        }

        public virtual bool SingleColumn
        {
            get { return ColumnCount == 1; }
        }

        /// <summary>
        /// Total cells in row-major order; e.g. 3 rows by 4 columns gives 12.
        /// </summary>
        public virtual int DataCount
        {
            get { return RowCount * ColumnCount; }
        }

        /// <summary>
        /// Row-major position of the iterator: row 2, column 1 in a 3-column grid gives 2 * 3 + 1 =
        /// 7. Skipped cells show up as jumps in this value.
        /// </summary>
        public virtual int DataIndex { get { return RowIndex * ColumnCount + ColumnIndex; } }

        /// <summary>
        /// Cells for which this returns true count as default and are skipped by the views'
        /// MoveNext; here only the null node counts.
        /// </summary>
        public virtual bool IsDefault(IFormulaCalcNode value)
        {
            return value.IsNullNode;
        }

        public virtual IFormulaCalcNode DefaultValue { get { return FormulaCalcNodeNull.Instance; } }

        public virtual IFormulaCalcNode DefaultValueWithoutRecursion { get { return FormulaCalcNodeNull.Instance; } }

        public virtual int MinEnumerableDataIndex
        {
            get
            {
                var minEnumerableRow = MinEnumerableRowIndex;
                // Row-major index of the bounding box's top-left corner, a lower bound on the
                // first enumerable cell: min row 1 and min column 2 in a 4-column grid give 6; -1
                // when no row is enumerable.
                return minEnumerableRow < 0 ? -1 : minEnumerableRow * ColumnCount + MinEnumerableColumnIndex;
            }
        }

        public virtual int MaxEnumerableDataIndex
        {
            get
            {
                var minEnumerableRow = MaxEnumerableRowIndex;
                // Index of the bounding box's bottom-right corner, an upper bound on the last
                // enumerable cell: max row 2, max column 3 and 4 columns give 11; -1 when nothing
                // is enumerable.
                return minEnumerableRow < 0 ? -1 : minEnumerableRow * ColumnCount + MaxEnumerableColumnIndex;
            }
        }

        public virtual IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            // Inverse of DataIndex: index 7 in a 3-column grid is row 7 / 3 = 2, column 7 % 3 = 1.
            // ColumnCount must not be zero.
            return GetValue(dataIndex / ColumnCount, dataIndex % ColumnCount);
        }

        /// <summary>
        /// Fills edge as min row, min column, max row and max column and returns true; when nothing
        /// is enumerable it returns false with only edge[0] written. relInfo is not used here, and
        /// edge needs at least four slots.
        /// </summary>
        public virtual bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            edge[0] = MinEnumerableRowIndex;
            if (edge[0] < 0) return false;
            edge[1] = MinEnumerableColumnIndex;
            edge[2] = MaxEnumerableRowIndex;
            edge[3] = MaxEnumerableColumnIndex;
            return true;
        }

        /// <summary>
        /// 1D form: edge gets the minimum and maximum data index, or false with only edge[0]
        /// written when nothing is enumerable.
        /// </summary>
        public virtual bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            edge[0] = MinEnumerableDataIndex;
            if (edge[0] < 0) return false;
            edge[1] = MaxEnumerableDataIndex;
            return true;
        }

        /// <summary>
        /// By default a grid cannot be shifted for range formulas, and Shift does nothing.
        /// </summary>
        public virtual bool ShiftableRowForRangeFormula { get { return false; } }

        public virtual bool ShiftableColumnForRangeFormula { get { return false; } }

        public virtual void Shift(FormulaCalcRelInfo relInfo)
        {
        }

        /// <summary>
        /// The base getter reports raw mode and the setter discards its value.
        /// </summary>
        public virtual bool RawValueMode { get { return true; } set { } }

        public virtual bool CacheItemPreference { get { return false; } }

        public virtual bool ContainsVariableItem { get { return false; } }

        /// <summary>
        /// The base grid is its own cached form, and Refactor returns the same object through
        /// GetCachedWrapper.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
        {
            return this;
        }

        public virtual ISharedWrapperCache Refactor(FormulaCalcRelInfo relInfo)
        {
            return GetCachedWrapper(relInfo);
        }

        public virtual void SetCachedWrapper(FormulaCalcRelInfo relInfo, IRangeDataWrapperFormulaNode wrapper)
        {
        }

        /// <summary>
        /// A 1x1 grid is its own transpose. A single row or column gets the 1D transposed view,
        /// which keeps the source's data order, and any other shape gets the 2D view, which
        /// reorders enumeration. The options word is passed on so the view keeps this grid's mode
        /// and type.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode Transpose()
        {
            if (SingleRow)
                return SingleColumn ? (IRangeDataWrapperFormulaNode)this : new RangeDataWrapperTranspose1D(this, _options);
            if (SingleColumn)
                return new RangeDataWrapperTranspose1D(this, _options);
            return new RangeDataWrapperTranspose(this, _options);
        }

        /// <summary>
        /// Same shape dispatch as Transpose: a 1x1 grid is returned as is, a single row or column
        /// gets the 1D reversed view, and other shapes get the view mirrored on both axes.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode Reverse()
        {
            if (SingleRow)
                return SingleColumn ? (IRangeDataWrapperFormulaNode)this : new RangeDataWrapperReversed1D(this, _options);
            if (SingleColumn)
                return new RangeDataWrapperReversed1D(this, _options);
            return new RangeDataWrapperReversed2D(this, _options);
        }

        /// <summary>
        /// A single index needs no filter view and becomes that row; otherwise the order test from
        /// RangeDataWrapperUtil and this grid's own mode and type go to the full overload.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode FilterRows(int[] indices)
        {
            if (indices.Length == 1)
            {
                return GetSingleRow(indices[0]);
            }
            return FilterRows(indices, RangeDataWrapperUtil.IsFilteredIndicesInOrder(indices), RefMode, BaseType);
        }

        /// <summary>
        /// Picks a representation. A single index gives a row slice, a single-column source gets
        /// the 1D filter view, disOrder selects the unordered view, and indices forming a run
        /// become a plain sub-range. For example, {3,4,5} gives 3 + 3 == 5 + 1, so rows 3 to 5 come
        /// from Sub. Other sets use the ordered filter view. The run test is exact for ascending
        /// indices without repeats.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode FilterRows(int[] indices, bool disOrder, RefMode refMode, FormulaNodeType baseType)
        {
            if (indices.Length == 1)
            {
                return GetSingleRow(indices[0], 0, ColumnCount, refMode, baseType);
            }
            if (SingleColumn)
                return new RangeDataWrapperFilter1D(refMode, baseType, this, indices, disOrder, true);
            if(disOrder)
                return new RangeDataWrapperFilterRowsNoOrder(refMode, baseType, this, indices);
            if (indices[0] + indices.Length == indices[indices.Length - 1] + 1)
                return Sub(indices[0], 0, indices.Length, ColumnCount, refMode, baseType);
            return new RangeDataWrapperFilterRowsInOrder(refMode, baseType, this, indices);
        }

        /// <summary>
        /// Column counterpart of FilterRows(int[]): a single index becomes that column.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode FilterColumns(int[] indices)
        {
            if (indices.Length == 1)
            {
                return GetSingleColumn(indices[0]);
            }
            return FilterColumns(indices, RangeDataWrapperUtil.IsFilteredIndicesInOrder(indices), RefMode, BaseType);
        }

        /// <summary>
        /// Column mirror of the row overload: a single-row source gets the 1D filter view with its
        /// last argument false, and a run such as {2,3} becomes Sub over columns 2 and 3 with all
        /// rows.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode FilterColumns(int[] indices, bool disOrder, RefMode refMode, FormulaNodeType baseType)
        {
            if (indices.Length == 1)
            {
                return GetSingleColumn(indices[0], 0, RowCount, refMode, baseType);
            }
            if (SingleRow)
                return new RangeDataWrapperFilter1D(refMode, baseType, this, indices, disOrder, false);
            if(disOrder)
                return new RangeDataWrapperFilterColumnsNoOrder(refMode, baseType, this, indices);
            if (indices[0] + indices.Length == indices[indices.Length - 1] + 1)
                return Sub(0, indices[0], RowCount, indices.Length, refMode, baseType);
            return new RangeDataWrapperFilterColumnsInOrder(refMode, baseType, this, indices);
        }

        /// <summary>
        /// Keeps this grid's mode and type for the slice.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount)
        {
            return Sub(rowOffset, colOffset, rowCount, colCount, RefMode, BaseType);
        }

        /// <summary>
        /// Chooses the smallest view for the slice. One cell is wrapped as a single value read
        /// through GetValue at this point, and one row or column goes through the single-row or
        /// single-column slicers. Anything larger becomes a 2D view whose end row and column are
        /// exclusive: offset (1,2) with size 3x2 covers rows 1 to 3 and columns 2 to 3.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (rowCount == 1)
            {
                if (colCount == 1)
                    return new RangeDataWrapperSingle(GetValue(rowOffset, colOffset), refMode, baseType, ContainsVariableItem);
                return GetSingleRow(rowOffset, colOffset, colCount, refMode, baseType);
            }
            if (colCount == 1)
                return GetSingleColumn(colOffset, rowOffset, rowCount, refMode, baseType);
            return new RangeDataWrapperSub2D(this, refMode, baseType, rowOffset, colOffset, rowOffset + rowCount, colOffset + colCount);
        }

        /// <summary>
        /// Views data indices [dataOffset, dataOffset + dataCount) as one row, or as one column
        /// when vertical. The grid itself is returned only when the whole range is asked for and
        /// the grid already has that orientation. For example, a 2x3 grid with To1D(2, 3, true)
        /// becomes a 3x1 column over indices 2, 3 and 4.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical)
        {
            if (dataOffset == 0 && dataCount == DataCount)
            {
                if (vertical)
                {
                    if (SingleColumn)
                        return this;
                }
                else
                {
                    if (SingleRow)
                        return this;
                }
            }
            return new RangeDataWrapperSub1D(this, RefMode, BaseType, vertical, dataOffset, dataOffset + dataCount);
        }

        /// <summary>
        /// As above, but reuse also needs the requested mode and type to match this grid's;
        /// otherwise a new 1D view carries them.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical,
            RefMode refMode, FormulaNodeType baseType)
        {
            if (dataOffset == 0 && dataCount == DataCount && IsOf(refMode, baseType))
            {
                if (vertical)
                {
                    if (SingleColumn)
                        return this;
                }
                else
                {
                    if (SingleRow)
                        return this;
                }
            }
            return new RangeDataWrapperSub1D(this, refMode, baseType, vertical, dataOffset, dataOffset + dataCount);
        }

        /// <summary>
        /// Takes the row, then cuts colCount cells from colOffset through To1D, which returns the
        /// row itself when the slice covers all of it.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount)
        {
            return GetSingleRow(row).To1D(colOffset, colCount, false);
        }

        public virtual IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            return GetSingleRow(row).To1D(colOffset, colCount, false, refMode, baseType);
        }

        /// <summary>
        /// Column counterpart: the column is cut vertically to rowCount cells from rowOffset.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode GetSingleColumn(int col, int rowOffset, int rowCount)
        {
            return GetSingleColumn(col).To1D(rowOffset, rowCount, true);
        }

        public virtual IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            return GetSingleColumn(column).To1D(rowOffset, rowCount, true, refMode, baseType);
        }

        public ShareableDimensionType ShareableType { get { return ShareableDimensionType.All; } }

        /// <summary>
        /// Fills arrValue for a grid holding one value repeated count times and returns a double
        /// node built from the number of usable entries. Without ProcessDefault nothing is written
        /// and count is returned. An error value returns ErrorOnError, or the error itself, when
        /// FailOnError is set. A convertible value fills count slots: count 3 with 2.5 gives {2.5,
        /// 2.5, 2.5} and 3. A rejected or tolerated error returns ErrorOnReject if set, otherwise
        /// zero under ShrinkArray or count.
        /// </summary>
        protected IFormulaCalcNode SingleToDoubleArray(double[] arrValue, IFormulaCalcNode v, FormulaCalcRelInfo relInfo,
            FormulaValueOptions opts, int count)
        {
            if (!opts.ProcessDefault)
            {
                return count == 1 ? FormulaCalcNodeDouble.VALUENODE_ONE : new FormulaCalcNodeDouble(count);
            }
            v = v.GetSingleValue(relInfo);
            if (v.IsErrorNode)
            {
                if (opts.FailOnError)
                    return opts.ErrorOnError ?? v;
            }
            else
            {
                var fd = v.ToDoubleValue(relInfo, opts.AcceptedType);
                if (fd != null)
                {
                    if (count == 1)
                        arrValue[0] = fd.DoubleValue;
                    else
                        Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arrValue, 0, count, fd.DoubleValue);
                    return new FormulaCalcNodeDouble(count);
                }
                if (opts.ErrorOnReject != null)
                {
                    return opts.ErrorOnReject;
                }
            }
            return opts.ShrinkArray ? FormulaCalcNodeDouble.VALUENODE_ZERO :
                (count == 1 ? FormulaCalcNodeDouble.VALUENODE_ONE : new FormulaCalcNodeDouble(count));
        }

        /// <summary>
        /// Writes the grid's numbers into arrValue in row-major order and returns either an error
        /// node or a double node built from the number of entries. With ProcessDefault, skipped
        /// cells are the default value. A convertible default fills each gap, while a
        /// non-convertible default makes a gap fail the way the default itself would. ShrinkArray
        /// drops error cells and moves later values left. Enumeration continues from the current
        /// iterator position.
        /// </summary>
        public virtual IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            var formulaValueAcceptedType = opts.AcceptedType;
            bool hasErrorOnReject = opts.ErrorOnReject != null;
            bool failOnError = opts.FailOnError;
            if (opts.ProcessDefault)
            {
                // The default is evaluated and converted once; dd is null when it has no numeric
                // form for the accepted type.
                var dv = DefaultValue.GetSingleValue(relInfo);
                var dd = dv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                // index is the next data index not yet accounted for; an enumerated index above it
                // marks a run of default cells.
                int index = 0;
                if (dd != null)
                {
                    var ddv = dd.DoubleValue;
                    bool shrinkArray = opts.ShrinkArray;
                    int rejectShrink = 0;
                    while (MoveNext())
                    {
                        int myIndex = DataIndex;
                        // Fills the gap with the default, shifted left by the errors already
                        // dropped: with index 0 and a first enumerated cell at 3, slots 0 to 2 are
                        // filled and index becomes 4.
                        if(myIndex > index)
                        {
                            PalArrayUtil.Fill(arrValue, index - rejectShrink, myIndex - rejectShrink, ddv);
                            index = myIndex + 1;
                        }
                        else
                        {
                            index++;
                        }
                        var cv = Current.GetSingleValue(relInfo);
                        if (cv.IsErrorNode)
                        {
                            if (failOnError)
                            {
                                var node = opts.ErrorOnError;
                                return node ?? cv;
                            }
                            // Dropping an error cell moves every later value one slot left: for
                            // cells 0 to 3 with an error at 1, cell 2 goes to slot 1 and cell 3 to
                            // slot 2, and the count shrinks to 3.
                            if (shrinkArray)
                                rejectShrink++;
                            continue;
                        }
                        var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                        // A cell with no numeric form leaves its slot unwritten unless
                        // ErrorOnReject turns it into a failure.
                        if (cd != null)
                        {
                            arrValue[myIndex - rejectShrink] = cd.DoubleValue;
                        }
                        else if (hasErrorOnReject)
                        {
                            return opts.ErrorOnReject;
                        }
                    }
                    // Cells after the last enumerated one are defaults too, so the tail up to the
                    // shorter of DataCount and the array is filled; the reported count subtracts
                    // dropped errors in both branches.
                    var count = Math.Min(DataCount, arrValue.Length);
                    if (count > index)
                    {
                        count -= rejectShrink;
                        PalArrayUtil.Fill(arrValue, index - rejectShrink, count, ddv);
                    }
                    else
                    {
                        count -= rejectShrink;
                    }
                    return new FormulaCalcNodeDouble(count);
                }
                // The default cannot be converted, so a gap fails only when the default itself
                // would: an error default under FailOnError, or a rejected default when
                // ErrorOnReject is set. Otherwise gaps are left unwritten.
                bool exceptDefault = dv.IsErrorNode ? failOnError : hasErrorOnReject;
                if (opts.ShrinkArray)
                {
                    int i = 0;
                    while (MoveNext())
                    {
                        // A jump in DataIndex means default cells were skipped; with exceptDefault
                        // that returns ErrorOnError, the default's own error or ErrorOnReject.
                        // This test depends on ascending enumeration.
                        if (exceptDefault)
                        {
                            if (DataIndex > index)
                            {
                                if (dv.IsErrorNode)
                                {
                                    var node = opts.ErrorOnError;
                                    return node ?? dv;
                                }
                                return opts.ErrorOnReject;
                            }
                            index++;
                        }
                        var cv = Current.GetSingleValue(relInfo);
                        if (cv.IsErrorNode)
                        {
                            if (failOnError)
                            {
                                var node = opts.ErrorOnError;
                                return node ?? cv;
                            }
                        }
                        else
                        {
                            var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                            if (cd != null)
                            {
                                // Values are packed from slot 0 in enumeration order, so skipped
                                // and error cells take no slot and i ends as the count.
                                arrValue[i++] = cd.DoubleValue;
                            }
                            else if (hasErrorOnReject)
                            {
                                return opts.ErrorOnReject;
                            }
                        }
                    }
                    // When ErrorOnReject is set, an enumeration that ends before DataCount cells
                    // were counted returns it, since the remaining cells are defaults.
                    if (hasErrorOnReject)
                    {
                        int i2 = DataCount;
                        if (i2 > index)
                            return opts.ErrorOnReject;
                    }
                    return new FormulaCalcNodeDouble(i);
                }
                else
                {
                    // Unshrunk path: each value goes to its own DataIndex slot, and gaps stay
                    // unwritten unless exceptDefault makes them fail.
                    while (MoveNext())
                    {
                        var i = DataIndex;
                        if (exceptDefault)
                        {
                            if (DataIndex > index)
                            {
                                if (dv.IsErrorNode)
                                {
                                    var node = opts.ErrorOnError;
                                    return node ?? dv;
                                }
                                return opts.ErrorOnReject;
                            }
                            index++;
                        }
                        var cv = Current.GetSingleValue(relInfo);
                        if (cv.IsErrorNode)
                        {
                            if (failOnError)
                            {
                                var node = opts.ErrorOnError;
                                return node ?? cv;
                            }
                            continue;
                        }
                        var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                        if (cd != null)
                        {
                            arrValue[i] = cd.DoubleValue;
                        }
                        else if (hasErrorOnReject)
                        {
                            return opts.ErrorOnReject;
                        }
                    }
                    var count = DataCount;
                    // Enumeration stopping short of DataCount means trailing defaults, which fail
                    // under ErrorOnReject; otherwise the count is capped at the array length.
                    return hasErrorOnReject && count > index ? opts.ErrorOnReject : new FormulaCalcNodeDouble(Math.Min(count, arrValue.Length));
                }
            }

            // Reached only without ProcessDefault, since every branch above returns. Skipped cells
            // are ignored, and under ShrinkArray error cells are dropped and later values move
            // left.
            if (opts.ShrinkArray)
            {
                int rejectShrink = 0;
                while (MoveNext())
                {
                    var cv = Current.GetSingleValue(relInfo);
                    if (cv.IsErrorNode)
                    {
                        if (failOnError)
                        {
                            var node = opts.ErrorOnError;
                            return node ?? cv;
                        }
                        rejectShrink++;
                        continue;
                    }
                    var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                    if (cd != null)
                    {
                        arrValue[DataIndex - rejectShrink] = cd.DoubleValue;
                    }
                    else if (hasErrorOnReject)
                    {
                        return opts.ErrorOnReject;
                    }
                }
                // Count is DataCount less the dropped errors, capped at the array length.
                return new FormulaCalcNodeDouble(Math.Min(DataCount - rejectShrink, arrValue.Length));
            }
            // Plain path: values land at their own DataIndex, and the full DataCount, capped at
            // the array length, is reported.
            while (MoveNext())
            {
                var cv = Current.GetSingleValue(relInfo);
                if (cv.IsErrorNode)
                {
                    if (failOnError)
                    {
                        var node = opts.ErrorOnError;
                        return node ?? cv;
                    }
                    continue;
                }
                var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                if (cd != null)
                {
                    arrValue[DataIndex] = cd.DoubleValue;
                }
                else if (hasErrorOnReject)
                {
                    return opts.ErrorOnReject;
                }
            }
            return new FormulaCalcNodeDouble(Math.Min(DataCount, arrValue.Length));
        }

        /// <summary>
        /// Two-dimensional form: arrValue holds one array per row, and the result is null on
        /// success or the error node that stopped the conversion. Default handling matches the 1D
        /// method, but gaps are tracked by row and column. Filling uses the first row's length for
        /// every row, so all row arrays share that length.
        /// </summary>
        public virtual FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            var formulaValueAcceptedType = opts.AcceptedType;
            bool hasErrorOnReject = opts.ErrorOnReject != null;
            bool failOnError = opts.FailOnError;
            if (opts.ProcessDefault)
            {
                var dv = DefaultValue.GetSingleValue(relInfo);
                var dd = dv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                if (dd != null)
                {
                    var ddv = dd.DoubleValue;
                    // rowIndex and columnIndex mark the next cell not yet written; curArray is the
                    // row array for rowIndex.
                    int rowIndex = 0;
                    int columnIndex = 0;
                    var curArray = arrValue[0];
                    while (MoveNext())
                    {
                        var curRow = RowIndex;
                        var curColumn = ColumnIndex;
                        // Moving to a later row fills the rest of the current row and every row
                        // skipped in between. With the last write at (0,1) in 4 columns and the
                        // next cell at (2,0), row 0 columns 2 and 3 and all of row 1 are filled
                        // before the switch to row 2.
                        if (curRow > rowIndex)
                        {
                            if (columnIndex < curArray.Length)
                                PalArrayUtil.Fill(curArray, columnIndex, curArray.Length, ddv);
                            rowIndex++;
                            if (rowIndex < curRow)
                            {
                                for (; rowIndex < curRow; rowIndex++)
                                {
                                    PalArrayUtil.Fill(arrValue[rowIndex], 0, curArray.Length, ddv);
                                }
                            }
                            curArray = arrValue[rowIndex];
                            columnIndex = 0;
                        }
                        // Fills the columns skipped within the row before writing this cell.
                        if (curColumn > columnIndex)
                        {
                            PalArrayUtil.Fill(curArray, columnIndex, curColumn, ddv);
                        }
                        columnIndex = curColumn + 1;
                        var cv = Current.GetSingleValue(relInfo);
                        if (cv.IsErrorNode)
                        {
                            if (failOnError)
                                return opts.ErrorOnError ?? (FormulaNodeError)cv;
                            continue;
                        }
                        var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                        if (cd != null)
                        {
                            arrValue[curRow][curColumn] = cd.DoubleValue;
                        }
                        else if (hasErrorOnReject)
                        {
                            return opts.ErrorOnReject;
                        }
                    }
                    // After enumeration, the rest of the last touched row and all later rows take
                    // the default.
                    if (columnIndex < curArray.Length)
                        PalArrayUtil.Fill(curArray, columnIndex, curArray.Length, ddv);
                    rowIndex++;
                    if (rowIndex < arrValue.Length)
                    {
                        for (; rowIndex < arrValue.Length; rowIndex++)
                        {
                            PalArrayUtil.Fill(arrValue[rowIndex], 0, curArray.Length, ddv);
                        }
                    }
                    return null;
                }
                // Non-convertible default: with exceptDefault any skipped cell fails; without it,
                // control falls through to the plain loop and gaps stay unwritten.
                bool exceptDefault = dv.IsErrorNode ? failOnError : hasErrorOnReject;
                if (exceptDefault)
                {
                    int rowIndex = 0;
                    int columnIndex = 0;
                    var curArray = arrValue[0];
                    while (MoveNext())
                    {
                        var curRow = RowIndex;
                        var curColumn = ColumnIndex;
                        // Leaving a row with columns still unvisited, or jumping over whole rows,
                        // means a default cell was skipped, so the default's error or
                        // ErrorOnReject is returned.
                        if (curRow > rowIndex)
                        {
                            rowIndex++;
                            if (columnIndex < curArray.Length || curRow > rowIndex)
                            {
                                if (dv.IsErrorNode)
                                {
                                    return opts.ErrorOnError ?? (FormulaNodeError)dv;
                                }
                                return opts.ErrorOnReject;
                            }
                            curArray = arrValue[curRow];
                            columnIndex = 0;
                        }
                        // A gap inside the row also means a skipped default and returns
                        // ErrorOnReject.
                        if (curColumn > columnIndex)
                        {
                            return opts.ErrorOnReject;
                        }
                        columnIndex = curColumn + 1;
                        var cv = Current.GetSingleValue(relInfo);
                        if (cv.IsErrorNode)
                        {
                            if (failOnError)
                                return opts.ErrorOnError ?? (FormulaNodeError)cv;
                            continue;
                        }
                        var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                        if (cd != null)
                        {
                            arrValue[curRow][curColumn] = cd.DoubleValue;
                        }
                        else
                        {
                            // In this branch a cell with no numeric form returns ErrorOnReject
                            // directly.
                            return opts.ErrorOnReject;
                        }
                    }
                    // Unvisited cells at the end of the last row or in later rows are skipped
                    // defaults too.
                    return columnIndex < ColumnCount || rowIndex + 1 < RowCount ? opts.ErrorOnReject : null;
                }
            }
            // Plain path, reached without ProcessDefault or when gaps need no failure: values go
            // to their own cell, and skipped or rejected cells stay unwritten.
            while (MoveNext())
            {
                var cv = Current.GetSingleValue(relInfo);
                if (cv.IsErrorNode)
                {
                    if (failOnError)
                        return opts.ErrorOnError ?? (FormulaNodeError)cv;
                    continue;
                }
                var cd = cv.ToDoubleValue(relInfo, formulaValueAcceptedType);
                if (cd != null)
                {
                    arrValue[RowIndex][ColumnIndex] = cd.DoubleValue;
                }
                else if (hasErrorOnReject)
                {
                    return opts.ErrorOnReject;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the data index of the first error in row-major order, counting skipped cells as
        /// the default value, or -1 when there is none. resetIterator restarts enumeration; without
        /// it the scan continues from the current position. DataIndex + 1 is the first index
        /// expected, which is 0 for a cursor parked at -1.
        /// </summary>
        public virtual int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
        {
            if (resetIterator)
                ResetIterator();
            // An error default makes the first skipped cell the answer unless an enumerated error
            // comes first.
            if (DefaultValue.IsErrorNode)
            {
                if (SingleColumn || SingleRow)
                {
                    // eee is the next expected index; an enumerated index past it means eee was
                    // skipped and holds the error default. Enumerated indices 0, 1, 4 return 2 at
                    // the third step.
                    int eee = DataIndex + 1;
                    while (MoveNext())
                    {
                        if (eee < DataIndex || Current.IsErrorNode)
                            return eee;
                        eee++;
                    }
                }
                else
                {
                    // The 2D form tracks the expected row and column in row-major order, wrapping
                    // to the next row at ColumnCount, and returns the expected cell once
                    // enumeration jumps past it.
                    var row = RowIndex;
                    var column = ColumnIndex + 1;
                    if (column == ColumnCount)
                    {
                        row++;
                        column = 0;
                    }
                    while (MoveNext())
                    {
                        if (ColumnIndex > column || RowIndex > row || Current.IsErrorNode)
                            return row * ColumnCount + column;
                        column++;
                        if (column == ColumnCount)
                        {
                            row++;
                            column = 0;
                        }
                    }
                }
            }
            else if (!DefaultValue.SimpleValue)
            {
                bool cs = true;
                if (SingleColumn || SingleRow)
                {
                    int eee = DataIndex + 1;
                    while (MoveNext())
                    {
                        if (cs)
                        {
                            if (eee < DataIndex)
                            {
                                if (DefaultValue.GetSingleValue(relInfo).IsErrorNode)
                                    return eee;
                                cs = false;
                            }
                            else
                            {
                                eee++;
                            }
                        }
                        // Enumerated cells are evaluated too, so a formula result that is an error
                        // counts.
                        if (Current.GetSingleValue(relInfo).IsErrorNode)
                        {
                            return DataIndex;
                        }
                    }
                }
                else
                {
                    var row = RowIndex;
                    var column = ColumnIndex + 1;
                    if (column == ColumnCount)
                    {
                        row++;
                        column = 0;
                    }
                    while (MoveNext())
                    {
                        if (cs)
                        {
                            if (ColumnIndex > column || RowIndex > row)
                            {
                                if (DefaultValue.GetSingleValue(relInfo).IsErrorNode)
                                    return row * ColumnCount + column;
                                cs = false;
                            }
                            else
                            {
                                column++;
                                if (column == ColumnCount)
                                {
                                    row++;
                                    column = 0;
                                }
                            }
                        }
                        if (Current.GetSingleValue(relInfo).IsErrorNode)
                        {
                            return DataIndex;
                        }
                    }
                }
            }
            else
            {
                // A simple default that is not an error cannot produce one, so only enumerated
                // cells are checked.
                while (MoveNext())
                {
                    if (Current.GetSingleValue(relInfo).IsErrorNode)
                    {
                        return DataIndex;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// One row or one column cut from a source's row-major data sequence, covering source
        /// indices [_startIndex, _endIndex); the MASK_VERTICAL bit decides whether it is a column.
        /// Reads and moves go to the source with _startIndex added, and enumeration runs on the
        /// source's own iterator, clipped to the window.
        /// </summary>
        [CXXSeparateInnerClass]
        private class RangeDataWrapperSub1D : RangeDataWrapperWrapper
        {
            /// <summary>
            /// Both flags sit above 0x7F, so Update and IsOf in the base class leave them alone;
            /// MASK_EDGEINITED marks the cached enumerable range as final.
            /// </summary>
            private const int MASK_EDGEINITED = 0x80;
            private const int MASK_VERTICAL = 0x100;
            
            private readonly int _startIndex;
            private readonly int _endIndex;
            /// <summary>
            /// _minEnumerableIndex starts at -1. Once MASK_EDGEINITED is set, -1 means the window
            /// holds nothing enumerable, and both fields are relative to _startIndex.
            /// </summary>
            private int _maxEnumerableIndex;
            private int _minEnumerableIndex = -1;
            
            public RangeDataWrapperSub1D(IRangeDataWrapperFormulaNode wrapper, RefMode refMode, FormulaNodeType baseType,
                bool vertical, int startIndex, int endIndex)
                : base(wrapper, refMode, baseType)
            {
                if (vertical) _options |= MASK_VERTICAL;
                _startIndex = startIndex;
                _endIndex = endIndex;
            }

            /// <summary>
            /// Shares the window; cached edges are copied only when the given options keep
            /// MASK_EDGEINITED, otherwise they are recomputed.
            /// </summary>
            private RangeDataWrapperSub1D(RangeDataWrapperSub1D source, IRangeDataWrapperFormulaNode wrapper, int options)
                : base(wrapper, options)
            {
                _startIndex = source._startIndex;
                _endIndex = source._endIndex;
                if ((options & MASK_EDGEINITED) != 0)
                {
                    _minEnumerableIndex = source._minEnumerableIndex;
                    _maxEnumerableIndex = source._maxEnumerableIndex;
                }
            }

            /// <summary>
            /// When the new source may hold different data, the edge flag is cleared so the edges
            /// are rebuilt from it.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperSub1D(this, source, sameData ? _options : (_options & ~MASK_EDGEINITED));
            }

            public override int RowCount
            {
                get { return (_options & MASK_VERTICAL) != 0 ? _endIndex - _startIndex : 1; }
            }

            public override int ColumnCount
            {
                get { return (_options & MASK_VERTICAL) != 0 ? 1 : _endIndex - _startIndex; }
            }

            public override int DataCount
            {
                get { return _endIndex - _startIndex; }
            }

            public override bool Single
            {
                get { return false; }
            }

            public override bool SingleRow
            {
                get { return (_options & MASK_VERTICAL) == 0; }
            }

            public override bool SingleColumn
            {
                get { return (_options & MASK_VERTICAL) != 0; }
            }

            /// <summary>
            /// Only the coordinate along the view's direction is used: a vertical view starting at
            /// 5 reads (2, 0) from source index 7.
            /// </summary>
            public override IFormulaCalcNode GetValue(int row, int column)
            {
                return _wrapper.GetValueBySequence(_startIndex + ((_options & MASK_VERTICAL) != 0 ? row : column));
            }

            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                return _wrapper.GetValueBySequence(_startIndex + dataIndex);
            }

            public override bool MoveTo(int row, int col)
            {
                return _wrapper.MoveToSequence(_startIndex + ((_options & MASK_VERTICAL) != 0 ? row : col));
            }

            public override bool MoveToSequence(int dataIndex)
            {
                return _wrapper.MoveToSequence(_startIndex + dataIndex);
            }

            /// <summary>
            /// Lets the source advance and then clips. An index at or past _endIndex ends
            /// enumeration, and one before _startIndex jumps the source to the window start. With
            /// window [4, 8) and the source at 1, the source moves to its first cell at or after 4,
            /// and the result is false if that cell is 8 or beyond.
            /// </summary>
            public override bool MoveNext()
            {
                if (_wrapper.MoveNext())
                {
                    var index = _wrapper.DataIndex;
                    if (index >= _endIndex)
                        return false;
                    if (index < _startIndex)
                        return _wrapper.MoveToSequence(_startIndex) && _wrapper.DataIndex < _endIndex;
                    return true;
                }
                return false;
            }

            public override IFormulaCalcNode Current
            {
                get { return _wrapper.Current; }
            }

            /// <summary>
            /// Positions are the source's data index minus the window start, placed on the axis the
            /// view runs along.
            /// </summary>
            public override int RowIndex
            {
                get { return (_options & MASK_VERTICAL) != 0 ? (_wrapper.DataIndex - _startIndex) : 0; }
            }

            public override int ColumnIndex
            {
                get { return (_options & MASK_VERTICAL) != 0 ? 0 : (_wrapper.DataIndex - _startIndex); }
            }

            public override int DataIndex { get { return _wrapper.DataIndex - _startIndex; } }

            /// <summary>
            /// A horizontal view is already a single row, so the row argument is not used; a
            /// vertical view returns the one cell at that row.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                if ((_options & MASK_VERTICAL) == 0)
                    return this;
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(row + _startIndex), RefMode, BaseType,
                    ContainsVariableItem);
            }

            /// <summary>
            /// Slicing a horizontal view builds a new window on the source instead of nesting
            /// views: start 3, colOffset 2 and colCount 4 give source indices [5, 9). The view
            /// itself is reused when the slice is whole and mode and type match.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if ((_options & MASK_VERTICAL) != 0)
                    return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(row + _startIndex), refMode, baseType,
                        ContainsVariableItem);
                if (colOffset == 0 && colCount == _endIndex - _startIndex && IsOf(refMode, baseType))
                    return this;
                return new RangeDataWrapperSub1D(_wrapper, refMode, baseType, false, _startIndex + colOffset,
                    _startIndex + colOffset + colCount);
            }

            /// <summary>
            /// Column counterpart: a vertical view is its own column, and a horizontal one yields
            /// the single cell.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                if ((_options & MASK_VERTICAL) != 0)
                    return this;
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(column + _startIndex), RefMode, BaseType, ContainsVariableItem);
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if ((_options & MASK_VERTICAL) == 0)
                    return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(column + _startIndex), refMode, baseType,
                        ContainsVariableItem);
                if (rowOffset == 0 && rowCount == _endIndex - _startIndex && IsOf(refMode, baseType))
                    return this;
                return new RangeDataWrapperSub1D(_wrapper, refMode, baseType, true, _startIndex + rowOffset,
                    _startIndex + rowOffset + rowCount);
            }

            /// <summary>
            /// Transposing only flips the direction bit; the window and source stay, and cached
            /// edges carry over because data indices do not change.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Transpose()
            {
                return new RangeDataWrapperSub1D(this, _wrapper, _options ^ MASK_VERTICAL);
            }

            /// <summary>
            /// Cheap check that caches edges in only two clear cases: the source's range misses the
            /// window entirely (edges -1) or lies fully inside it (edges shifted by _startIndex). A
            /// partial overlap returns false and leaves _minEnumerableIndex above -1, so later
            /// calls return false at once, and the bound getters clip through InitEdge.
            /// </summary>
            public override bool EnumerableEdgeInited
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) != 0) return true;
                    if (_minEnumerableIndex > -1 || !_wrapper.EnumerableEdgeInited)
                        return false;
                    _minEnumerableIndex = _wrapper.MinEnumerableDataIndex;
                    _maxEnumerableIndex = _wrapper.MaxEnumerableDataIndex;
                    if (_minEnumerableIndex < 0 || _minEnumerableIndex >= _endIndex ||
                        _maxEnumerableIndex < _startIndex)
                    {
                        _minEnumerableIndex = -1;
                        _maxEnumerableIndex = -1;
                        _options |= MASK_EDGEINITED;
                        return true;
                    }
                    if (_minEnumerableIndex >= _startIndex && _maxEnumerableIndex < _endIndex)
                    {
                        _minEnumerableIndex -= _startIndex;
                        _maxEnumerableIndex -= _startIndex;
                        _options |= MASK_EDGEINITED;
                        return true;
                    }
                    return false;
                }
            }

            public override int MaxEnumerableRowIndex
            {
                get
                {
                    // Edges are built on first use. A negative minimum is returned for every bound
                    // so callers consistently see nothing enumerable, and otherwise the cross axis
                    // of the 1D view reports 0.
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _minEnumerableIndex < 0
                        ? _minEnumerableIndex
                        : (_options & MASK_VERTICAL) != 0 ? _maxEnumerableIndex : 0;
                }
            }

            public override int MaxEnumerableColumnIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _minEnumerableIndex < 0
                        ? _minEnumerableIndex
                        : (_options & MASK_VERTICAL) != 0 ? 0 : _maxEnumerableIndex;
                }
            }

            public override int MinEnumerableRowIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _minEnumerableIndex < 0
                        ? _minEnumerableIndex
                        : (_options & MASK_VERTICAL) != 0 ? _minEnumerableIndex : 0;
                }
            }

            public override int MinEnumerableColumnIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _minEnumerableIndex < 0
                        ? _minEnumerableIndex
                        : (_options & MASK_VERTICAL) != 0 ? 0 : _minEnumerableIndex;
                }
            }

            public override int MinEnumerableDataIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _minEnumerableIndex;
                }
            }

            public override int MaxEnumerableDataIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _maxEnumerableIndex;
                }
            }

            /// <summary>
            /// Maps the source's first error into this window: source index 6 in window [4, 8)
            /// gives 2. A negative source result is passed on, and an index outside the window
            /// gives -1.
            /// </summary>
            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                var dataIndex = _wrapper.ToFirstError(relInfo, resetIterator);
                if (dataIndex < 0)
                    return dataIndex;
                if (dataIndex >= _startIndex && dataIndex < _endIndex)
                    return dataIndex - _startIndex;
                return -1;
            }

            /// <summary>
            /// Clips the source's enumerable range to the window and makes it relative. Source
            /// range 2 to 10 with window [4, 8) gives 0 to 3, and source range 5 to 6 gives 1 to 2.
            /// A source range that misses the window sets both to -1.
            /// </summary>
            private void InitEdge()
            {
                _options |= MASK_EDGEINITED;
                _minEnumerableIndex = _wrapper.MinEnumerableDataIndex;
                _maxEnumerableIndex = _wrapper.MaxEnumerableDataIndex;
                if (_minEnumerableIndex < 0 || _minEnumerableIndex >= _endIndex ||
                    _maxEnumerableIndex < _startIndex)
                {
                    _minEnumerableIndex = -1;
                    _maxEnumerableIndex = -1;
                }
                else
                {
                    if (_minEnumerableIndex > _startIndex)
                    {
                        _minEnumerableIndex -= _startIndex;
                    }
                    else
                    {
                        _minEnumerableIndex = 0;
                    }
                    if (_maxEnumerableIndex < _endIndex)
                    {
                        _maxEnumerableIndex -= _startIndex;
                    }
                    else
                    {
                        _maxEnumerableIndex = _endIndex - _startIndex - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Rectangular window over a source grid, covering rows [_startRow, _endRow) and columns
        /// [_startCol, _endCol). Cell reads and MoveTo add the window origin, and enumeration runs
        /// on the source's iterator, jumping back into the window where needed.
        /// </summary>
        [CXXSeparateInnerClass]
        private class RangeDataWrapperSub2D : RangeDataWrapperWrapper
        {
            private const int MASK_EDGEINITED = 0x80;
            private readonly int _startRow;
            private readonly int _endRow;
            private readonly int _startCol;
            private readonly int _endCol;
            private int _maxEnumerableRow;
            private int _minEnumerableCol;
            private int _maxEnumerableCol;
            /// <summary>
            /// -1 until the edges are known, and also afterwards when the window holds nothing
            /// enumerable; the four fields are relative to the window origin once MASK_EDGEINITED
            /// is set.
            /// </summary>
            private int _minEnumerableRow = -1;

            public RangeDataWrapperSub2D(IRangeDataWrapperFormulaNode wrapper, RefMode refMode, FormulaNodeType baseType, int startRow, int startCol, int endRow, int endCol)
                : base(wrapper, refMode, baseType)
            {
                _startRow = startRow;
                _endRow = endRow;
                _startCol = startCol;
                _endCol = endCol;
            }

            /// <summary>
            /// Copies the window and, when the options keep MASK_EDGEINITED, the cached edges.
            /// </summary>
            private RangeDataWrapperSub2D(RangeDataWrapperSub2D source, IRangeDataWrapperFormulaNode wrapper, int options)
                : base(wrapper, options)
            {
                _startRow = source._startRow;
                _endRow = source._endRow;
                _startCol = source._startCol;
                _endCol = source._endCol;
                if ((options & MASK_EDGEINITED) != 0)
                {
                    _minEnumerableRow = source._minEnumerableRow;
                    _minEnumerableCol = source._minEnumerableCol;
                    _maxEnumerableRow = source._maxEnumerableRow;
                    _maxEnumerableCol = source._maxEnumerableCol;
                }
            }

            /// <summary>
            /// Clears the edge flag when the new source's data may differ.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperSub2D(this, source, sameData? _options : (_options & ~MASK_EDGEINITED));
            }

            public override int RowCount { get { return _endRow - _startRow; } }

            public override int ColumnCount { get { return _endCol - _startCol; } }

            /// <summary>
            /// Rows times columns of the window, e.g. rows [1, 3) and columns [2, 5) give 2 * 3 =
            /// 6.
            /// </summary>
            public override int DataCount { get { return (_endRow - _startRow) * (_endCol - _startCol); } }

            public override bool Single { get { return false; } }

            public override bool SingleRow { get { return false; } }

            public override bool SingleColumn { get { return false; } }

            /// <summary>
            /// Offsets by the window origin: (0, 0) reads the source at (_startRow, _startCol).
            /// </summary>
            public override IFormulaCalcNode GetValue(int row, int column)
            {
                return _wrapper.GetValue(_startRow + row, _startCol + column);
            }

            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                var colCount = _endRow - _startRow;
                return _wrapper.GetValue(_startRow + dataIndex / colCount, _startCol + dataIndex % colCount);
            }

            public override bool MoveTo(int row, int col)
            {
                return _wrapper.MoveTo(_startRow + row, _startCol + col);
            }

            public override bool MoveToSequence(int dataIndex)
            {
                var colCount = _endRow - _startRow;
                return _wrapper.MoveTo(_startRow + dataIndex / colCount, _startCol + dataIndex % colCount);
            }

            /// <summary>
            /// Advances the source and pulls it back inside the window. A row before the window
            /// jumps to its first cell, and a row at or after _endRow ends enumeration. A column
            /// outside the window restarts at _startCol on the same or next row through MoveTo,
            /// repeated until a cell lands inside. With columns [2, 4) and the source at (1, 5),
            /// the row becomes 2 and MoveTo(2, 2) may land on (2, 3).
            /// </summary>
            public override bool MoveNext()
            {
                if (!_wrapper.MoveNext())
                    return false;
                var row = _wrapper.RowIndex;
                if (row < _startRow)
                {
                    if (!_wrapper.MoveTo(_startRow, _startCol))
                        return false;
                    row = _wrapper.RowIndex;
                }
                if (row >= _endRow)
                    return false;
                var col = _wrapper.ColumnIndex;
                if (col >= _endCol)
                {
                    row++;
                    if (row >= _endRow)
                        return false;
                }
                else if (col >= _startCol)
                    return true;
                for (;;)
                {
                    if (!_wrapper.MoveTo(row, _startCol))
                        return false;
                    row = _wrapper.RowIndex;
                    if (row >= _endRow)
                        return false;
                    col = _wrapper.ColumnIndex;
                    if (col >= _endCol)
                    {
                        row++;
                        if (row >= _endRow)
                            return false;
                    }
                    else if (col >= _startCol)
                        return true;
                }
            }

            public override IFormulaCalcNode Current
            {
                get { return _wrapper.Current; }
            }

            /// <summary>
            /// Window-relative position of the source cursor.
            /// </summary>
            public override int RowIndex { get { return _wrapper.RowIndex - _startRow; } }

            public override int ColumnIndex { get { return _wrapper.ColumnIndex - _startCol; } }

            public override int DataIndex
            {
                get { return (_wrapper.RowIndex - _startRow) * (_endRow - _startRow) + _wrapper.ColumnIndex - _startCol; }
            }

            /// <summary>
            /// Row requests go straight to the source with the window's column span, so the result
            /// wraps the source rather than this view; e.g. row 1 of a window at origin (2, 3) is
            /// source row 3 starting at column 3.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                return _wrapper.GetSingleRow(row + _startRow, _startCol, _endCol - _startCol, RefMode, BaseType);
            }

            /// <summary>
            /// Offsets are translated into source coordinates before the source slices.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
            {
                return _wrapper.GetSingleRow(row + _startRow, _startCol + colOffset, colCount, refMode, baseType);
            }

            /// <summary>
            /// Column counterpart, using the window's row span.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                return _wrapper.GetSingleColumn(column + _startCol, _startRow, _endRow - _startRow, RefMode, BaseType);
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
            {
                return _wrapper.GetSingleColumn(column + _startCol, _startRow + rowOffset, rowCount, refMode, baseType);
            }

            /// <summary>
            /// Same two-case shortcut as the 1D view, per axis. Edges are cached when the source's
            /// box misses the window (all -1) or sits wholly inside it (shifted to the origin). A
            /// partial overlap returns false and leaves clipping to InitEdge.
            /// </summary>
            public override bool EnumerableEdgeInited
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) != 0) return true;
                    if (_minEnumerableRow > -1 || !_wrapper.EnumerableEdgeInited) return false;
                    _minEnumerableRow = _wrapper.MinEnumerableRowIndex;
                    _minEnumerableCol = _wrapper.MinEnumerableColumnIndex;
                    _maxEnumerableRow = _wrapper.MaxEnumerableRowIndex;
                    _maxEnumerableCol = _wrapper.MaxEnumerableColumnIndex;
                    if (_minEnumerableRow < 0 || _minEnumerableRow >= _endRow ||
                        _maxEnumerableRow < _startRow || _minEnumerableCol >= _endCol || _maxEnumerableCol < _startCol)
                    {
                        _minEnumerableRow = -1;
                        _maxEnumerableRow = -1;
                        _minEnumerableCol = -1;
                        _maxEnumerableCol = -1;
                        _options |= MASK_EDGEINITED;
                        return true;
                    }
                    if (_minEnumerableRow >= _startRow && _minEnumerableCol >= _startCol &&
                        _maxEnumerableRow < _endRow && _maxEnumerableCol < _endCol)
                    {
                        _minEnumerableRow -= _startRow;
                        _maxEnumerableRow -= _startRow;
                        _minEnumerableCol -= _startCol;
                        _maxEnumerableCol -= _startCol;
                        _options |= MASK_EDGEINITED;
                        return true;
                    }
                    return false;
                }
            }

            public override int MaxEnumerableRowIndex
            {
                get
                {
                    // Built on first read through InitEdge.
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _maxEnumerableRow;
                }
            }

            public override int MaxEnumerableColumnIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _maxEnumerableCol;
                }
            }

            public override int MinEnumerableRowIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _minEnumerableRow;
                }
            }

            public override int MinEnumerableColumnIndex
            {
                get
                {
                    if ((_options & MASK_EDGEINITED) == 0) InitEdge();
                    return _minEnumerableCol;
                }
            }

            /// <summary>
            /// Uses the source's answer directly only when it falls in the window's first row and
            /// columns. For example, with a 10-column source, an error at 23 (row 2, column 3) and
            /// a window at row 2 with columns [1, 5), the result is 0 * 4 + 2 = 2. Otherwise the
            /// base scan runs over this view. A negative source result means no error at all.
            /// </summary>
            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                var dataIndex = _wrapper.ToFirstError(relInfo, resetIterator);
                if (dataIndex < 0)
                    return dataIndex;
                var colCount = _wrapper.ColumnCount;
                var row = dataIndex / colCount;
                var col = dataIndex % colCount;
                if (row == _startRow && col >= _startCol && col < _endCol)
                {
                    return (row - _startRow) * (_endCol - _startCol) + col - _startCol;
                }
                return base.ToFirstError(relInfo, resetIterator);
            }

            /// <summary>
            /// Clips each source bound to the window and makes it relative: source rows 0 to 9 with
            /// window rows [2, 5) give rows 0 to 2. A box that misses the window on either axis
            /// sets all four bounds to -1.
            /// </summary>
            private void InitEdge()
            {
                _options |= MASK_EDGEINITED;
                var wrapper = _wrapper;
                var minRow = wrapper.MinEnumerableRowIndex;
                var minCol = wrapper.MinEnumerableColumnIndex;
                var maxRow = wrapper.MaxEnumerableRowIndex;
                var maxCol = wrapper.MaxEnumerableColumnIndex;
                if (minRow < 0 || minRow >= _endRow ||
                    maxRow < _startRow || minCol >= _endCol || maxCol < _startCol)
                {
                    _minEnumerableRow = -1;
                    _maxEnumerableRow = -1;
                    _minEnumerableCol = -1;
                    _maxEnumerableCol = -1;
                }
                else
                {
                    if (minRow > _startRow)
                    {
                        _minEnumerableRow = minRow - _startRow;
                    }
                    else
                    {
                        _minEnumerableRow = 0;
                    }
                    if (minCol > _startCol)
                    {
                        _minEnumerableCol = minCol - _startCol;
                    }
                    else
                    {
                        _minEnumerableCol = 0;
                    }
                    if (maxRow < _endRow)
                    {
                        _maxEnumerableRow = maxRow - _startRow;
                    }
                    else
                    {
                        _maxEnumerableRow = _endRow - _startRow - 1;
                    }
                    if (maxCol < _endCol)
                    {
                        _maxEnumerableCol = maxCol - _startCol;
                    }
                    else
                    {
                        _maxEnumerableCol = _endCol - _startCol - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Transposed view of a general 2D source, where this view's row r and column c read source
        /// (c, r). It keeps its own cursor and walks this view row by row, which is column by
        /// column in the source, using the source's IsDefault to skip cells. When the source's
        /// enumerable bounds are known, the walk stops at them.
        /// </summary>
        [CXXSeparateInnerClass]
        private class RangeDataWrapperTranspose : RangeDataWrapperWrapper
        {
            /// <summary>
            /// Cursor in this view's coordinates; _value holds the node the last successful move
            /// read.
            /// </summary>
            private int _rowIndex;
            private int _colIndex;
            private IFormulaCalcNode _value;

            public RangeDataWrapperTranspose(IRangeDataWrapperFormulaNode source)
                : base(source)
            {
            }

            public RangeDataWrapperTranspose(IRangeDataWrapperFormulaNode source, RefMode refMode,
                FormulaNodeType baseType)
                : base(source, refMode, baseType)
            {
            }

            public RangeDataWrapperTranspose(IRangeDataWrapperFormulaNode source, int options)
                : base(source, options)
            {
            }

            /// <summary>
            /// Nothing here depends on the data, so sameData is not needed.
            /// </summary>
            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperTranspose(source, _options);
            }

            public override int RowCount { get { return _wrapper.ColumnCount; } }

            public override int ColumnCount { get { return _wrapper.RowCount; } }

            public override IFormulaCalcNode GetValue(int row, int col)
            {
                return _wrapper.GetValue(col, row);
            }

            /// <summary>
            /// Parks the cursor just before (0, 0) so the first MoveNext reads that cell.
            /// </summary>
            public override void ResetIterator()
            {
                _rowIndex = 0;
                _colIndex = -1;
            }

            /// <summary>
            /// rowC bounds _colIndex because this view's columns are source rows, and the outer
            /// test bounds _rowIndex by source columns; with known edges only cells up to the
            /// source's max enumerable row and column are visited. The first candidate is tried
            /// before the loop, and each later step moves one column, wrapping to the next row. For
            /// a 3-row source without edges, the cursor wraps from (0, 2) to (1, 0).
            /// </summary>
            public override bool MoveNext()
            {
                _colIndex++;
                int rowC = _wrapper.EnumerableEdgeInited ? _wrapper.MaxEnumerableRowIndex + 1 : _wrapper.RowCount;
                if (_colIndex >= rowC)
                {
                    _rowIndex++;
                    if (_rowIndex >= (_wrapper.EnumerableEdgeInited
                        ? _wrapper.MaxEnumerableColumnIndex + 1
                        : _wrapper.ColumnCount))
                        return false;
                    _colIndex = 0;
                }
                _value = _wrapper.GetValue(_colIndex, _rowIndex);
                if (!_wrapper.IsDefault(_value))
                {
                    return true;
                }
                var colC = _wrapper.EnumerableEdgeInited ? _wrapper.MaxEnumerableColumnIndex + 1 : _wrapper.ColumnCount;
                while(true)
                {
                    _colIndex++;
                    if (_colIndex >= rowC)
                    {
                        _rowIndex++;
                        if (_rowIndex >= colC)
                            return false;
                        _colIndex = 0;
                    }
                    _value = _wrapper.GetValue(_colIndex, _rowIndex);
                    if (!_wrapper.IsDefault(_value))
                    {
                        return true;
                    }
                }
            }


            public override IFormulaCalcNode Current
            {
                get { return _value; }
            }

            /// <summary>
            /// Places the cursor one step before (row, col) and lets MoveNext find the next
            /// non-default cell. A column past the bound moves to the start of the next row, and a
            /// row past the bound parks the cursor at the end and returns false.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                int rowC = _wrapper.EnumerableEdgeInited ? _wrapper.MaxEnumerableColumnIndex + 1 : _wrapper.ColumnCount;
                int colC = _wrapper.EnumerableEdgeInited ? _wrapper.MaxEnumerableRowIndex + 1 : _wrapper.RowCount;
                _rowIndex = row;
                if (col >= colC)
                {
                    _rowIndex++;
                    _colIndex = -1;
                }
                else
                {
                    _colIndex = col - 1;
                }
                if (_rowIndex >= rowC)
                {
                    _rowIndex = rowC;
                    _colIndex = colC;
                    return false;
                }

                return MoveNext();
            }

            public override bool MoveToSequence(int dataIndex)
            {
                return MoveTo(dataIndex % _wrapper.RowCount, dataIndex / _wrapper.ColumnCount);
            }

            public override int RowIndex
            {
                get { return _rowIndex; }
            }

            public override int ColumnIndex
            {
                get { return _colIndex; }
            }

            public override int DataIndex { get { return _rowIndex * _wrapper.ColumnCount + _colIndex; } }

            /// <summary>
            /// A row of this view is a source column laid out horizontally with To1D.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                return _wrapper.GetSingleColumn(row).To1D(0, _wrapper.RowCount, false, RefMode, BaseType);
            }

            /// <summary>
            /// Slices the source column first, then lays the slice out horizontally.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
            {
                return _wrapper.GetSingleColumn(row, colOffset, colCount).To1D(0, colCount, false, refMode, baseType);
            }

            /// <summary>
            /// A column of this view is a source row laid out vertically.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                return _wrapper.GetSingleRow(column).To1D(0, _wrapper.ColumnCount, true, RefMode, BaseType);
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
            {
                return _wrapper.GetSingleRow(column, rowOffset, rowCount).To1D(0, rowCount, true, refMode, baseType);
            }

            /// <summary>
            /// Slicing swaps offsets and counts into source coordinates and transposes the source
            /// slice: Sub(1, 0, 2, 4) here takes source rows 0 to 3 and columns 1 to 2.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount, RefMode refMode, FormulaNodeType baseType)
            {
                return new RangeDataWrapperTranspose(_wrapper.Sub(colOffset, rowOffset, colCount, rowCount), refMode, baseType);
            }

            public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount)
            {
                return new RangeDataWrapperTranspose(_wrapper.Sub(colOffset, rowOffset, colCount, rowCount), _options);
            }

            /// <summary>
            /// Transposing again gives back the source instead of a second view.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Transpose()
            {
                return _wrapper;
            }

            public override bool EnumerableEdgeInited
            {
                get { return _wrapper.EnumerableEdgeInited; }
            }

            /// <summary>
            /// The bounds swap axes because this view's rows are source columns.
            /// </summary>
            public override int MinEnumerableRowIndex
            {
                get { return _wrapper.MinEnumerableColumnIndex; }
            }

            public override int MaxEnumerableRowIndex
            {
                get { return _wrapper.MaxEnumerableColumnIndex; }
            }

            public override int MinEnumerableColumnIndex
            {
                get { return _wrapper.MinEnumerableRowIndex; }
            }

            public override int MaxEnumerableColumnIndex
            {
                get { return _wrapper.MaxEnumerableRowIndex; }
            }

            /// <summary>
            /// The source's first-error index is in source order, so it only shows whether any
            /// error exists; when one does, the base scan finds it in this view's order.
            /// </summary>
            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                var dataIndex = _wrapper.ToFirstError(relInfo, resetIterator);
                if (dataIndex < 0)
                    return dataIndex;
                return base.ToFirstError(relInfo, resetIterator);
            }
        }

        /// <summary>
        /// Transposed view of a source that is a single row or column. Data order is the same in
        /// both, so MoveNext, Current and MoveToSequence go straight to the source and only the
        /// coordinates swap.
        /// </summary>
        [CXXSeparateInnerClass]
        private class RangeDataWrapperTranspose1D : RangeDataWrapperWrapper
        {
            public RangeDataWrapperTranspose1D(IRangeDataWrapperFormulaNode source)
                : base(source)
            {
            }

            public RangeDataWrapperTranspose1D(IRangeDataWrapperFormulaNode source, RefMode refMode,
                FormulaNodeType baseType)
                : base(source, refMode, baseType)
            {
            }

            public RangeDataWrapperTranspose1D(IRangeDataWrapperFormulaNode source, int options)
                : base(source, options)
            {
            }

            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperTranspose1D(source, _options);
            }

            public override int RowCount { get { return _wrapper.ColumnCount; } }

            public override int ColumnCount { get { return _wrapper.RowCount; } }

            public override IFormulaCalcNode GetValue(int row, int col)
            {
                return _wrapper.GetValue(col, row);
            }

            /// <summary>
            /// Uses the source's own cursor, so this view and its source share iteration state.
            /// </summary>
            public override bool MoveNext()
            {
                return _wrapper.MoveNext();
            }

            public override IFormulaCalcNode Current
            {
                get { return _wrapper.Current; }
            }

            public override bool MoveTo(int row, int col)
            {
                return _wrapper.MoveTo(col, row);
            }

            public override bool MoveToSequence(int dataIndex)
            {
                return _wrapper.MoveToSequence(dataIndex);
            }

            /// <summary>
            /// Coordinates swap: this view's row is the source's column.
            /// </summary>
            public override int RowIndex { get { return _wrapper.ColumnIndex; } }

            public override int ColumnIndex { get { return _wrapper.RowIndex; } }

            /// <summary>
            /// If the source is one column, this view is one row and returns itself; otherwise this
            /// view is a column, and row picks one cell by data index.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                if (_wrapper.SingleColumn)
                    return this;
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(row), RefMode, BaseType, _wrapper.ContainsVariableItem);
            }

            /// <summary>
            /// When this view is a column (the source being a row), a single cell is returned. A
            /// whole slice with matching source mode and type returns this view, and any other
            /// slice cuts the source column and transposes it.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if (_wrapper.SingleRow)
                    return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(row), refMode, baseType, _wrapper.ContainsVariableItem);
                if (colOffset == 0 && colCount == _wrapper.RowCount && _wrapper.IsOf(refMode, baseType))
                    return this;
                return new RangeDataWrapperTranspose1D(_wrapper.GetSingleColumn(0, colOffset, colCount, refMode, baseType));
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                if (_wrapper.SingleRow)
                    return this;
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(column), RefMode, BaseType, _wrapper.ContainsVariableItem);
            }

            /// <summary>
            /// Column counterpart: a source column makes this view a row, so one cell is returned;
            /// otherwise the source row is sliced and transposed.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if (_wrapper.SingleColumn)
                    return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(column), refMode, baseType, _wrapper.ContainsVariableItem);
                if (rowOffset == 0 && rowCount == _wrapper.ColumnCount && _wrapper.IsOf(refMode, baseType))
                    return this;
                return new RangeDataWrapperTranspose1D(_wrapper.GetSingleRow(0, rowOffset, rowCount, refMode, baseType));
            }

            /// <summary>
            /// This view has a single row or column, so only the offset and count along that axis
            /// are used.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                if (_wrapper.SingleRow)
                    return GetSingleColumn(0, rowOffset, rowCount, refMode, baseType);
                return GetSingleRow(0, colOffset, colCount, refMode, baseType);
            }

            public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount)
            {
                if (_wrapper.SingleRow)
                    return GetSingleColumn(0, rowOffset, rowCount);
                return GetSingleRow(0, colOffset, colCount);
            }

            /// <summary>
            /// Transposing again gives back the source.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Transpose()
            {
                return _wrapper;
            }

            public override bool EnumerableEdgeInited
            {
                get { return _wrapper.EnumerableEdgeInited; }
            }

            public override int MinEnumerableRowIndex
            {
                get { return _wrapper.MinEnumerableColumnIndex; }
            }

            public override int MaxEnumerableRowIndex
            {
                get { return _wrapper.MaxEnumerableColumnIndex; }
            }

            public override int MinEnumerableColumnIndex
            {
                get { return _wrapper.MinEnumerableRowIndex; }
            }

            public override int MaxEnumerableColumnIndex
            {
                get { return _wrapper.MaxEnumerableRowIndex; }
            }

            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                var dataIndex = _wrapper.ToFirstError(relInfo, resetIterator);
                if (dataIndex < 0)
                    return dataIndex;
                return base.ToFirstError(relInfo, resetIterator);
            }
        }
        
        /// <summary>
        /// Reversed view of a source that is a single row or column, where view index i reads
        /// source index _maxDataIndex - i. Its own cursor _dataIndex counts down through source
        /// indices and skips cells the source calls default, so enumeration still runs in ascending
        /// view order.
        /// </summary>
        [CXXSeparateInnerClass]
        private class RangeDataWrapperReversed1D : RangeDataWrapperWrapper
        {
            /// <summary>
            /// _maxDataIndex is the last source index, _wMin the lowest source index worth visiting
            /// (the source's enumerable minimum when known), and _dataIndex sits one above the next
            /// candidate.
            /// </summary>
            private readonly int _maxDataIndex;
            private int _wMin;
            private int _dataIndex;
            private IFormulaCalcNode _value;

            /// <summary>
            /// Starts the cursor above the source's enumerable maximum when edges are known,
            /// otherwise above the last index, e.g. DataCount 5 gives 5 and the first MoveNext
            /// reads 4.
            /// </summary>
            public RangeDataWrapperReversed1D(IRangeDataWrapperFormulaNode source, int options)
                : base(source, options)
            {
                _dataIndex = _wrapper.DataCount;
                _maxDataIndex = _dataIndex - 1;
                if (_wrapper.EnumerableEdgeInited)
                {
                    _wMin = _wrapper.MinEnumerableDataIndex;
                    _dataIndex = _wrapper.MaxEnumerableDataIndex + 1;
                }
                else
                {
                    _wMin = 0;
                }
            }

            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperReversed1D(source, _options);
            }

            /// <summary>
            /// Mirrors along the axis that has more than one cell: with 5 cells in a row, column 1
            /// reads source index 3.
            /// </summary>
            public override IFormulaCalcNode GetValue(int row, int col)
            {
                return _wrapper.GetValueBySequence(_maxDataIndex - (_wrapper.SingleRow ? col : row));
            }

            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                return _wrapper.GetValueBySequence(_maxDataIndex - dataIndex);
            }

            /// <summary>
            /// Rebuilds the start point; when edges are unknown, _wMin keeps its earlier value.
            /// </summary>
            public override void ResetIterator()
            {
                if (_wrapper.EnumerableEdgeInited)
                {
                    _wMin = _wrapper.MinEnumerableDataIndex;
                    _dataIndex = _wrapper.MaxEnumerableDataIndex + 1;
                }
                else
                {
                    _dataIndex = _maxDataIndex + 1;
                }
            }

            /// <summary>
            /// Steps down before reading, stops below _wMin and skips defaults. For source cells 0
            /// to 4 with non-default values only at 1 and 3, the first call returns source 3 (view
            /// index 1) and the next returns source 1 (view index 3).
            /// </summary>
            public override bool MoveNext()
            {
                _dataIndex--;
                if (_dataIndex < _wMin)
                    return false;
                _value = _wrapper.GetValueBySequence(_dataIndex);
                if (!_wrapper.IsDefault(_value))
                {
                    return true;
                }
                _dataIndex--;
                while(_dataIndex >= _wMin)
                {
                    _value = _wrapper.GetValueBySequence(_dataIndex);
                    if (!_wrapper.IsDefault(_value))
                    {
                        return true;
                    }
                    _dataIndex--;
                }
                return false;
            }

            public override IFormulaCalcNode Current
            {
                get { return _value; }
            }

            public override bool MoveTo(int row, int col)
            {
                _dataIndex = _wrapper.SingleRow ? col + 1 : row + 1;
                return MoveNext();
            }

            public override bool MoveToSequence(int dataIndex)
            {
                _dataIndex = dataIndex;
                return MoveNext();
            }

            public override int RowIndex { get { return _wrapper.SingleRow ? 1 : _maxDataIndex - _dataIndex; } }

            public override int ColumnIndex
            {
                get { return _wrapper.SingleRow ? _maxDataIndex - _dataIndex : 1; }
            }

            /// <summary>
            /// Mirrored cursor position: source index 3 of 5 is view index 1.
            /// </summary>
            public override int DataIndex { get { return _maxDataIndex - _dataIndex; } }

            /// <summary>
            /// A reversed row is still a single row, so the row argument is not used; for a column
            /// the mirrored cell is returned.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                if (_wrapper.SingleRow)
                    return this;
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_maxDataIndex - row), RefMode, BaseType,
                    ContainsVariableItem);
            }

            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
            {
                if (_wrapper.SingleRow)
                {
                    // The whole reversed row with matching mode and type is this view itself.
                    if (colOffset == 0 && colCount == _maxDataIndex + 1 && IsOf(refMode, baseType))
                        return this;
                    return _wrapper.GetSingleRow(0, colOffset, colCount, refMode, baseType).Reverse();
                }
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_maxDataIndex - row), refMode, baseType, ContainsVariableItem);
            }

            /// <summary>
            /// Column counterpart of GetSingleRow.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                if (_wrapper.SingleColumn)
                    return this;
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_maxDataIndex - column), RefMode, BaseType, ContainsVariableItem);
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
            {
                if (_wrapper.SingleColumn)
                {
                    if (rowOffset == 0 && rowCount == _maxDataIndex + 1 && IsOf(refMode, baseType))
                        return this;
                    return _wrapper.GetSingleColumn(0, rowOffset, rowCount, refMode, baseType).Reverse();
                }
                return new RangeDataWrapperSingle(_wrapper.GetValueBySequence(_maxDataIndex - column), refMode, baseType, ContainsVariableItem);
            }

            public override bool EnumerableEdgeInited
            {
                get { return _wrapper.EnumerableEdgeInited; }
            }

            /// <summary>
            /// Bounds mirror with min and max swapped: with 5 cells, a source range of 0 to 2
            /// becomes 2 to 4, and the cross axis is 0.
            /// </summary>
            public override int MinEnumerableRowIndex
            {
                get { return _wrapper.SingleRow ? 0 : _maxDataIndex - _wrapper.MaxEnumerableRowIndex; }
            }

            public override int MaxEnumerableRowIndex
            {
                get { return _wrapper.SingleRow ? 0 : _maxDataIndex - _wrapper.MinEnumerableRowIndex; }
            }

            public override int MinEnumerableColumnIndex
            {
                get { return _wrapper.SingleRow ? _maxDataIndex - _wrapper.MaxEnumerableColumnIndex : 0; }
            }

            public override int MaxEnumerableColumnIndex
            {
                get { return _wrapper.SingleRow ? _maxDataIndex - _wrapper.MinEnumerableColumnIndex : 0; }
            }

            /// <summary>
            /// Reversing again gives back the source.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Reverse()
            {
                return _wrapper;
            }

            /// <summary>
            /// The source index is in mirrored order, so it only shows whether an error exists; the
            /// position comes from the base scan.
            /// </summary>
            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                var dataIndex = _wrapper.ToFirstError(relInfo, resetIterator);
                if (dataIndex < 0)
                    return dataIndex;
                return base.ToFirstError(relInfo, resetIterator);
            }
        }

        /// <summary>
        /// Reversed view of a general 2D source, mirrored on both axes, where view (r, c) reads
        /// source (_maxRowIndex - r, _maxColIndex - c). Its own cursor walks view cells row by row,
        /// skipping source defaults. When the source's edges are known, the walk is narrowed to the
        /// mirrored enumerable box.
        /// </summary>
        [CXXSeparateInnerClass]
        private class RangeDataWrapperReversed2D : RangeDataWrapperWrapper
        {
            /// <summary>
            /// Last row and column of the source, fixed at construction.
            /// </summary>
            private readonly int _maxRowIndex;
            private readonly int _maxColIndex;
            private int _rowIndex;
            private int _colIndex;
            private IFormulaCalcNode _value;

            public RangeDataWrapperReversed2D(IRangeDataWrapperFormulaNode source, int options)
                : base(source, options)
            {
                _maxRowIndex = source.RowCount - 1;
                _maxColIndex = source.ColumnCount - 1;
            }

            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new RangeDataWrapperReversed2D(source, _options);
            }

            public override IFormulaCalcNode GetValue(int row, int col)
            {
                return _wrapper.GetValue(_maxRowIndex - row, _maxColIndex - col);
            }

            /// <summary>
            /// Starts the column cursor one before the first view column that can hold data: with 5
            /// columns and a source max enumerable column of 2, that is view column 2, so _colIndex
            /// starts at 1. The row cursor starts at 0 even when edges are known.
            /// </summary>
            public override void ResetIterator()
            {
                _rowIndex = 0;
                _colIndex = _wrapper.EnumerableEdgeInited ? _maxColIndex - _wrapper.MaxEnumerableColumnIndex - 1 : -1;
            }

            /// <summary>
            /// colI is the last view column with data, the mirror of the source minimum column. A
            /// finished row moves to the next and restarts at the mirror of the source maximum
            /// column, and rows end at the mirror of the source minimum row.
            /// </summary>
            public override bool MoveNext()
            {
                _colIndex++;
                int colI = _wrapper.EnumerableEdgeInited ? _maxColIndex - _wrapper.MinEnumerableColumnIndex : _maxColIndex;
                if (_colIndex > colI)
                {
                    _rowIndex++;
                    if (_rowIndex > (_wrapper.EnumerableEdgeInited
                        ? _maxRowIndex - _wrapper.MinEnumerableRowIndex
                        : _maxRowIndex))
                        return false;
                    _colIndex = _wrapper.EnumerableEdgeInited ? _maxColIndex - _wrapper.MaxEnumerableColumnIndex : 0;
                }
                _value = _wrapper.GetValue(_maxRowIndex - _rowIndex, _maxColIndex - _colIndex);
                if (!_wrapper.IsDefault(_value))
                {
                    return true;
                }
                var rowI = _wrapper.EnumerableEdgeInited ? _maxRowIndex - _wrapper.MinEnumerableRowIndex : _maxRowIndex;
                while (true)
                {
                    _colIndex++;
                    if (_colIndex > colI)
                    {
                        _rowIndex++;
                        if (_rowIndex > rowI)
                            return false;
                        _colIndex = _wrapper.EnumerableEdgeInited ? _maxColIndex - _wrapper.MaxEnumerableColumnIndex : 0;
                    }
                    _value = _wrapper.GetValue(_maxRowIndex - _rowIndex, _maxColIndex - _colIndex);
                    if (!_wrapper.IsDefault(_value))
                    {
                        return true;
                    }
                }
            }

            public override IFormulaCalcNode Current
            {
                get { return _value; }
            }

            /// <summary>
            /// Places the cursor one step before (row, col) and lets MoveNext search; a column past
            /// the data bound moves to the next row, and a row past it parks the cursor below the
            /// last data row.
            /// </summary>
            public override bool MoveTo(int row, int col)
            {
                int rowI = _wrapper.EnumerableEdgeInited ? _maxRowIndex - _wrapper.MinEnumerableRowIndex : _maxRowIndex;
                int colI = _wrapper.EnumerableEdgeInited ? _maxColIndex - _wrapper.MinEnumerableColumnIndex : _maxColIndex;
                _rowIndex = row;
                if (col > colI)
                {
                    _rowIndex++;
                    _colIndex = -1;
                }
                else
                {
                    _colIndex = col - 1;
                }
                if (_rowIndex > rowI)
                {
                    _rowIndex = rowI + 1;
                    _colIndex = 0;
                    return false;
                }

                return MoveNext();
            }

            public override bool MoveToSequence(int dataIndex)
            {
                return MoveTo(dataIndex % _wrapper.RowCount, dataIndex / _wrapper.ColumnCount);
            }

            public override int RowIndex
            {
                get { return _rowIndex; }
            }

            public override int ColumnIndex
            {
                get { return _colIndex; }
            }

            public override int DataIndex { get { return _rowIndex * _wrapper.RowCount + _colIndex; } }

            /// <summary>
            /// Takes the mirrored source row in full and reverses it, so view column 0 is the
            /// source's last column.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
            {
                return _wrapper.GetSingleRow(_maxRowIndex - row, 0, _maxColIndex + 1, RefMode, BaseType).Reverse();
            }

            public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                // View columns [colOffset, colOffset + colCount) map to source columns starting at
                // _maxColIndex - colOffset - colCount + 1: with _maxColIndex 4, offset 1 and count
                // 2, the source slice is columns 2 to 3, then reversed.
                return _wrapper.GetSingleRow(_maxRowIndex - row, _maxColIndex - colOffset - colCount + 1, colCount,
                    refMode, baseType).Reverse();
            }

            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
            {
                return _wrapper.GetSingleColumn(_maxColIndex - column, 0, _maxRowIndex + 1, RefMode, BaseType).Reverse();
            }

            /// <summary>
            /// Same mapping on rows for a column slice.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
                RefMode refMode, FormulaNodeType baseType)
            {
                return _wrapper.GetSingleColumn(_maxColIndex - column, _maxRowIndex - rowOffset - rowCount + 1, rowCount,
                    refMode, baseType).Reverse();
            }

            public override bool EnumerableEdgeInited
            {
                get { return _wrapper.EnumerableEdgeInited; }
            }

            /// <summary>
            /// Bounds mirror on both axes with min and max swapped: with 5 rows, a source range of
            /// rows 1 to 2 gives view rows 2 to 3.
            /// </summary>
            public override int MinEnumerableRowIndex
            {
                get { return _maxRowIndex - _wrapper.MaxEnumerableRowIndex; }
            }

            public override int MaxEnumerableRowIndex
            {
                get { return _maxRowIndex - _wrapper.MinEnumerableRowIndex; }
            }

            public override int MinEnumerableColumnIndex
            {
                get { return _maxColIndex - _wrapper.MaxEnumerableColumnIndex; }
            }

            public override int MaxEnumerableColumnIndex
            {
                get { return _maxColIndex - _wrapper.MinEnumerableColumnIndex; }
            }

            /// <summary>
            /// Reversing again gives back the source.
            /// </summary>
            public override IRangeDataWrapperFormulaNode Reverse()
            {
                return _wrapper;
            }

            /// <summary>
            /// The source's first error only shows whether any exists; the base scan finds it in
            /// this view's order.
            /// </summary>
            public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
            {
                var dataIndex = _wrapper.ToFirstError(relInfo, resetIterator);
                if (dataIndex < 0)
                    return dataIndex;
                return base.ToFirstError(relInfo, resetIterator);
            }
        }
    }
}
