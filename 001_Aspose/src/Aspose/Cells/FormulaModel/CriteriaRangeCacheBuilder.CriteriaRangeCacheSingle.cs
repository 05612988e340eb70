/*
 * Holds one criteria range's cells split by value type and answers first-match, last-match and
 * sort requests over the whole area or any sub-rectangle of it. Integer, double and string values
 * sit in arrays with parallel arrays of cell positions; constant kinds and a default value are
 * kept as position lists. The constructor takes these over from a CriteriaRangeCacheBuilder and
 * records in mFlags which kinds are present, and every other method branches on those bits. The
 * lookups pick a seeker suited to the shape of the requested sub-rectangle, run the shared
 * SeekMatch and wrap the result. Sort picks a SortDataFilter the same way and feeds it positions
 * one type group after another.
 */
namespace Aspose.Cells.FormulaModel
{
    using System;
    using Aspose.Cells.Collections;

    internal partial class CriteriaRangeCacheBuilder
    {
        private partial class CriteriaRangeCacheSingle : CriteriaRangeCache
        {
            /// <summary>
            /// Builds the cache from the arrays that data has gathered and may change data's fields
            /// along the way. The integer, double and string arrays are handled in the same way,
            /// the constant and default position lists are copied without their count prefix, and
            /// the shared-value lists are rewritten. Flags are built up locally and stored at the
            /// end.
            /// </summary>
            internal CriteriaRangeCacheSingle(CriteriaRangeCacheBuilder data, int rowCount, int colCount,
                int supbookIndex, int sheetIndex, CellArea rangeArea, int applicableFlag)
                : base(supbookIndex, sheetIndex, rangeArea, applicableFlag)
            {
                this.mRowCount = rowCount;
                this.mColCount = colCount;
                // Collects one presence bit per value kind and per non-empty constant slot. The
                // methods below read only mFlags, so a kind without its bit is never touched, even
                // if its array is set.
                int flags = 0;
                // Three cases, repeated for each type. With no entries, the kind gets no arrays
                // and no bit. With fewer entries than capacity, the kind gets right-sized copies,
                // for example iCount 3 with an iData of length 8 gives three-element arrays. With
                // a full array, the builder's arrays are taken as they are.
                if (data.iCount < 1)
                {
                    this.mIntData = null;
                    this.mIntIndices = null;
                }
                else if (data.iCount < data.iData.Length)
                {
                    flags |= MASK_HASINT;
                    this.mIntData = new int[data.iCount];
                    Array.Copy(data.iData, 0, this.mIntData, 0, this.mIntData.Length);
                    // Once copied, data's oversized arrays are dropped and its count is reset to
                    // 0, so data no longer holds these entries.
                    data.iData = null;
                    this.mIntIndices = new int[this.mIntData.Length];
                    Array.Copy(data.iIndices, 0, this.mIntIndices, 0, this.mIntIndices.Length);
                    data.iIndices = null;
                    data.iCount = 0;
                }
                else
                {
                    // A full array is used by reference with no copy, and data's fields and count
                    // stay as they were. Both objects then point at the same arrays.
                    flags |= MASK_HASINT;
                    this.mIntData = data.iData;
                    this.mIntIndices = data.iIndices;
                }

                // Same three cases for the double values, with MASK_HASDOUBLE.
                if (data.dCount < 1)
                {
                    this.mDoubleData = null;
                    this.mDoubleIndices = null;
                }
                else if (data.dCount < data.dData.Length)
                {
                    flags |= MASK_HASDOUBLE;
                    this.mDoubleData = new double[data.dCount];
                    Array.Copy(data.dData, 0, this.mDoubleData, 0, this.mDoubleData.Length);
                    data.dData = null;
                    this.mDoubleIndices = new int[this.mDoubleData.Length];
                    Array.Copy(data.dIndices, 0, this.mDoubleIndices, 0, this.mDoubleIndices.Length);
                    data.dIndices = null;
                    data.dCount = 0;
                }
                else
                {
                    flags |= MASK_HASDOUBLE;
                    this.mDoubleData = data.dData;
                    this.mDoubleIndices = data.dIndices;
                }

                // Same three cases for the string values, with MASK_HASSTRING.
                if (data.sCount < 1)
                {
                    this.mStringData = null;
                    this.mStringIndices = null;
                }
                else if (data.sCount < data.sData.Length)
                {
                    flags |= MASK_HASSTRING;
                    this.mStringData = new string[data.sCount];
                    Array.Copy(data.sData, 0, this.mStringData, 0, this.mStringData.Length);
                    data.sData = null;
                    this.mStringIndices = new int[this.mStringData.Length];
                    Array.Copy(data.sIndices, 0, this.mStringIndices, 0, this.mStringIndices.Length);
                    data.sIndices = null;
                    data.sCount = 0;
                }
                else
                {
                    flags |= MASK_HASSTRING;
                    this.mStringData = data.sData;
                    this.mStringIndices = data.sIndices;
                }

                // Each constsIndices slot is length-prefixed: element 0 holds the count and the
                // positions follow. The copies drop the prefix and trim to the count, so a slot
                // {2, 7, 9, 0} becomes {7, 9}.
                int[][] constsIndices = null;
                int[] source = data.constsIndices[CriteriaRangeCache.INDEX_DEFAULT_END];
                // Whether a default exists is judged by the count in the END slot only. The START
                // copy is given that same length, so the two arrays pair up element by element
                // when passed together to AddSegments. mDefault is taken from data.dvn only in
                // this case.
                if (source[0] > 0)
                {
                    flags |= MASK_HASDEFAULT;
                    // The outer array is created only when some slot needs it, here or in the loop
                    // below. With no default and no constant slots, mConstsIndices stays null.
                    constsIndices = new int[data.constsIndices.Length][];
                    int[] copy = new int[source[0]];
                    constsIndices[CriteriaRangeCache.INDEX_DEFAULT_END] = copy;
                    Array.Copy(source, 1, copy, 0, copy.Length);
                    copy = new int[copy.Length];
                    constsIndices[CriteriaRangeCache.INDEX_DEFAULT_START] = copy;
                    Array.Copy(data.constsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], 1, copy, 0, copy.Length);
                    this.mDefault = data.dvn;
                }
                else
                {
                    // With no default, data's two default slots are cleared as well.
                    data.constsIndices[CriteriaRangeCache.INDEX_DEFAULT_END] = null;
                    data.constsIndices[CriteriaRangeCache.INDEX_DEFAULT_START] = null;
                    this.mDefault = null;
                }

                // Walks every slot except the last two, from high to low. A non-null slot i sets
                // bit 1 << i, so bit i of mFlags always stands for slot i of mConstsIndices: slot
                // 3, for example, sets the value 8. AppendErrorForSort relies on this when it
                // tests bits 14 down to 0.
                for (int i = data.constsIndices.Length - 3; i > -1; i--)
                {
                    if (data.constsIndices[i] != null)
                    {
                        flags |= 1 << i;
                        if (constsIndices == null)
                        {
                            constsIndices = new int[data.constsIndices.Length][];
                        }

                        source = data.constsIndices[i];
                        int[] indices = new int[source[0]];
                        constsIndices[i] = indices;
                        Array.Copy(source, 1, indices, 0, indices.Length);
                    }
                }

                this.mConstsIndices = constsIndices;
                // Shared-value lists use the same length-prefixed form. Data's outer array is
                // reused when it holds exactly shareValueCount entries; otherwise a right-sized
                // one is made. Entry j is read into shared before slot j is overwritten, so
                // rewriting the reused array in place works.
                if (data.shareValueCount > 0)
                {
                    if (data.shareValueIndices.Length == data.shareValueCount)
                    {
                        this.mShareValueIndices = data.shareValueIndices;
                    }
                    else
                    {
                        this.mShareValueIndices = new int[data.shareValueCount][];
                    }

                    for (int j = this.mShareValueIndices.Length - 1; j > -1; j--)
                    {
                        int[] shared = data.shareValueIndices[j];
                        int[] indices = new int[shared[0]];
                        Array.Copy(shared, 1, indices, 0, indices.Length);
                        this.mShareValueIndices[j] = indices;
                    }
                }
                else
                {
                    // With no shared values the field is null, and the seekers and sort filters
                    // receive null.
                    this.mShareValueIndices = null;
                }

                // Flags are written only here, after every array field has been set.
                this.mFlags = flags;
            }

            /// <summary>
            /// Number of rows in the cached area, as passed to the constructor.
            /// </summary>
            internal override int RowCount
            {
                get
                {
                    return this.mRowCount;
                }
            }

            /// <summary>
            /// Offsets and counts give a sub-rectangle relative to the cached area. The chosen
            /// seeker is filled in by SeekMatch, and its packed address and value are turned into a
            /// one-cell result or an empty one.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetFirstMatch(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                CriteriaRangeCacheBuilder.MatchedSeeker matchedSeeker;
                // Full width and full height uses the whole-area seeker. Full width in a
                // single-column cache uses a 1D seeker over rows rowOffset to rowOffset +
                // rowCount, flagged true: rowOffset 3 with rowCount 4 gives bounds 3 and 7. Full
                // width over several columns uses a row-band seeker. A partial width in a
                // single-row cache uses a 1D seeker over columns, flagged false. Anything else
                // gets the general seeker, which also receives mColCount.
                if (colOffset == 0 && colCount == this.mColCount)
                {
                    if (rowOffset == 0 && rowCount == this.mRowCount)
                    {
                        matchedSeeker =
                            new CriteriaRangeCacheBuilder.FirstMatchedSeekerAll(this.mShareValueIndices, rowCount,
                                colCount);
                    }
                    else if (colCount == 1)
                    {
                        matchedSeeker =
                            new CriteriaRangeCacheBuilder.FirstMatchedSeeker1DSub(this.mShareValueIndices, rowOffset,
                                rowOffset + rowCount, true);
                    }
                    else
                    {
                        matchedSeeker =
                            new CriteriaRangeCacheBuilder.FirstMatchedSeekerCompleteCol(this.mShareValueIndices,
                                rowOffset, rowCount, colCount);
                    }
                }
                else if (this.mRowCount == 1)
                {
                    matchedSeeker =
                        new CriteriaRangeCacheBuilder.FirstMatchedSeeker1DSub(this.mShareValueIndices, colOffset,
                            colOffset + colCount, false);
                }
                else
                {
                    matchedSeeker =
                        new CriteriaRangeCacheBuilder.FirstMatchedSeekerSub(this.mShareValueIndices, rowOffset,
                            colOffset, rowCount, colCount, this.mColCount);
                }

                // SeekMatch sets MatchedAddress and LastMatchedValue on the seeker; an address of
                // 0 is read as no match.
                this.SeekMatch(criteria, relInfo, matchedSeeker);
                long matchedAddress = matchedSeeker.MatchedAddress;
                // With no match, the result is an empty wrapper of the requested size that carries
                // the criteria's DeniedSample.
                if (matchedAddress == 0L)
                {
                    return new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                        rowCount, colCount);
                }

                // The matched cell's row and column are decoded from the packed address with the
                // Cell helpers and returned with the matched value.
                return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function,
                    matchedSeeker.LastMatchedValue, criteria.DeniedSample, rowCount, colCount,
                    Cell.GetRowFromAddress(matchedAddress), Cell.GetColumnFromAddress(matchedAddress));
            }

            /// <summary>
            /// Chooses the seeker in the same way as GetFirstMatch, using the Last seeker types.
            /// The wrapping of the result is the same.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetLastMatch(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                CriteriaRangeCacheBuilder.MatchedSeeker matchedSeeker;
                if (colOffset == 0 && colCount == this.mColCount)
                {
                    if (rowOffset == 0 && rowCount == this.mRowCount)
                    {
                        matchedSeeker =
                            new CriteriaRangeCacheBuilder.LastMatchedSeekerAll(this.mShareValueIndices, rowCount,
                                colCount);
                    }
                    else if (colCount == 1)
                    {
                        matchedSeeker =
                            new CriteriaRangeCacheBuilder.LastMatchedSeeker1DSub(this.mShareValueIndices, rowOffset,
                                rowOffset + rowCount, true);
                    }
                    else
                    {
                        matchedSeeker =
                            new CriteriaRangeCacheBuilder.LastMatchedSeekerCompleteCol(this.mShareValueIndices, rowOffset,
                                rowCount, colCount);
                    }
                }
                else if (this.mRowCount == 1)
                {
                    matchedSeeker =
                        new CriteriaRangeCacheBuilder.LastMatchedSeeker1DSub(this.mShareValueIndices, colOffset,
                            colOffset + colCount, false);
                }
                else
                {
                    matchedSeeker =
                        new CriteriaRangeCacheBuilder.LastMatchedSeekerSub(this.mShareValueIndices, rowOffset, colOffset,
                            rowCount, colCount, this.mColCount);
                }

                this.SeekMatch(criteria, relInfo, matchedSeeker);
                long matchedAddress = matchedSeeker.MatchedAddress;
                if (matchedAddress == 0L)
                {
                    return new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                        rowCount, colCount);
                }

                return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function,
                    matchedSeeker.LastMatchedValue, criteria.DeniedSample, rowCount, colCount,
                    Cell.GetRowFromAddress(matchedAddress), Cell.GetColumnFromAddress(matchedAddress));
            }

            internal override IRangeDataWrapperFormulaNode GetMatchOrNextLarger(Criteria criteria,
                FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // Shares its work with GetMatchOrNextSmaller; true selects the larger direction.
                return this.GetMatchOrNext(criteria, relInfo, rowOffset, colOffset, rowCount, colCount, true);
            }

            internal override IRangeDataWrapperFormulaNode GetMatchOrNextSmaller(Criteria criteria,
                FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // Same as GetMatchOrNextLarger, with false selecting the smaller direction.
                return this.GetMatchOrNext(criteria, relInfo, rowOffset, colOffset, rowCount, colCount, false);
            }

            /// <summary>
            /// The filter writes sorted cell positions into sortedIndices and records runs in a
            /// list whose starting capacity is the smaller of the array length and 16. The method
            /// returns those records as an array, or null when the filter recorded none.
            /// </summary>
            internal override int[] Sort(FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount,
                int colCount, int[] sortedIndices, bool descend)
            {
                IntArrayList intArrayList =
                    new IntArrayList(Math.Min(sortedIndices.Length, 16));
                CriteriaRangeCacheBuilder.SortDataFilter sortDataFilter;
                // Positions are linear and row-major within the area, so a row band maps to one
                // span of positions. For example, in a cache of 6 rows by 5 columns, full-width
                // rows 2 to 3 (rowOffset 2, rowCount 2) give the Sub filter the bounds 10 and 20.
                if (colOffset == 0)
                {
                    if (colCount == this.mColCount)
                    {
                        if (rowOffset == 0)
                        {
                            if (rowCount == this.mRowCount)
                            {
                                sortDataFilter = new CriteriaRangeCacheBuilder.SortDataFilter(this.mShareValueIndices,
                                    sortedIndices, intArrayList);
                            }
                            else
                            {
                                // Starts at row 0 but stops early, so only an upper bound is
                                // needed: (0 + 3) * 5 gives 15 for the first three rows of five
                                // columns.
                                sortDataFilter = new CriteriaRangeCacheBuilder.SortDataFilterHead(
                                    this.mShareValueIndices, sortedIndices, intArrayList,
                                    (rowOffset + rowCount) * colCount);
                            }
                        }
                        else if (rowOffset + rowCount == this.mRowCount)
                        {
                            // Runs to the last row, so only a lower bound is needed: rowOffset 4
                            // with 5 columns starts at position 20.
                            sortDataFilter =
                                new CriteriaRangeCacheBuilder.SortDataFilterTail(this.mShareValueIndices,
                                    sortedIndices,
                                    intArrayList, rowOffset * colCount);
                        }
                        else
                        {
                            sortDataFilter = new CriteriaRangeCacheBuilder.SortDataFilterSub(this.mShareValueIndices,
                                sortedIndices, intArrayList, rowOffset * colCount,
                                (rowOffset + rowCount) * colCount);
                        }
                    }
                    else if (this.mRowCount == 1)
                    {
                        // In a single-row cache, columns counted from 0 are the first colCount
                        // positions.
                        sortDataFilter =
                            new CriteriaRangeCacheBuilder.SortDataFilterHead(this.mShareValueIndices, sortedIndices,
                                intArrayList, colCount);
                    }
                    else if (rowOffset == 0 && rowCount == this.mRowCount)
                    {
                        // Narrower than the cache but covering every row: the filter gets the
                        // cache width and the column bounds, so it can select those columns within
                        // each row.
                        sortDataFilter =
                            new CriteriaRangeCacheBuilder.SortDataFilterWholeColumns(this.mShareValueIndices,
                                sortedIndices, intArrayList, this.mColCount, colOffset, colOffset + colCount);
                    }
                    else
                    {
                        sortDataFilter =
                            new CriteriaRangeCacheBuilder.SortDataFilter2D(this.mShareValueIndices, sortedIndices,
                                intArrayList,
                                this.mColCount, rowOffset, colOffset, rowOffset + rowCount,
                                colOffset + colCount);
                    }
                }
                else if (this.mRowCount == 1 && colOffset + colCount == this.mColCount)
                {
                    // A single-row cache whose requested columns reach the last column is a tail
                    // span: with 10 columns, colOffset 7 and colCount 3, positions from 7 on are
                    // taken.
                    sortDataFilter =
                        new CriteriaRangeCacheBuilder.SortDataFilterTail(this.mShareValueIndices, sortedIndices,
                            intArrayList,
                            colOffset);
                }
                else if (rowOffset == 0 && rowCount == this.mRowCount)
                {
                    sortDataFilter =
                        new CriteriaRangeCacheBuilder.SortDataFilterWholeColumns(this.mShareValueIndices, sortedIndices,
                            intArrayList, this.mColCount, colOffset, colOffset + colCount);
                }
                else
                {
                    sortDataFilter =
                        new CriteriaRangeCacheBuilder.SortDataFilter2D(this.mShareValueIndices, sortedIndices,
                            intArrayList,
                            this.mColCount, rowOffset, colOffset, rowOffset + rowCount, colOffset + colCount);
                }

                // Both directions feed the same filter; they differ only in the order of type
                // groups and of values.
                if (descend)
                {
                    this.SortDescend(sortDataFilter);
                }
                else
                {
                    this.SortAscend(sortDataFilter);
                }

                // A non-empty record list is copied out with ToArray(false); otherwise the caller
                // gets null.
                if (sortDataFilter._duplicates.Count > 0)
                {
                    int[] result = sortDataFilter._duplicates.ToArray(false);
                    return result;
                }

                return null;
            }

            /// <summary>
            /// Feeds the filter in this order: numbers (integers and doubles merged), strings,
            /// FALSE, TRUE, errors, nulls. Each typed data array is read in stored order with its
            /// parallel position array, and the default cells are inserted once into the group of
            /// the default's own kind.
            /// </summary>
            private void SortAscend(CriteriaRangeCacheBuilder.SortDataFilter filter)
            {
                if ((this.mFlags & MASK_HASINT) != 0)
                {
                    bool defaultPending;
                    double defaultValue;
                    int defaultIntValue;
                    // Only a numeric default takes part in the number group. Its floor is kept for
                    // comparisons with integers.
                    if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsNumericNode)
                    {
                        defaultPending = true;
                        defaultValue = ((FormulaCalcNodeDouble)this.mDefault).DoubleValue;
                        defaultIntValue = (int)Math.Floor(defaultValue);
                    }
                    else
                    {
                        defaultPending = false;
                        defaultValue = 0.0;
                        defaultIntValue = 0;
                    }

                    // Merges the two ascending lists. When an integer equals a double, the
                    // comparison fails and the else branch runs, so the double's cell goes first:
                    // an integer 4 and a double 4.0 come out as 4.0, then 4.
                    if ((this.mFlags & MASK_HASDOUBLE) != 0)
                    {
                        int intPos = 0;
                        int doublePos = 0;
                        int[] intIndices = this.mIntIndices;
                        int[] doubleIndices = this.mDoubleIndices;
                        int intValue = this.mIntData[0];
                        double doubleValue = this.mDoubleData[0];
                        int pos;
                        while (true)
                        {
                            if (intValue < doubleValue)
                            {
                                // The default cells are inserted once, just before the first value
                                // greater than the default, so values equal to it come first.
                                // Integers are compared with the floored default: with default
                                // 2.5, defaultIntValue is 2, so an integer 2 goes before the
                                // default cells and an integer 3 after them.
                                if (defaultPending && intValue > defaultIntValue)
                                {
                                    defaultPending = false;
                                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                }

                                filter.AddData(intIndices[intPos]);
                                intPos++;
                                // Once the integers run out, the remaining doubles are drained
                                // with the same default check, and the merge loop ends.
                                if (intPos == intIndices.Length)
                                {
                                    pos = doublePos;
                                    while (pos < doubleIndices.Length)
                                    {
                                        if (defaultPending && this.mDoubleData[pos] > defaultValue)
                                        {
                                            defaultPending = false;
                                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                        }

                                        filter.AddData(doubleIndices[pos]);
                                        pos++;
                                    }

                                    break;
                                }

                                intValue = this.mIntData[intPos];
                            }
                            else
                            {
                                // Doubles are compared with the unfloored default: with a default
                                // of 2.5, a double 2.5 stays ahead of the default cells and 2.75
                                // triggers their insertion.
                                if (defaultPending && doubleValue > defaultValue)
                                {
                                    defaultPending = false;
                                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                }

                                filter.AddData(doubleIndices[doublePos]);
                                doublePos++;
                                // Once the doubles run out, the remaining integers are drained
                                // against the floored default.
                                if (doublePos == doubleIndices.Length)
                                {
                                    pos = intPos;
                                    while (pos < intIndices.Length)
                                    {
                                        if (defaultPending && this.mIntData[pos] > defaultIntValue)
                                        {
                                            defaultPending = false;
                                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                        }

                                        filter.AddData(intIndices[pos]);
                                        pos++;
                                    }

                                    break;
                                }

                                doubleValue = this.mDoubleData[doublePos];
                            }
                        }

                        // A default larger than every number lands after all of them.
                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else if (defaultPending)
                    {
                        // Integers only, with a numeric default. For a default of -1.5 the floor
                        // is -2, so -2 goes before the default cells and -1 after them.
                        int[] intIndices = this.mIntIndices;
                        int[] intData = this.mIntData;
                        int pos = 0;
                        while (pos < intIndices.Length)
                        {
                            if (defaultPending && intData[pos] > defaultIntValue)
                            {
                                defaultPending = false;
                                filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                            }

                            filter.AddData(intIndices[pos]);
                            pos++;
                        }

                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else
                    {
                        // Integers with no numeric default are passed on in stored order.
                        int[] intIndices = this.mIntIndices;
                        int pos = 0;
                        while (pos < intIndices.Length)
                        {
                            int data = intIndices[pos];
                            filter.AddData(data);
                            pos++;
                        }
                    }
                }
                else if ((this.mFlags & MASK_HASDOUBLE) != 0)
                {
                    // Doubles only: the default cells go before the first double that is strictly
                    // greater, so doubles equal to the default stay ahead of them.
                    if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsNumericNode)
                    {
                        double defaultValue = ((FormulaCalcNodeDouble)this.mDefault).DoubleValue;
                        int[] doubleIndices = this.mDoubleIndices;
                        double[] doubleData = this.mDoubleData;
                        bool defaultPending = true;
                        for (int i = 0; i < doubleIndices.Length; i++)
                        {
                            if (defaultPending && doubleData[i] > defaultValue)
                            {
                                defaultPending = false;
                                filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                            }

                            filter.AddData(doubleIndices[i]);
                        }

                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else
                    {
                        foreach (int data in this.mDoubleIndices)
                        {
                            filter.AddData(data);
                        }
                    }
                }
                else if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsNumericNode)
                {
                    // With no integers and no doubles, a numeric default makes up the whole number
                    // group.
                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                }

                if ((this.mFlags & MASK_HASSTRING) != 0)
                {
                    // Strings follow all numbers. string.CompareTo uses a culture-sensitive
                    // comparison, and the default string is inserted before the first string that
                    // sorts after it, so equal strings stay ahead of it.
                    if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsStringNode)
                    {
                        string defaultString = ((FormulaCalcNodeString)this.mDefault).StringValue;
                        int[] stringIndices = this.mStringIndices;
                        string[] stringData = this.mStringData;
                        bool defaultPending = true;
                        for (int j = 0; j < stringIndices.Length; j++)
                        {
                            if (defaultPending && stringData[j].CompareTo(defaultString) > 0)
                            {
                                defaultPending = false;
                                filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                            }

                            filter.AddData(stringIndices[j]);
                        }

                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else
                    {
                        foreach (int data2 in this.mStringIndices)
                        {
                            filter.AddData(data2);
                        }
                    }
                }
                else if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsStringNode)
                {
                    // With no string values, a string default still occupies the string group's
                    // place.
                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                }

                // FALSE comes before TRUE, then errors, then nulls last. A boolean default is
                // placed by AppendConstForSort.
                this.AppendConstForSort(filter, MASK_HASFALSE, CriteriaRangeCache.INDEX_FALSE, FormulaNodeBoolean.FalseInstance);
                this.AppendConstForSort(filter, MASK_HASTRUE, 16, FormulaNodeBoolean.TrueInstance);
                this.AppendErrorForSort(filter);
                this.AppendNullForSort(filter);
            }

            /// <summary>
            /// Reverses the group order of SortAscend: errors, TRUE, FALSE, strings, then numbers.
            /// Nulls still come last. Each typed array is walked from its end.
            /// </summary>
            private void SortDescend(CriteriaRangeCacheBuilder.SortDataFilter filter)
            {
                this.AppendErrorForSort(filter);
                this.AppendConstForSort(filter, MASK_HASTRUE, 16, FormulaNodeBoolean.TrueInstance);
                this.AppendConstForSort(filter, MASK_HASFALSE, CriteriaRangeCache.INDEX_FALSE, FormulaNodeBoolean.FalseInstance);
                if ((this.mFlags & MASK_HASSTRING) != 0)
                {
                    if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsStringNode)
                    {
                        string defaultString = ((FormulaCalcNodeString)this.mDefault).StringValue;
                        int[] stringIndices = this.mStringIndices;
                        string[] stringData = this.mStringData;
                        bool defaultPending = true;
                        // Walks the strings from the end, putting the default cells before the
                        // first string that sorts below the default.
                        for (int i = stringIndices.Length - 1; i > -1; i--)
                        {
                            if (defaultPending && stringData[i].CompareTo(defaultString) < 0)
                            {
                                defaultPending = false;
                                filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                            }

                            filter.AddData(stringIndices[i]);
                        }

                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else
                    {
                        // With no string default, the strings are simply reversed.
                        int[] stringIndices = this.mStringIndices;
                        for (int j = stringIndices.Length - 1; j > -1; j--)
                        {
                            filter.AddData(stringIndices[j]);
                        }
                    }
                }
                else if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsStringNode)
                {
                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                }

                if ((this.mFlags & MASK_HASINT) != 0)
                {
                    bool defaultPending;
                    double defaultValue;
                    int defaultIntValue;
                    if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsNumericNode)
                    {
                        defaultPending = true;
                        defaultValue = ((FormulaCalcNodeDouble)this.mDefault).DoubleValue;
                        defaultIntValue = (int)Math.Floor(defaultValue);
                    }
                    else
                    {
                        defaultPending = false;
                        defaultValue = 0.0;
                        defaultIntValue = 0;
                    }

                    // Merges from the top of both lists. When an integer equals a double, the
                    // comparison fails and the double's cell goes first, as in the ascending
                    // merge.
                    if ((this.mFlags & MASK_HASDOUBLE) != 0)
                    {
                        int[] intIndices = this.mIntIndices;
                        int[] doubleIndices = this.mDoubleIndices;
                        int intPos = intIndices.Length - 1;
                        int doublePos = doubleIndices.Length - 1;
                        int intValue = this.mIntData[intPos];
                        double doubleValue = this.mDoubleData[doublePos];
                        for (;;)
                        {
                            if (intValue > doubleValue)
                            {
                                // This mirrors the ascending case. The default goes before the
                                // first integer at or below the floored default, or before the
                                // first decimal below the default. With default 2.5, an integer 3
                                // comes before the default cells and an integer 2 after them.
                                if (defaultPending && intValue <= defaultIntValue)
                                {
                                    defaultPending = false;
                                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                }

                                filter.AddData(intIndices[intPos]);
                                intPos--;
                                // Integers exhausted, so the remaining doubles are drained
                                // downward with the default check.
                                if (intPos < 0)
                                {
                                    for (; doublePos > -1; doublePos--)
                                    {
                                        if (defaultPending && this.mDoubleData[doublePos] < defaultValue)
                                        {
                                            defaultPending = false;
                                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START],
                                                this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                        }

                                        filter.AddData(doubleIndices[doublePos]);
                                    }

                                    break;
                                }

                                intValue = this.mIntData[intPos];
                            }
                            else
                            {
                                // Doubles are compared with the unfloored default: with 2.5, a
                                // double 2.75 goes before the default cells and 2.25 triggers
                                // their insertion.
                                if (defaultPending && doubleValue < defaultValue)
                                {
                                    defaultPending = false;
                                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                }

                                filter.AddData(doubleIndices[doublePos]);
                                doublePos--;
                                // Doubles exhausted, so the remaining integers are drained against
                                // the floored default.
                                if (doublePos < 0)
                                {
                                    for (; intPos > -1; intPos--)
                                    {
                                        if (defaultPending && this.mIntData[intPos] <= defaultIntValue)
                                        {
                                            defaultPending = false;
                                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START],
                                                this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                                        }

                                        filter.AddData(intIndices[intPos]);
                                    }

                                    break;
                                }

                                doubleValue = this.mDoubleData[doublePos];
                            }
                        }

                        // A default below every number is placed after all of them.
                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else if (defaultPending)
                    {
                        // Integers only, with a numeric default, walked from the largest.
                        int[] intIndices = this.mIntIndices;
                        int[] intData = this.mIntData;
                        int intPos = intIndices.Length - 1;
                        while (intPos > -1)
                        {
                            if (defaultPending && intData[intPos] <= defaultIntValue)
                            {
                                defaultPending = false;
                                filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                            }

                            filter.AddData(intIndices[intPos]);
                            intPos--;
                        }

                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else
                    {
                        // Integers with no numeric default, in reverse of stored order.
                        int[] intIndices = this.mIntIndices;
                        for (int intPos = intIndices.Length - 1; intPos > -1; intPos--)
                        {
                            int data = intIndices[intPos];
                            filter.AddData(data);
                        }
                    }
                }
                else if ((this.mFlags & MASK_HASDOUBLE) != 0)
                {
                    // Doubles only, with a numeric default: the default cells go before the first
                    // double strictly below it.
                    if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsNumericNode)
                    {
                        double defaultValue = ((FormulaCalcNodeDouble)this.mDefault).DoubleValue;
                        int[] doubleIndices = this.mDoubleIndices;
                        double[] doubleData = this.mDoubleData;
                        bool defaultPending = true;
                        for (int i = doubleIndices.Length - 1; i > -1; i--)
                        {
                            if (defaultPending && doubleData[i] < defaultValue)
                            {
                                defaultPending = false;
                                filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                            }

                            filter.AddData(doubleIndices[i]);
                        }

                        if (defaultPending)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                    }
                    else
                    {
                        int[] doubleIndices = this.mDoubleIndices;
                        for (int i = doubleIndices.Length - 1; i > -1; i--)
                        {
                            filter.AddData(doubleIndices[i]);
                        }
                    }
                }

                // Nulls close the sequence in the descending order as well.
                this.AppendNullForSort(filter);
            }

            /// <summary>
            /// Puts all error cells into one contiguous block. start and count remember where the
            /// block and the record list began. After each group is added, any records the filter
            /// made for it are removed again, so only a record covering the whole block can remain.
            /// groups counts the groups that actually added cells.
            /// </summary>
            private void AppendErrorForSort(CriteriaRangeCacheBuilder.SortDataFilter filter)
            {
                if ((this.mFlags & MASK_HASERROR) != 0)
                {
                    int start = filter._pos;
                    int count = filter._duplicates.Count;
                    int groups = 0;
                    // Bit i guards slot i for every slot from 14 down to 0, as the constructor set
                    // it up.
                    for (int i = 14; i > -1; i--)
                    {
                        if ((this.mFlags & 1 << i) != 0)
                        {
                            // Once two groups have added cells, the block is known to be mixed,
                            // and no further counting is needed.
                            if (groups > 1)
                            {
                                filter.AddSames(this.mConstsIndices[i]);
                            }
                            else
                            {
                                int pos = filter._pos;
                                filter.AddSames(this.mConstsIndices[i]);
                                if (filter._pos > pos)
                                {
                                    groups++;
                                }
                            }

                            filter._duplicates.RemoveAt(count, filter._duplicates.Count - count);
                        }
                    }

                    if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsErrorNode)
                    {
                        if (groups > 1)
                        {
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                        }
                        else
                        {
                            int pos = filter._pos;
                            filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                            // The default counts as a further group only when it advanced the
                            // position.
                            if (filter._pos > pos)
                            {
                                groups++;
                            }
                        }

                        filter._duplicates.RemoveAt(count, filter._duplicates.Count - count);
                    }

                    // A mixed block is reordered by position value with Array.Sort and recorded as
                    // one run of start and length. For example, from start 12, two cells of one
                    // error and three of another bring _pos to 17, so positions 12 to 16 are
                    // sorted and 12 and 5 are recorded.
                    if (groups > 1)
                    {
                        Array.Sort(filter._sortedIndices, start, filter._pos - start);
                        filter._duplicates.Add(start);
                        filter._duplicates.Add(filter._pos - start);
                        return;
                    }

                    // A single group is recorded only when it has at least two cells, and it is
                    // not re-sorted. A lone error cell records nothing.
                    if (groups > 0 && filter._pos > start + 1)
                    {
                        filter._duplicates.Add(start);
                        filter._duplicates.Add(filter._pos - start);
                    }
                }
                else if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsErrorNode)
                {
                    // No error constants, but the default is an error: its cells are added with no
                    // block record.
                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                }
            }

            /// <summary>
            /// Adds the null cells, or else the default cells when the default is a null node. The
            /// early return means both are never added.
            /// </summary>
            private void AppendNullForSort(CriteriaRangeCacheBuilder.SortDataFilter filter)
            {
                if ((this.mFlags & MASK_HASNULL) != 0)
                {
                    filter.AddSames(this.mConstsIndices[CriteriaRangeCache.INDEX_NULL]);
                    return;
                }

                if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault.IsNullNode)
                {
                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                }
            }

            /// <summary>
            /// mask and index select one constant slot. The default is matched to cst by reference,
            /// so it counts only when it is that same shared instance. When the slot's bit is set,
            /// the method returns before looking at the default.
            /// </summary>
            private void AppendConstForSort(CriteriaRangeCacheBuilder.SortDataFilter filter, int mask, int index,
                IFormulaCalcNode cst)
            {
                if ((this.mFlags & mask) != 0)
                {
                    filter.AddSames(this.mConstsIndices[index]);
                    return;
                }

                if ((this.mFlags & MASK_HASDEFAULT) != 0 && this.mDefault == cst)
                {
                    filter.AddSegments(this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_START], this.mConstsIndices[CriteriaRangeCache.INDEX_DEFAULT_END]);
                }
            }
        }
    }
}
