/*
 * Collects a function's parameters one index at a time, keeping scalar values in _vParams and
 * multi-cell range wrappers in _wrappers, then merges the wrappers into one combined wrapper whose
 * values come from an algorithm built by the subclass. SetWrapper and SetSingleParam must be
 * called for the parameters before BuildWrapper, because they build up the state BuildWrapper
 * reads: counts and first indices of single-row, single-column and 2D wrappers, the largest row
 * and column counts, and whether sizes disagree. BuildWrapper picks a wrapper class by result
 * shape and wrapper count, and an algorithm by where the wrappers sit among the parameters: a run
 * from index 0, a contiguous run from an offset, or an explicit index list. While CacheForShare is
 * set, both phases also clear dimension flags from the shared SharedWrapperCacheType.
 * CombinedWrapperBuilderFunction supplies the function-specific algorithms, result mode and share
 * checks.
 */
using System;
using Aspose.Cells.Calculate;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Subclasses provide RefMode, BaseType and the five algorithm factories; this base decides
    /// which factory to call and which wrapper class to return.
    /// </summary>
    internal abstract class CombinedWrapperBuilder
    {
        /// <summary>
        /// Set when two non-single wrappers differ in length along the same dimension; BuildWrapper
        /// then replaces each smaller wrapper through a RangeDataWrapperUtil.GetWrapperForNA*
        /// helper sized to _rowCount and _colCount.
        /// </summary>
        private bool _hasNA = false;
        /// <summary>
        /// False until the first wrapper seen under CacheForShare fixes _shiftType; each later
        /// wrapper is compared against it instead of setting it.
        /// </summary>
        private bool _initedShift = false;
        /// <summary>
        /// Result row and column counts, grown to the largest size seen. Both stay 1 while only
        /// scalars or one-cell wrappers have been given, which BuildWrapper answers with null.
        /// </summary>
        private int _rowCount = 1;
        private int _colCount = 1;
        /// <summary>
        /// Number of stored wrappers of each kind: single-row, single-column, and neither (2D).
        /// Their sum is the number of non-null slots in _wrappers as long as each index is set only
        /// once.
        /// </summary>
        private int _count1R = 0;
        private int _count1C = 0;
        private int _count2D = 0;
        /// <summary>
        /// Shiftability of the first wrapper under CacheForShare, kept as a dimension mask; a later
        /// wrapper whose row or column shiftability disagrees with it clears that dimension from
        /// SharedWrapperCacheType.
        /// </summary>
        private ShareableDimensionType _shiftType;

        /// <summary>
        /// Index of the first wrapper of each kind passed in. The constructor sets them to the
        /// parameter count, which no real index reaches, so a kind with no wrappers compares after
        /// every real index; BuildWrapper relies on this in its ordering checks.
        /// </summary>
        private int _first1R;
        private int _first1C;
        private int _first2D;

        /// <summary>
        /// Shared with the subclass: its share checks narrow SharedWrapperCacheType and its
        /// algorithms read BaseRow and BaseColumn from it.
        /// </summary>
        protected readonly FormulaCalcRelInfo _relInfo;
        /// <summary>
        /// Parallel arrays with one slot per parameter: a slot in _wrappers holds a multi-cell
        /// wrapper or stays null, and _vParams holds the value for the indices given as scalars or
        /// one-cell wrappers.
        /// </summary>
        protected readonly IRangeDataWrapperFormulaNode[] _wrappers;
        protected readonly IFormulaCalcNode[] _vParams;

        /// <summary>
        /// wCount is the number of parameters and sizes both arrays.
        /// </summary>
        public CombinedWrapperBuilder(FormulaCalcRelInfo relInfo, int wCount)
        {
            _relInfo = relInfo;
            _wrappers = new IRangeDataWrapperFormulaNode[wCount];
            _vParams = new IFormulaCalcNode[wCount];

            // Marks all three kinds as absent until SetWrapper records a first index.
            _first1R = wCount;
            _first1C = wCount;
            _first2D = wCount;
        }

        /// <summary>
        /// Receives the single value of a one-cell wrapper; the base only stores it, while the
        /// function subclass also runs its share check.
        /// </summary>
        protected virtual void SetSingleWrapperValue(int index, IFormulaCalcNode v)
        {
            _vParams[index] = v;
        }

        /// <summary>
        /// Stores a non-range parameter; _wrappers is left null for this index, so BuildWrapper
        /// treats it as a scalar slot when laying out the wrappers.
        /// </summary>
        public virtual void SetSingleParam(int index, IFormulaCalcNode p)
        {
            _vParams[index] = p;
        }

        /// <summary>
        /// Sorts the wrapper into one of three kinds and updates the counts, first indices, sizes
        /// and share flags that BuildWrapper uses. Counts grow on every call, so setting the same
        /// index twice counts it twice.
        /// </summary>
        public void SetWrapper(int index, IRangeDataWrapperFormulaNode wrapper)
        {
            // A wrapper covering one cell is reduced to its value at (0, 0); it never enters
            // _wrappers and has no effect on the result size.
            if (wrapper.Single)
            {
                SetSingleWrapperValue(index, wrapper.GetValue(0, 0));
            }
            else
            {
                _wrappers[index] = wrapper;
                // A single-row wrapper only spans columns, so only _colCount is compared and grown
                // in this branch.
                if (wrapper.SingleRow)
                {
                    if (_relInfo.CacheForShare)
                    {
                        // A single-row wrapper that shifts by row clears vertical sharing from the
                        // cache type.
                        if (wrapper.ShiftableRowForRangeFormula)
                            _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedVertically;
                        // The first wrapper sets _shiftType from its column shiftability; every
                        // later single-row wrapper whose column shiftability disagrees with that
                        // mask clears horizontal sharing.
                        if (_initedShift)
                        {
                            if (wrapper.ShiftableColumnForRangeFormula != ((_shiftType & ShareableDimensionType.SharedHorizontally) == 0))
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedHorizontally;
                        }
                        else _shiftType = wrapper.ShiftableColumnForRangeFormula ? ShareableDimensionType.SharedVertically : ShareableDimensionType.All;
                        _initedShift = true;
                    }
                    // Remembers the index of the first single-row wrapper passed in; BuildWrapper
                    // starts its searches and offsets from it.
                    _count1R++;
                    if (_count1R == 1)
                        _first1R = index;
                    // While _colCount is still 1 the wrapper's width is taken as is; after that
                    // widths are compared. Example: widths 3, 5, 4 give _colCount 3, then 5 with
                    // _hasNA set, then 4 differs so _hasNA stays set and _colCount stays 5.
                    if (_colCount > 1)
                    {
                        if (wrapper.ColumnCount != _colCount)
                        {
                            // Differing widths also stop horizontal sharing of the cache.
                            _hasNA = true;
                            if (_relInfo.CacheForShare)
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedHorizontally;
                            if (wrapper.ColumnCount > _colCount)
                                _colCount = wrapper.ColumnCount;
                        }
                    }
                    else _colCount = wrapper.ColumnCount;
                }
                else if (wrapper.SingleColumn)
                {
                    // Mirror of the single-row branch with rows and columns swapped: column shift
                    // clears horizontal sharing, and row shiftability is checked against
                    // _shiftType.
                    if (_relInfo.CacheForShare)
                    {
                        if (wrapper.ShiftableColumnForRangeFormula)
                            _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedHorizontally;
                        if (_initedShift)
                        {
                            if (wrapper.ShiftableRowForRangeFormula != ((_shiftType & ShareableDimensionType.SharedVertically) == 0))
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedVertically;
                        }
                        else _shiftType = wrapper.ShiftableRowForRangeFormula ? ShareableDimensionType.SharedHorizontally : ShareableDimensionType.All;
                        _initedShift = true;
                    }
                    // Records the first single-column index, as _first1R does for rows.
                    _count1C++;
                    if (_count1C == 1)
                        _first1C = index;
                    // Height check mirroring the width check: the first height is taken, later
                    // ones grow _rowCount to the largest and set _hasNA and clear vertical sharing
                    // on any mismatch.
                    if (_rowCount > 1)
                    {
                        if (wrapper.RowCount != _rowCount)
                        {
                            _hasNA = true;
                            if (_relInfo.CacheForShare)
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedVertically;
                            if (wrapper.RowCount > _rowCount)
                                _rowCount = wrapper.RowCount;
                        }
                    }
                    else _rowCount = wrapper.RowCount;
                }
                else
                {
                    // A 2D wrapper has no dimension cleared up front; it is only compared with
                    // _shiftType in both dimensions.
                    if (_relInfo.CacheForShare)
                    {
                        if (_initedShift)
                        {
                            if (wrapper.ShiftableRowForRangeFormula != ((_shiftType & ShareableDimensionType.SharedVertically) == 0))
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedVertically;
                            if (wrapper.ShiftableColumnForRangeFormula != ((_shiftType & ShareableDimensionType.SharedHorizontally) == 0))
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedHorizontally;
                        }
                        else
                        {
                            // For the first wrapper being 2D, _shiftType becomes None when it
                            // shifts both ways, SharedHorizontally when only rows shift,
                            // SharedVertically when only columns shift, and All when neither
                            // shifts.
                            if (wrapper.ShiftableRowForRangeFormula)
                            {
                                if (wrapper.ShiftableColumnForRangeFormula)
                                    _shiftType = ShareableDimensionType.None;
                                else _shiftType = ShareableDimensionType.SharedHorizontally;
                            }
                            else if (wrapper.ShiftableColumnForRangeFormula) _shiftType = ShareableDimensionType.SharedVertically;
                            else _shiftType = ShareableDimensionType.All;
                        }
                        _initedShift = true;
                    }
                    // Records the first 2D index; the mixed-shape path of BuildWrapper uses it for
                    // its ordering check and offset algorithm.
                    _count2D++;
                    if (_count2D == 1)
                        _first2D = index;
                    // A 2D wrapper takes part in both size checks, so it can grow _rowCount and
                    // _colCount alike and set _hasNA from either one.
                    if (_rowCount > 1)
                    {
                        if (wrapper.RowCount != _rowCount)
                        {
                            _hasNA = true;
                            if (_relInfo.CacheForShare)
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedVertically;
                            if (wrapper.RowCount > _rowCount)
                                _rowCount = wrapper.RowCount;
                        }
                    }
                    else _rowCount = wrapper.RowCount;
                    // Same width rule as for single-row wrappers, applied to the 2D wrapper's
                    // columns.
                    if (_colCount > 1)
                    {
                        if (wrapper.ColumnCount != _colCount)
                        {
                            _hasNA = true;
                            if (_relInfo.CacheForShare)
                                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType & ~ShareableDimensionType.SharedHorizontally;
                            if (wrapper.ColumnCount > _colCount)
                                _colCount = wrapper.ColumnCount;
                        }
                    }
                    else _colCount = wrapper.ColumnCount;
                }
            }
        }

        /// <summary>
        /// Exposes the scalar parameters, including values taken from one-cell wrappers; these are
        /// all there is when BuildWrapper returns null.
        /// </summary>
        internal IFormulaCalcNode[] ParamsOfSingleWrapper { get { return _vParams; } }

        /// <summary>
        /// Chooses a wrapper by result shape: one row, one column, or several of both; within each,
        /// one, two, or three and more wrappers lead to different classes. It must run after all
        /// parameters are set, and it may replace entries of _wrappers with padded wrappers when
        /// _hasNA is set.
        /// </summary>
        public IRangeDataWrapperFormulaNode BuildWrapper()
        {
            // _rowCount stays 1 unless a single-column or 2D wrapper raised it, so with one row
            // the single-row wrappers are the ones handled here.
            if (_rowCount == 1)
            {
                if (_colCount == 1)
                {
                    // Both counts still at their start value: nothing to combine, so null is
                    // returned and the values stay available through ParamsOfSingleWrapper.
                    return null;
                }
                else
                {
                    switch (_count1R)
                    {
                        // A single wrapper is paired with the single algorithm built for its own
                        // index.
                        case 1:
                            return (new RangeDataWrapperCombinedWithAlg(this.RefMode, this.BaseType, _wrappers[_first1R], BuildCombinedAlgorithmSingle(_first1R), _relInfo));
                        case 2:
                            {
                                // Finds the index of the other wrapper after _first1R. With
                                // exactly two parameters it must be index 1, so no scan runs;
                                // otherwise null slots are stepped over. Example: wrappers at 1
                                // and 4 of five parameters move second through 2, 3 and 4.
                                int second = _first1R + 1;
                                if (_vParams.Length > 2 && _wrappers[second] == null)
                                {
                                    second++;
                                    while (_wrappers[second] == null)
                                        second++;
                                }

                                return RangeDataWrapperUtil.GetCombinedWrapper(this.RefMode, this.BaseType,
                                    _wrappers[_first1R], _wrappers[second], _relInfo,
                                    BuildCombinedAlgorithmTwo(_first1R, second));
                            }
                        default:
                            {
                                // Some parameters are scalars, so the wrappers are packed into a
                                // dense array in parameter order and the algorithm is told where
                                // each one came from.
                                if (_count1R != _wrappers.Length)
                                {
                                    // Sized to the number of single-row wrappers; index is the
                                    // next free packed slot.
                                    var wrappers = new IRangeDataWrapperFormulaNode[_count1R];
                                    int[] indices = null;
                                    bool hasNull = false;
                                    int index = 0;
                                    for (int i = 0; i < _wrappers.Length; i++)
                                    {
                                        IRangeDataWrapperFormulaNode wrapper = _wrappers[i];
                                        if (wrapper != null)
                                        {
                                            // Shorter rows are replaced by a wrapper widened to
                                            // _colCount, and the replacement is written back into
                                            // _wrappers as well as into the packed array.
                                            if (_hasNA && wrapper.ColumnCount < _colCount)
                                            {
                                                wrapper = RangeDataWrapperUtil.GetWrapperForNA1D(wrapper.RefMode,
                                                    wrapper.BaseType, wrapper, _colCount);
                                                _wrappers[i] = wrapper;
                                            }

                                            // Once a gap has been found, each packed wrapper also
                                            // records its original parameter index.
                                            if (hasNull)
                                                indices[index] = i;
                                            wrappers[index] = wrapper;
                                            index++;
                                        }
                                        else if (!hasNull)
                                        {
                                            // A null slot matters only after at least one wrapper
                                            // and before the last one; leading and trailing
                                            // scalars keep the wrappers contiguous. The wrappers
                                            // seen so far then occupy the positions just before i,
                                            // so they are filled in as i - index up to i - 1.
                                            // Example: [scalar, W, W, scalar, W] records 1, 2 at i
                                            // = 3, then 4.
                                            if (index > 0 && index < _count1R)
                                            {
                                                hasNull = true;
                                                indices = new int[_count1R];
                                                int i1 = i - index;
                                                indices[0] = i1;
                                                i1++;
                                                if (i1 < i)
                                                {
                                                    for (int j = 1; ; j++)
                                                    {
                                                        indices[j] = i1;
                                                        i1++;
                                                        if (i1 == i)
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    ICombinedAlgorithmMultiple algorithm;
                                    // The layout selects the algorithm: an explicit index list
                                    // after a gap, a contiguous run starting at _first1R, or a run
                                    // from index 0 followed only by scalars. Example: [scalar, W,
                                    // W, W] gives offset 1 and count 3, while [W, W, W, scalar]
                                    // gives count 3.
                                    if (hasNull)
                                    {
                                        algorithm = BuildCombinedAlgorithmMultiple(indices);
                                    }
                                    else if (_first1R > 0)
                                    {
                                        algorithm = BuildCombinedAlgorithmMultiple(_first1R, _count1R);
                                    }
                                    else
                                    {
                                        algorithm = BuildCombinedAlgorithmMultiple(_count1R);
                                    }
                                    return (new RangeDataWrapperCombinedMultiSame1D(this.RefMode, this.BaseType,
                                        wrappers, algorithm, _relInfo));
                                }
                                else
                                {
                                    // Every parameter is a wrapper, so _wrappers itself is used,
                                    // with shorter rows widened in place and the simple algorithm
                                    // over all of them.
                                    if (_hasNA)
                                    {
                                        for (int i = 0; i < _wrappers.Length; i++)
                                        {
                                            IRangeDataWrapperFormulaNode wrapper = _wrappers[i];
                                            if (wrapper != null && wrapper.ColumnCount < _colCount)
                                            {
                                                _wrappers[i] = RangeDataWrapperUtil.GetWrapperForNA1D(wrapper.RefMode,
                                                    wrapper.BaseType, wrapper, _colCount);
                                            }
                                        }
                                    }
                                    return (new RangeDataWrapperCombinedMultiSame1D(this.RefMode, this.BaseType,
                                        _wrappers, BuildCombinedAlgorithmMultiple(_count1R), _relInfo));
                                }
                            }
                    }
                }
            }
            else
            {
                // Several rows but one column: the single-column wrappers are handled exactly as
                // the single-row ones above, with RowCount and _rowCount in place of the column
                // values.
                if (_colCount == 1)
                {
                    switch (_count1C)
                    {
                        case 1:
                            // One single-column wrapper gets the single algorithm for its index.
                            return (new RangeDataWrapperCombinedWithAlg(this.RefMode, this.BaseType, _wrappers[_first1C], BuildCombinedAlgorithmSingle(_first1C), _relInfo));
                        case 2:
                            {
                                // Same search for the second wrapper as in the single-row case,
                                // starting after _first1C.
                                int second = _first1C + 1;
                                if (_vParams.Length > 2 && _wrappers[second] == null)
                                {
                                    second++;
                                    while (_wrappers[second] == null)
                                        second++;
                                }

                                return RangeDataWrapperUtil.GetCombinedWrapper(this.RefMode, this.BaseType,
                                    _wrappers[_first1C], _wrappers[second], _relInfo,
                                    BuildCombinedAlgorithmTwo(_first1C, second));
                            }
                        default:
                            {
                                // Packs the single-column wrappers when scalars are mixed in,
                                // recording original indices after the first gap.
                                if (_count1C != _wrappers.Length)
                                {
                                    var wrappers = new IRangeDataWrapperFormulaNode[_count1C];
                                    int[] indices = null;
                                    bool hasNull = false;
                                    int index = 0;
                                    for (int i = 0; i < _wrappers.Length; i++)
                                    {
                                        IRangeDataWrapperFormulaNode wrapper = _wrappers[i];
                                        if (wrapper != null)
                                        {
                                            // Padding in this branch passes this builder's RefMode
                                            // and BaseType rather than the wrapper's own, unlike
                                            // the single-row branch.
                                            if (_hasNA && wrapper.RowCount < _rowCount)
                                            {
                                                wrapper = RangeDataWrapperUtil.GetWrapperForNA1D(this.RefMode,
                                                    this.BaseType, wrapper, _rowCount);
                                                _wrappers[i] = wrapper;
                                            }

                                            if (hasNull)
                                                indices[index] = i;
                                            wrappers[index] = wrapper;
                                            index++;
                                        }
                                        else if (!hasNull)
                                        {
                                            // Same gap rule as the single-row branch: only a null
                                            // after the first wrapper and before the last
                                            // single-column wrapper starts the index list.
                                            if (index > 0 && index < _count1C)
                                            {
                                                hasNull = true;
                                                indices = new int[_count1C];
                                                int i1 = i - index;
                                                indices[0] = i1;
                                                i1++;
                                                if (i1 < i)
                                                {
                                                    for (int j = 1; ; j++)
                                                    {
                                                        indices[j] = i1;
                                                        i1++;
                                                        if (i1 == i)
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    ICombinedAlgorithmMultiple algorithm;
                                    // As above: index list after a gap, an offset run from
                                    // _first1C, or a run from index 0.
                                    if (hasNull)
                                    {
                                        algorithm = BuildCombinedAlgorithmMultiple(indices);
                                    }
                                    else if (_first1C > 0)
                                    {
                                        algorithm = BuildCombinedAlgorithmMultiple(_first1C, _count1C);
                                    }
                                    else
                                    {
                                        algorithm = BuildCombinedAlgorithmMultiple(_count1C);
                                    }
                                    return (new RangeDataWrapperCombinedMultiSame1D(this.RefMode, this.BaseType, wrappers, algorithm, _relInfo));
                                }
                                else
                                {
                                    // All parameters are single-column wrappers: shorter ones are
                                    // heightened in place and the simple algorithm covers them
                                    // all.
                                    if (_hasNA)
                                    {
                                        for (int i = 0; i < _wrappers.Length; i++)
                                        {
                                            IRangeDataWrapperFormulaNode wrapper = _wrappers[i];
                                            if (wrapper != null && wrapper.RowCount < _rowCount)
                                            {
                                                _wrappers[i] = RangeDataWrapperUtil.GetWrapperForNA1D(this.RefMode, this.BaseType, wrapper, _rowCount);
                                            }
                                        }
                                    }
                                    return (new RangeDataWrapperCombinedMultiSame1D(this.RefMode, this.BaseType, _wrappers, BuildCombinedAlgorithmMultiple(_count1C), _relInfo));
                                }
                            }
                    }
                }
                else
                {
                    // Both dimensions exceed one, so any mix of 2D, single-row and single-column
                    // wrappers may be present, and all of them are combined together.
                    int count2D = _count2D;
                    int totalCount = count2D + _count1R + _count1C;
                    switch (totalCount)
                    {
                        // A lone wrapper in this branch is taken from _first2D.
                        case 1:
                            return (new RangeDataWrapperCombinedWithAlg(this.RefMode, this.BaseType, _wrappers[_first2D], BuildCombinedAlgorithmSingle(_first2D), _relInfo));
                        case 2:
                            {
                                int first;
                                int second;
                                // Two 2D wrappers are found as in the 1D pairs. One 2D wrapper is
                                // paired with whichever 1D first index is real, that is below the
                                // parameter count. Otherwise the pair is one single-row and one
                                // single-column wrapper, passed in that order even when the column
                                // wrapper comes first among the parameters.
                                if (count2D == 2)
                                {
                                    first = _first2D;
                                    second = _first2D + 1;
                                    if (_vParams.Length > 2 && _wrappers[second] == null)
                                    {
                                        second++;
                                        while (_wrappers[second] == null)
                                            second++;
                                    }
                                }
                                else if (count2D == 1)
                                {
                                    first = _first2D;
                                    second = _first1R < _wrappers.Length ? _first1R : _first1C;
                                }
                                else
                                {
                                    first = _first1R;
                                    second = _first1C;
                                }
                                return RangeDataWrapperUtil.GetCombinedWrapper(this.RefMode, this.BaseType, _wrappers[first],
                                    _wrappers[second], _relInfo, BuildCombinedAlgorithmTwo(first, second));
                            }
                        default:
                            {
                                // For three or more, the packed order is 2D wrappers first, then
                                // single-row, then single-column.
                                IRangeDataWrapperFormulaNode[] combinedWrappers = null;
                                bool hasNull = false;
                                int[] indices;
                                // If the first indices already follow the packed order, packing
                                // starts without an index list, and with no packed array at all
                                // when every parameter is a wrapper; otherwise the index list is
                                // needed from the start.
                                if (_first2D <= _first1R && _first2D <= _first1C && _first1R <= _first1C)
                                {
                                    hasNull = false;
                                    indices = null;
                                    if (totalCount != _wrappers.Length)
                                    {
                                        combinedWrappers = new IRangeDataWrapperFormulaNode[totalCount];
                                    }
                                }
                                else
                                {
                                    // The groups are out of order, so every wrapper will be placed
                                    // with its original index.
                                    hasNull = true;
                                    indices = new int[totalCount];
                                    combinedWrappers = new IRangeDataWrapperFormulaNode[totalCount];
                                }
                                // cCount counts wrappers seen; cIndex, _2d and row are the next
                                // packed slots for 2D, single-row and single-column wrappers,
                                // starting at 0, _count2D and _count2D + _count1R. col keeps that
                                // last start, the first single-column slot. Example: two 2D, one
                                // single-row and two single-column wrappers give starts 0, 2, 3
                                // and col 3.
                                int cCount = 0;
                                int cIndex = 0;
                                int _2d = _count2D;
                                int row = _count2D + _count1R;
                                int col = row;
                                for (int i = 0; i < _wrappers.Length; i++)
                                {
                                    IRangeDataWrapperFormulaNode wrapper = _wrappers[i];
                                    if (wrapper != null)
                                    {
                                        cCount++;
                                        // Single-row wrappers fill the slots from _count2D on.
                                        if (wrapper.SingleRow)
                                        {
                                            // Narrow rows are widened and written back to
                                            // _wrappers, so a later copy made by InitIndices from
                                            // _wrappers picks up the replacement.
                                            if (_hasNA)
                                            {
                                                if (wrapper.ColumnCount < _colCount)
                                                {
                                                    wrapper = RangeDataWrapperUtil.GetWrapperForNA1D(this.RefMode, this.BaseType, wrapper, _colCount);
                                                    _wrappers[i] = wrapper;
                                                }
                                            }
                                            // Once the index list is active, each wrapper goes to
                                            // its group slot together with its original index.
                                            if (hasNull)
                                            {
                                                indices[_2d] = i;
                                                combinedWrappers[_2d] = wrapper;
                                                _2d++;
                                            }
                                            else if (cIndex < count2D)
                                            {
                                                // A single-row wrapper arriving before all 2D
                                                // wrappers breaks the grouped order. The index list
                                                // starts here, and the cIndex 2D wrappers seen so
                                                // far, which sit directly before i, are recorded in
                                                // slots 0 to cIndex - 1.
                                                hasNull = true;
                                                indices = new int[totalCount];
                                                if (combinedWrappers == null)
                                                {
                                                    combinedWrappers = new IRangeDataWrapperFormulaNode[totalCount];
                                                    // With no packed array yet, the four-argument
                                                    // InitIndices also fills its first slots with the
                                                    // earlier wrappers, which until now were only
                                                    // counted.
                                                    InitIndices(indices, cIndex, i, combinedWrappers);
                                                }
                                                else InitIndices(indices, cIndex, i);
                                                combinedWrappers[_2d] = wrapper;
                                                _2d++;
                                            }
                                            else if (combinedWrappers != null)
                                            {
                                                // Grouped order still holds: a wrapper is stored
                                                // only when packing around scalars; otherwise only
                                                // the slot advances.
                                                combinedWrappers[_2d] = wrapper;
                                                _2d++;
                                            }
                                            else _2d++;
                                        }
                                        else if (wrapper.SingleColumn)
                                        {
                                            // Single-column wrappers take the slots from _count2D
                                            // + _count1R on and are heightened to _rowCount when
                                            // short.
                                            if (_hasNA)
                                            {
                                                if (wrapper.RowCount < _rowCount)
                                                {
                                                    wrapper = RangeDataWrapperUtil.GetWrapperForNA1D(this.RefMode, this.BaseType, wrapper, _rowCount);
                                                    _wrappers[i] = wrapper;
                                                }
                                            }
                                            // With the index list active, the wrapper goes to its
                                            // single-column slot with its original index.
                                            if (hasNull)
                                            {
                                                indices[row] = i;
                                                combinedWrappers[row] = wrapper;
                                                row++;
                                            }
                                            else if (cIndex < count2D)
                                            {
                                                // Out of order if 2D wrappers are still to come,
                                                // handled as for single-row wrappers.
                                                hasNull = true;
                                                indices = new int[totalCount];
                                                if (combinedWrappers == null)
                                                {
                                                    combinedWrappers = new IRangeDataWrapperFormulaNode[totalCount];
                                                    InitIndices(indices, cIndex, i, combinedWrappers);
                                                }
                                                else InitIndices(indices, cIndex, i);
                                                combinedWrappers[row] = wrapper;
                                                row++;
                                            }
                                            else if (_2d < col)
                                            {
                                                // Also out of order if single-row wrappers are still
                                                // to come, that is _2d has not reached col. All
                                                // wrappers so far, cIndex 2D plus _2d - _count2D
                                                // single-row, sit directly before i and are
                                                // recorded. Example: two 2D and one single-row seen,
                                                // i = 5: count 3, indices 2, 3, 4.
                                                hasNull = true;
                                                indices = new int[totalCount];
                                                if (combinedWrappers == null)
                                                {
                                                    combinedWrappers = new IRangeDataWrapperFormulaNode[totalCount];
                                                    InitIndices(indices, cIndex + _2d - count2D, i, combinedWrappers);
                                                }
                                                else InitIndices(indices, cIndex + _2d - count2D, i);
                                                combinedWrappers[row] = wrapper;
                                                row++;
                                            }
                                            else if (combinedWrappers != null)
                                            {
                                                combinedWrappers[row] = wrapper;
                                                row++;
                                            }
                                        }
                                        else
                                        {
                                            // Short 2D wrappers are replaced by the helper that
                                            // matches what is short: both dimensions, rows only,
                                            // or columns only; the replacement is written back to
                                            // _wrappers.
                                            if (_hasNA)
                                            {
                                                if (wrapper.RowCount < _rowCount)
                                                {
                                                    if (wrapper.ColumnCount < _colCount)
                                                    {
                                                        wrapper = RangeDataWrapperUtil.GetWrapperForNA2Of2D(this.RefMode, this.BaseType, wrapper, _rowCount, _colCount);
                                                    }
                                                    else
                                                    {
                                                        wrapper = RangeDataWrapperUtil.GetWrapperForNAVOf2D(this.RefMode, this.BaseType, wrapper, _rowCount);
                                                    }
                                                    _wrappers[i] = wrapper;
                                                }
                                                else if (wrapper.ColumnCount < _colCount)
                                                {
                                                    wrapper = RangeDataWrapperUtil.GetWrapperForNAHOf2D(this.RefMode, this.BaseType, wrapper, _colCount);
                                                    _wrappers[i] = wrapper;
                                                }
                                            }

                                            // 2D wrappers fill slots 0 up to _count2D - 1.
                                            if (hasNull)
                                            {
                                                indices[cIndex] = i;
                                                combinedWrappers[cIndex] = wrapper;
                                                cIndex++;
                                            }
                                            else if (combinedWrappers != null)
                                            {
                                                combinedWrappers[cIndex] = wrapper;
                                                cIndex++;
                                            }
                                            else cIndex++;
                                        }
                                    }
                                    else if (!hasNull)
                                    {
                                        // A scalar between wrappers, once a 2D wrapper has been
                                        // seen and before all wrappers have been, breaks the
                                        // contiguous run. The cCount wrappers seen so far sit
                                        // directly before i and are recorded. Leading and trailing
                                        // scalars leave the run intact.
                                        if (cIndex > 0 && cCount < totalCount)
                                        {
                                            hasNull = true;
                                            indices = new int[totalCount];
                                            if (combinedWrappers == null)
                                            {
                                                combinedWrappers = new IRangeDataWrapperFormulaNode[totalCount];
                                                InitIndices(indices, cCount, i, combinedWrappers);
                                            }
                                            else InitIndices(indices, cCount, i);
                                        }
                                    }
                                }
                                // The algorithm follows the final layout: index list, a run
                                // starting at _first2D, or a run from index 0.
                                ICombinedAlgorithmMultiple algorithm;
                                if (hasNull)
                                {
                                    algorithm = BuildCombinedAlgorithmMultiple(indices);
                                }
                                else if (_first2D > 0)
                                {
                                    algorithm = BuildCombinedAlgorithmMultiple(_first2D, totalCount);
                                }
                                else
                                {
                                    algorithm = BuildCombinedAlgorithmMultiple(totalCount);
                                }
                                // When every wrapper is 2D the same-dimension class is used. Mixes
                                // also get the result size, the number of 2D slots and col, the
                                // first single-column slot. The packed array is used when one was
                                // made, else _wrappers directly.
                                if (_count2D == totalCount)
                                {
                                    return new RangeDataWrapperCombinedMultiSame2D(this.RefMode, this.BaseType,
                                        combinedWrappers ?? _wrappers, algorithm, _relInfo);
                                }
                                else
                                {
                                    return new RangeDataWrapperCombinedMultiDiffDim(this.RefMode, this.BaseType,
                                        combinedWrappers ?? _wrappers, algorithm, _relInfo, _rowCount, _colCount,
                                        _count2D, col);
                                }
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Fills indices[0] to indices[count - 1] with the count consecutive parameter indices
        /// ending just before endIndex, for wrappers passed while the layout was still contiguous.
        /// Example: count 3 and endIndex 7 give 4, 5, 6; count 0 writes nothing.
        /// </summary>
        private void InitIndices(int[] indices, int count, int endIndex)
        {
            switch (count)
            {
                case 0:
                    break;
                case 1:
                    indices[0] = endIndex - 1;
                    break;
                case 2:
                    indices[0] = endIndex - 2;
                    indices[1] = endIndex - 1;
                    break;
                default:
                    // General case: starts at endIndex - count and steps up until endIndex is
                    // reached.
                    int i = endIndex - count;
                    for (int j = 0; ; j++)
                    {
                        indices[j] = i;
                        i++;
                        if (i == endIndex)
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Records the same positions as the other overload and also fills the first count slots of
        /// a newly allocated combinedWrappers, since wrappers passed before the switch were only
        /// counted. Cases 1 and 2 copy _wrappers at the recorded positions, which already hold any
        /// padded replacement. Example: count 2 and endIndex 5 record 3, 4 and copy _wrappers[3]
        /// and _wrappers[4].
        /// </summary>
        private void InitIndices(int[] indices, int count, int endIndex, IRangeDataWrapperFormulaNode[] combinedWrappers)
        {
            switch (count)
            {
                case 0:
                    break;
                case 1:
                    // Single wrapper: it sits at endIndex - 1.
                    endIndex--;
                    indices[0] = endIndex;
                    combinedWrappers[0] = _wrappers[endIndex];
                    break;
                case 2:
                    endIndex--;
                    indices[1] = endIndex;
                    combinedWrappers[1] = _wrappers[endIndex];
                    endIndex--;
                    indices[0] = endIndex;
                    combinedWrappers[0] = _wrappers[endIndex];
                    break;
                default:
                    int i = endIndex - count;
                    for (int j = 0; ; j++)
                    {
                        indices[j] = i;
                        combinedWrappers[j] = _wrappers[j];
                        i++;
                        if (i == endIndex)
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Subclass hooks: the algorithm for one wrapper index, for two, or for several given as an
        /// explicit index list, a contiguous run (offset, count), or a run from index 0 (count).
        /// </summary>
        protected abstract ICombinedAlgorithmSingle BuildCombinedAlgorithmSingle(int wIndex);
        protected abstract ICombinedAlgorithmTwo BuildCombinedAlgorithmTwo(int wIndex1, int wIndex2);
        protected abstract ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(int[] indices);
        protected abstract ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(int offset, int count);
        protected abstract ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(int wCount);
        /// <summary>
        /// Result mode and node type passed to every combined wrapper built here.
        /// </summary>
        protected abstract RefMode RefMode { get; }
        protected abstract FormulaNodeType BaseType { get; }

    }

    /// <summary>
    /// Builder for a function call node, with one slot per function argument and share checks that
    /// consult each argument.
    /// </summary>
    internal class CombinedWrapperBuilderFunction : CombinedWrapperBuilder
    {
        /// <summary>
        /// The function node gives the argument count, the parameter nodes and the return mode.
        /// </summary>
        private readonly FormulaCalcNodeFunction _funcNode;
        /// <summary>
        /// Parameter properties, read once for the per-index wrapper mode used in share checks.
        /// </summary>
        private readonly IFunctionParams _funcPP;

        public CombinedWrapperBuilderFunction(FormulaCalcNodeFunction funcNode, FormulaCalcRelInfo relInfo)
            : base(relInfo, funcNode.ParamCount)
        {
            _funcNode = funcNode;
            _funcPP = funcNode.Function.ParamProperties;
        }

        /// <summary>
        /// Besides storing the scalar, under CacheForShare it ANDs SharedWrapperCacheType with what
        /// the parameter allows, telling it whether this argument is taken in Value mode.
        /// </summary>
        public override void SetSingleParam(int index, IFormulaCalcNode p)
        {
            _vParams[index] = p;
            if (_relInfo.CacheForShare)
            {
                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType
                                                  & p.GetShareableDimensionType(_relInfo,
                                                      _funcPP.GetParamWrapperMode(index) ==
                                                      Aspose.Cells.FormulaModel.RefMode.Value);
            }
        }

        /// <summary>
        /// Combined results take the function's declared return mode.
        /// </summary>
        protected override RefMode RefMode { get { return _funcNode.Function.ParamProperties.ReturnRefMode; } }

        /// <summary>
        /// Every combined wrapper built here is marked as coming from a function node.
        /// </summary>
        protected override FormulaNodeType BaseType { get { return FormulaNodeType.Function; } }

        /// <summary>
        /// The share check uses the original argument node from _funcNode.Params rather than the
        /// cell value v taken from the one-cell wrapper.
        /// </summary>
        protected override void SetSingleWrapperValue(int index, IFormulaCalcNode v)
        {
            _vParams[index] = v;
            if (_relInfo.CacheForShare)
            {
                _relInfo.SharedWrapperCacheType = _relInfo.SharedWrapperCacheType
                                                  & _funcNode.Params[index].GetShareableDimensionType(_relInfo,
                                                          _funcPP.GetParamWrapperMode(index) ==
                                                          Aspose.Cells.FormulaModel.RefMode.Value);
            }
        }

        /// <summary>
        /// Each algorithm gets relInfo, the function node, the _vParams array and the base row and
        /// column from relInfo, plus the wrapper positions chosen by BuildWrapper.
        /// </summary>
        protected override ICombinedAlgorithmSingle BuildCombinedAlgorithmSingle(int wIndex)
        {
            return new CombinedAlgorithmFuncSingle(_relInfo, _funcNode, _vParams, _relInfo.BaseRow, _relInfo.BaseColumn, wIndex);
        }

        protected override ICombinedAlgorithmTwo BuildCombinedAlgorithmTwo(int wIndex1, int wIndex2)
        {
            return new CombinedAlgorithmFuncTwo(_relInfo, _funcNode, _vParams, _relInfo.BaseRow, _relInfo.BaseColumn, wIndex1,
                wIndex2);
        }

        /// <summary>
        /// Explicit index list, used when wrappers are separated by scalars or their kinds are out
        /// of packed order.
        /// </summary>
        protected override ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(int[] indices)
        {
            return new CombinedAlgorithmFuncMultipleDiscrete(_relInfo, _funcNode, _vParams, _relInfo.BaseRow, _relInfo.BaseColumn,
                indices);
        }

        /// <summary>
        /// Contiguous run of count wrappers starting at parameter index offset.
        /// </summary>
        protected override ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(int offset, int count)
        {
            return new CombinedAlgorithmFuncMultipleOffset(_relInfo, _funcNode, _vParams, _relInfo.BaseRow, _relInfo.BaseColumn, offset, count);
        }

        /// <summary>
        /// Run of wCount wrappers starting at parameter index 0.
        /// </summary>
        protected override ICombinedAlgorithmMultiple BuildCombinedAlgorithmMultiple(int wCount)
        {
            return new CombinedAlgorithmFuncMultipleSimple(_relInfo, _funcNode, _vParams, _relInfo.BaseRow, _relInfo.BaseColumn, wCount);
        }

    }
}
