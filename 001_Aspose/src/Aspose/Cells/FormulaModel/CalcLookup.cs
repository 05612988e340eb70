/*
 * Evaluates the spreadsheet lookup functions: the vertical and horizontal table lookups through
 * one shared routine, position matching, vector lookup, and the extended lookup and match
 * functions that accept many search values at once. Each entry point first reduces its arguments
 * to single values, references or range data wrappers, returning error nodes as soon as they
 * appear. It then hands a lookup row or column to one of the private search routines: a linear
 * exact scan, a descending scan, a binary search, a nearest-value scan, or a criteria cache
 * obtained from the reference. These routines walk sparse wrappers, where positions the iterator
 * skips hold the wrapper's DefaultValue, so each of them watches for gaps in DataIndex. For
 * several search values, the nested XLookupWrapper runs each lookup only when that element is
 * read, sharing one XMatchSeeker that holds the searched range and the modes.
 */
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    class CalcLookup 
    {
        #region Atom Functions
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private CalcLookup()
        { }

        /// <summary>
        /// Shared body of the vertical and horizontal table lookups. isVertical picks where the key
        /// is sought: in the first column, with the result taken from the found row at column
        /// index-1, or in the first row, with the result taken from row index-1 at the found
        /// column. arrParam holds the key, the table, the 1-based index and an optional
        /// range-lookup flag. Approximate matching is the default and uses a binary search over
        /// ascending data. Exact matching tries the reference's criteria cache before a linear
        /// scan.
        /// </summary>
        internal static IFormulaCalcNode HVLookup(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool isVertical)
        {
            IFormulaCalcNode lookupValue = arrParam[0].GetSingleValue(relInfo);
            if (lookupValue.IsErrorNode)
            { return lookupValue; }
            // A text key longer than 255 characters is rejected with #VALUE! before the table is
            // looked at.
            if (lookupValue.IsStringNode && ((FormulaCalcNodeString)lookupValue).StringValue.Length > 255)
            { return FormulaNodeError.ValueInstance; }
            // An empty key is looked up as the number zero.
            if (lookupValue.IsNullNode)
            { lookupValue = FormulaCalcNodeDouble.VALUENODE_ZERO; }

            // The table argument is kept whole: only its first column or row is searched, and the
            // result is read from the whole table.
            IFormulaCalcNode tableArray = arrParam[1];
            if (tableArray.IsNullNode)
            { return FormulaNodeError.NAInstance; }
            if (tableArray.IsErrorNode)
            { return tableArray; }
            // A reference-mode node of type Null resolves to no cells, so it also gives #N/A.
            if (tableArray.NodeType == FormulaNodeType.Null && tableArray.RetMode == RefMode.Reference)
            { return FormulaNodeError.NAInstance; }

            // Outside array formulas the table is coerced to a reference so a range wrapper can be
            // built from it. This can itself produce an error node, which the next check returns.
            if (!relInfo.IsArrayFormula)
            { tableArray = FormulaNodeValueUtil.RequireReferenceForRangeDataWrapper(tableArray, relInfo); }
            if (tableArray.IsErrorNode)
            { return tableArray; }
            // A value-mode table that does not evaluate to an array cannot be searched, which
            // gives #N/A.
            if (tableArray.RetMode == RefMode.Value && tableArray.GetCalculatedRetMode(relInfo) != RefMode.Array)
            { return FormulaNodeError.NAInstance; }

            bool approximate = true;
            // A text key on a sheet whose CalculatedConsistentWithLotus flag is set always uses
            // exact matching, because the fourth argument can only switch approximate matching
            // off, never on.
            if (lookupValue.IsStringNode && relInfo.Sheet.CalculatedConsistentWithLotus)
            { approximate = false; }

            // Zero-based column offset (vertical) or row offset (horizontal) inside the table. It
            // stays 0 when the index argument fails.
            int indexOffset = 0;
            FormulaNodeError indexError = null;
            FormulaNodeError rangeLookupError = null;
            // Set when the index argument is a reference that yields #N/A. That case is reported
            // as #REF!, but only after the key has been found, so a missing key still gives #N/A.
            bool refError = false;

            // The index is taken as a raw reference where possible, so that a reference evaluating
            // to #N/A can be told apart from a plain #N/A value.
            IFormulaCalcNode indexNode = FormulaNodeValueUtil.RequireRawReference(arrParam[2], relInfo);
            if (indexNode.IsErrorNode)
            { indexError = (FormulaNodeError)indexNode; }
            else
            {
                if (indexNode.IsReferenceNode)
                {
                    indexNode = indexNode.GetSingleValue(relInfo);
                    // ReferenceEquals is tested against the shared #N/A instance, so only that
                    // exact node becomes #REF!.
                    if (object.ReferenceEquals(indexNode, FormulaNodeError.NAInstance))
                    {
                        indexNode = FormulaNodeError.RefInstance;
                        refError = true;
                    }
                }
                else
                { indexNode = indexNode.GetSingleValue(relInfo); }

                if (indexNode.IsErrorNode)
                { indexError = (FormulaNodeError)indexNode; }
                else
                {
                    // Conversion follows the SBN accepted-type set, and a null result means the
                    // value could not be converted. Subtracting one makes the offset zero-based:
                    // index 3 selects offset 2, and index 0 gives -1, which is reported later as
                    // #VALUE!.
                    FormulaCalcNodeDouble indexValue = indexNode.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                    if (indexValue == null)
                    { indexError = FormulaNodeError.ValueInstance; }
                    else
                    { indexOffset = indexValue.IntValue - 1; }
                }
            }

            // The optional fourth argument can only switch to exact matching, and does so when it
            // reads as false. An error while reading it is kept in rangeLookupError and returned
            // on the general path, after the table checks.
            if (arrParam.Length > 3)
            {
                bool[] rangeLookup = new bool[1];
                rangeLookupError = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 3, rangeLookup);
                if (rangeLookupError == null && !rangeLookup[0])
                { approximate = false; }
            }

            Criteria criteria = null;
            // Exact matching on a reference table first tries the criteria-filtered cache of its
            // first column or row. An index error that did not come from the #N/A-to-#REF!
            // conversion is returned before any search.
            if (!approximate && tableArray.IsReferenceNode)
            {
                if (!refError && indexError != null)
                { return indexError; }

                FormulaCalcNodeReference tableRef = (FormulaCalcNodeReference)tableArray;
                // In this routine and in Match, exact matches use criteria factory mode 2 and
                // approximate matches use mode 0.
                criteria = new CriteriaFactoryLookup(2).GetCriteria(FormulaNullType.None, lookupValue, relInfo);
                // GetColumn or GetRow with index 0 narrows the table to its first column or row
                // before the cache is queried.
                int found = MatchByRangeCache((FormulaCalcNodeReference)(isVertical
                        ? tableRef.GetColumn(new int[1], relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value))
                        : tableRef.GetRow(new int[1], relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value))), criteria, relInfo, false);
                // -2 means no cache wrapper was available, so control falls through to the
                // wrapper-based search below. Any other value is final: a negative value gives
                // #N/A, otherwise it is the zero-based row or column of the hit.
                if (found != -2)
                {
                    if (found < 0)
                    { return FormulaNodeError.NAInstance; }
                    if (refError)
                    { return FormulaNodeError.RefInstance; }
                    if (indexOffset < 0)
                    { return FormulaNodeError.ValueInstance; }

                    if (isVertical)
                    {
                        // An offset at or past the table width gives #REF!. For example, a
                        // 3-column table with index 4 gives offset 3, which is not below 3.
                        if (indexOffset < tableRef.RangeReference.Width)
                        { return tableRef.GetItem(new int[] { found, indexOffset }, relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)); }
                        return FormulaNodeError.RefInstance;
                    }

                    if (indexOffset < tableRef.RangeReference.Height)
                    { return tableRef.GetItem(new int[] { indexOffset, found }, relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)); }
                    return FormulaNodeError.RefInstance;
                }
            }

            // General path: the whole table is wrapped as values, and the lookup vector is cut
            // from this wrapper below.
            IRangeDataWrapperFormulaNode tableWrapper = tableArray.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            // A single-cell wrapper holding an error returns that error, and a single value-mode
            // cell cannot be searched. Both exits set the wrapper idle first.
            if (tableWrapper.Single)
            {
                if (tableWrapper.BaseType == FormulaNodeType.Error)
                {
                    tableWrapper.IsIdle = true;
                    return tableWrapper.GetValue(0, 0);
                }
                if (tableArray.RetMode == RefMode.Value)
                {
                    tableWrapper.IsIdle = true;
                    return FormulaNodeError.NAInstance;
                }
            }

            // Argument errors are reported only after the table has proved usable, so on this path
            // a table error takes precedence over an index or range-lookup error.
            if (!refError && indexError != null)
            { return indexError; }
            if (rangeLookupError != null)
            { return rangeLookupError; }

            // Takes the first column for vertical lookups and the first row for horizontal ones.
            IRangeDataWrapperFormulaNode lookupWrapper = isVertical ? tableWrapper.GetSingleColumn(0) : tableWrapper.GetSingleRow(0);
            int position;
            if (approximate)
            {
                criteria = new CriteriaFactoryLookup(0).GetCriteria(FormulaNullType.None, lookupValue, relInfo);
                // BinarySearch returns hit+1 (here the last of a run of equal values, since toLast
                // is true), or minus (last smaller position+1) on a miss, or 0 when no value is
                // smaller. Example: first column {1,3,5} with key 4 returns -2, mapped to position
                // 1 (the row holding 3); key 0 returns 0, which maps to -1 and gives #N/A.
                position = BinarySearch(criteria, lookupWrapper, relInfo, true, true, true);
                if (position < 0)
                { position = -position - 1; }
                else if (position == 0)
                { position = -1; }
                else
                { position--; }
            }
            else
            {
                // Reuses the criteria built for the cache attempt when that path fell through.
                if (criteria == null)
                { criteria = new CriteriaFactoryLookup(2).GetCriteria(FormulaNullType.None, lookupValue, relInfo); }
                position = ExactMatch(criteria, lookupWrapper, relInfo);
            }

            tableWrapper.IsIdle = true;
            lookupWrapper.IsIdle = true;

            // Failure checks run in this order: a missing key gives #N/A, then the #REF! from the
            // index conversion, then a non-positive index gives #VALUE!, then an index past the
            // table edge gives #REF!.
            if (position < 0)
            { return FormulaNodeError.NAInstance; }
            if (refError)
            { return FormulaNodeError.RefInstance; }
            if (indexOffset < 0)
            { return FormulaNodeError.ValueInstance; }

            if (isVertical)
            {
                if (indexOffset < tableWrapper.ColumnCount)
                { return tableWrapper.GetValue(position, indexOffset); }
                return FormulaNodeError.RefInstance;
            }

            // A horizontal lookup reads row indexOffset at the found column.
            if (indexOffset < tableWrapper.RowCount)
            { return tableWrapper.GetValue(indexOffset, position); }
            return FormulaNodeError.RefInstance;
        }

        /// <summary>
        /// Returns the 1-based position of the key in a one-row or one-column range. The optional
        /// third argument is reduced to its sign. Positive or absent does a binary search for the
        /// last value not above the key in ascending data. Negative scans descending data with
        /// MatchDescend. Zero asks for an exact match. An unreadable argument is kept as matchType
        /// -2, and its error is returned only after the shape checks.
        /// </summary>
        internal static IFormulaCalcNode Match(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode lookupValue = arrParam[0].GetSingleValue(relInfo);
            if (lookupValue.IsErrorNode)
            { return lookupValue; }
            if (lookupValue.IsStringNode && ((FormulaCalcNodeString)lookupValue).StringValue.Length > 255)
            { return FormulaNodeError.ValueInstance; }
            if (lookupValue.IsNullNode)
            { lookupValue = FormulaCalcNodeDouble.VALUENODE_ZERO; }

            IFormulaCalcNode lookupArray = arrParam[1];
            if (lookupArray.IsErrorNode)
            { return lookupArray; }
            // Plain values, nulls and reference-mode Null nodes cannot be searched and give #N/A.
            if (lookupArray.SimpleValue || lookupArray.IsNullNode
                    || (lookupArray.NodeType == FormulaNodeType.Null && lookupArray.RetMode == RefMode.Reference))
            { return FormulaNodeError.NAInstance; }

            IRangeDataWrapperFormulaNode wrapper = lookupArray.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            // An error-typed wrapper yields its first value only for a value-mode argument;
            // reference or array modes give #N/A instead.
            if (wrapper.BaseType == FormulaNodeType.Error)
            {
                if (lookupArray.RetMode != RefMode.Value)
                { return FormulaNodeError.NAInstance; }
                return wrapper.GetValue(0, 0);
            }
            // Outside array formulas, a value-mode computed array is not accepted.
            if (!relInfo.IsArrayFormula && wrapper.RefMode == RefMode.Value)
            { return FormulaNodeError.NAInstance; }

            // A reference-based wrapper gets the argument as a raw reference, so the cache path
            // below sees a reference node.
            if (wrapper.BaseType == FormulaNodeType.Reference)
            { lookupArray = FormulaNodeValueUtil.RequireRawReference(lookupArray, relInfo); }

            int matchType = 1;
            FormulaNodeError matchTypeError = null;
            if (arrParam.Length > 2)
            {
                double[] matchTypeValue = new double[1];
                // Examples: 0.5 gives 1, -3 gives -1, and 0 gives exact matching.
                matchTypeError = FormulaNodeValueUtil.GetParamValues(arrParam, relInfo, 2, matchTypeValue, FormulaValueAcceptedType.SBN);
                if (matchTypeError != null)
                { matchType = -2; }
                else if (matchTypeValue[0] > 0d)
                { matchType = 1; }
                else if (matchTypeValue[0] < 0d)
                { matchType = -1; }
                else
                { matchType = 0; }
            }

            Criteria criteria = null;
            if (matchType == 0 && lookupArray.IsReferenceNode)
            {
                FormulaCalcNodeReference lookupRef = (FormulaCalcNodeReference)lookupArray;
                // Exact matching on a reference rejects a two-dimensional range with #N/A before
                // any search. Otherwise a cache result, when available, becomes a 1-based
                // position, so found 0 returns 1.
                if (!lookupRef.RangeReference.IsSingleRow && !lookupRef.RangeReference.IsSingleColumn)
                { return FormulaNodeError.NAInstance; }

                criteria = new CriteriaFactoryLookup(2).GetCriteria(FormulaNullType.None, lookupValue, relInfo);
                int found = MatchByRangeCache(lookupRef, criteria, relInfo, false);
                if (found != -2)
                {
                    if (found < 0)
                    { return FormulaNodeError.NAInstance; }
                    return new FormulaCalcNodeDouble(found + 1);
                }
            }

            // A single cell is compared directly, and only when it holds a value of the key's node
            // type. For example, a number key against a text cell gives #N/A.
            if (wrapper.Single)
            {
                wrapper.IsIdle = true;
                if (wrapper.BaseType == FormulaNodeType.Error)
                { return wrapper.GetValue(0, 0); }
                if (lookupArray.RetMode == RefMode.Value)
                { return FormulaNodeError.NAInstance; }

                IFormulaCalcNode value = wrapper.GetValue(0, 0).GetSingleValue(relInfo);
                if (value.IsErrorNode)
                { return value; }
                if (value.NodeType != lookupValue.NodeType)
                { return FormulaNodeError.NAInstance; }

                // Approximate match types build criteria with factory mode 0; exact matching
                // reuses the cache criteria if they were already built.
                if (matchType != 0)
                { criteria = new CriteriaFactoryLookup(0).GetCriteria(FormulaNullType.None, lookupValue, relInfo); }
                else if (criteria == null)
                { criteria = new CriteriaFactoryLookup(2).GetCriteria(FormulaNullType.None, lookupValue, relInfo); }

                int compare = criteria.CompareByValue(value);
                // A negative compare means the cell sorts before the key, the same direction in
                // which BinarySearch moves right. With matchType 1 a negative compare is a hit,
                // with -1 a positive one, and with 0 only equality.
                if (compare == 0 || (matchType != 0 && (compare < 0) != (matchType < 0)))
                { return FormulaCalcNodeDouble.VALUENODE_ONE; }
                return FormulaNodeError.NAInstance;
            }

            // Two-dimensional arrays give #N/A. The deferred match-type error is returned only
            // once the shape is known to be valid.
            if (!wrapper.SingleRow && !wrapper.SingleColumn)
            {
                wrapper.IsIdle = true;
                return FormulaNodeError.NAInstance;
            }

            if (matchType == -2)
            { return matchTypeError; }

            int position;
            if (matchType == 0)
            {
                if (criteria == null)
                { criteria = new CriteriaFactoryLookup(2).GetCriteria(FormulaNullType.None, lookupValue, relInfo); }
                position = ExactMatch(criteria, wrapper, relInfo);
            }
            else
            {
                criteria = new CriteriaFactoryLookup(0).GetCriteria(FormulaNullType.None, lookupValue, relInfo);
                if (matchType < 0)
                { position = MatchDescend(criteria, wrapper, relInfo); }
                else
                {
                    // Uses the same decoding as the approximate table lookup: hit+1, minus (last
                    // smaller+1), or 0 for #N/A.
                    position = BinarySearch(criteria, wrapper, relInfo, true, true, true);
                    if (position < 0)
                    { position = -position - 1; }
                    else if (position == 0)
                    { position = -1; }
                    else
                    { position--; }
                }
            }

            wrapper.IsIdle = true;
            if (position < 0)
            { return FormulaNodeError.NAInstance; }
            // Turns the zero-based position into a 1-based one, so position 2 returns 3.
            return new FormulaCalcNodeDouble(position + 1);
        }

        /// <summary>
        /// Vector and array lookup, always approximate over ascending data, using criteria factory
        /// mode 4. With two arguments the table is split along its longer side into a lookup vector
        /// (first column or row) and a result vector (last column or row). With three arguments,
        /// the third one supplies the result vector, which is stretched to the lookup length when
        /// it is shorter.
        /// </summary>
        internal static IFormulaCalcNode Lookup(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode lookupValue = arrParam[0].GetSingleValue(relInfo);
            if (lookupValue.IsErrorNode)
            { return lookupValue; }
            if (lookupValue.IsStringNode && ((FormulaCalcNodeString)lookupValue).StringValue.Length > 255)
            { return FormulaNodeError.ValueInstance; }
            if (lookupValue.IsNullNode)
            { lookupValue = FormulaCalcNodeDouble.VALUENODE_ZERO; }

            IFormulaCalcNode tableArray = arrParam[1];
            if (tableArray.IsNullNode)
            { return FormulaNodeError.NAInstance; }
            if (tableArray.NodeType == FormulaNodeType.Null && tableArray.RetMode == RefMode.Reference)
            { return FormulaNodeError.NAInstance; }

            IFormulaCalcNode resultRange = null;
            // With an explicit result vector, GetLookupRange only trims the table to its first
            // column or row. Otherwise it also puts the last column or row into res.
            if (arrParam.Length > 2)
            { tableArray = GetLookupRange(tableArray, null, relInfo); }
            else
            {
                IFormulaCalcNode[] res = new IFormulaCalcNode[1];
                tableArray = GetLookupRange(tableArray, res, relInfo);
                resultRange = res[0];
            }
            if (tableArray.IsErrorNode)
            { return tableArray; }

            // The table wrapper is built with the array-mode variant of relInfo.
            IRangeDataWrapperFormulaNode dataWrapper = tableArray.GetRangeDataWrapper(relInfo.GetInstanceForArrayMode(), RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            if (dataWrapper.BaseType == FormulaNodeType.Error)
            { return dataWrapper.GetValue(0, 0); }

            int rowCount = dataWrapper.RowCount;
            int columnCount = dataWrapper.ColumnCount;
            bool vertical;
            int resultLength;
            // A square or taller table is searched down its first column, so 3x3 searches a
            // column. A 2-row, 5-column table searches its first row.
            if (columnCount <= rowCount)
            {
                vertical = true;
                resultLength = rowCount;
            }
            else
            {
                vertical = false;
                resultLength = columnCount;
            }
            bool resultVertical = vertical;

            if (arrParam.Length > 2)
            {
                // -1 marks that the result length is still unknown. It is filled from the
                // reference or, failing that, from the node's dimension.
                resultLength = -1;
                resultRange = arrParam[2];
                if (resultRange.IsNullNode)
                { return FormulaNodeError.ValueInstance; }

                if (resultRange.GetCalculatedRetMode(relInfo) == RefMode.Reference)
                {
                    IFormulaCalcNode calculated = resultRange.Calculate(relInfo);
                    if (calculated.IsReferenceNode)
                    {
                        resultRange = calculated;
                        RangeReference resultReference = ((FormulaCalcNodeReference)resultRange).RangeReference;
                        // Length of the lookup vector in the chosen direction.
                        int lookupLength = vertical ? rowCount : columnCount;
                        resultLength = resultReference.Height;
                        // A result range taller than one row must be a single column, else #N/A. A
                        // single-row result is read horizontally even when the lookup is vertical.
                        if (resultLength > 1)
                        {
                            if (resultReference.Width > 1)
                            {
                                dataWrapper.IsIdle = true;
                                return FormulaNodeError.NAInstance;
                            }
                            resultVertical = true;
                            // A shorter result column is extended downward to the lookup length.
                            // For example, with lookup length 10, result B1:B3 becomes B1:B10.
                            if (resultLength < lookupLength)
                            {
                                resultLength = lookupLength;
                                resultReference = resultReference.DeriveInstance(resultReference.StartRow, resultReference.StartColumn,
                                        resultReference.StartRow + resultLength - 1, resultReference.EndColumn);
                                resultRange = new FormulaCalcNodeReference(resultRange.RetMode, resultReference);
                            }
                        }
                        else
                        {
                            resultLength = resultReference.Width;
                            resultVertical = false;
                            // A shorter result row is extended to the right, clamped to the
                            // cache's last column index.
                            if (resultReference.Width < lookupLength)
                            {
                                resultLength = lookupLength;
                                resultReference = resultReference.DeriveInstance(resultReference.StartRow, resultReference.StartColumn, resultReference.EndRow,
                                        Math.Min(relInfo.Cache.MaxColumnIndex, resultReference.StartColumn + resultLength - 1));
                                resultRange = new FormulaCalcNodeReference(resultRange.RetMode, resultReference);
                            }
                        }
                    }
                }

                if (resultLength < 0)
                {
                    // A non-reference result uses its packed dimension for height and width, with
                    // the same single-column rule.
                    long dimension = resultRange.GetDimension(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                    resultLength = FormulaCalcNodeAbstract.GetDimensionHeight(dimension);
                    if (resultLength > 1)
                    {
                        if (FormulaCalcNodeAbstract.GetDimensionWidth(dimension) > 1)
                        {
                            dataWrapper.IsIdle = true;
                            return FormulaNodeError.NAInstance;
                        }
                        resultVertical = true;
                    }
                    else
                    {
                        resultVertical = false;
                        resultLength = FormulaCalcNodeAbstract.GetDimensionWidth(dimension);
                    }
                }
            }

            // Uses the same encoding as the other binary searches: 0 gives #N/A, a negative value
            // gives the last smaller position, and a positive one gives the last equal position.
            int position = BinarySearch(new CriteriaFactoryLookup(4).GetCriteria(FormulaNullType.None, lookupValue, relInfo),
                    vertical ? dataWrapper.GetSingleColumn(0) : dataWrapper.GetSingleRow(0), relInfo, true, true, true);
            dataWrapper.IsIdle = true;

            if (position == 0)
            { return FormulaNodeError.NAInstance; }
            if (position < 0)
            { position = -position - 1; }
            else
            { position--; }

            // A position past the result vector gives #N/A, for example found position 7 with a
            // 5-cell result.
            if (position >= resultLength)
            { return FormulaNodeError.NAInstance; }

            if (resultRange != null)
            {
                if (resultVertical)
                { return resultRange.GetItem(new int[] { position, 0 }, relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)); }
                return resultRange.GetItem(new int[] { 0, position }, relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            }

            // With no separate result vector, the value comes from the table's last column
            // (vertical) or last row (horizontal).
            if (vertical)
            { return dataWrapper.GetValue(position, columnCount - 1); }
            return dataWrapper.GetValue(rowCount - 1, position);
        }

        /// <summary>
        /// Looks up one or many search values in a single-row or single-column lookup range and
        /// returns the matching item, row or column of the return range. retRef asks for a
        /// reference result; it is dropped when the search value has several cells or is an array,
        /// or when the return argument is not a reference. The optional arguments are the
        /// if-not-found value, the match mode (-1 to 2) and the search mode (-2, -1, 1 or 2). A
        /// single search value is resolved at once; several values produce a lazily evaluated
        /// XLookupWrapper.
        /// </summary>
        internal static IFormulaCalcNode XLookup(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo, bool retRef)
        {
            IFormulaCalcNode node = arrParam[0];
            IRangeDataWrapperFormulaNode searchValueWrapper = node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            if (searchValueWrapper.Single)
            {
                if (searchValueWrapper.BaseType == FormulaNodeType.Error)
                {
                    searchValueWrapper.IsIdle = true;
                    return searchValueWrapper.GetValue(0, 0);
                }
                // A computed array cannot lead to a reference result, even when it holds a single
                // item.
                if (retRef && node.RetMode == RefMode.Array)
                { retRef = false; }
            }
            else
            { retRef = false; }

            node = FormulaNodeValueUtil.RequireReferenceForRangeDataWrapper(arrParam[1], relInfo);
            // Errors in the lookup argument go through OnXLookupError: the bare error for one
            // search value, or one error per element for several.
            if (node.IsErrorNode)
            { return OnXLookupError(searchValueWrapper, node, relInfo); }

            FormulaCalcNodeReference lookupRef;
            IRangeDataWrapperFormulaNode lookupWrapper;
            int lookupLength;
            bool vertical;
            // A reference lookup range gets no wrapper yet, because the seeker may search it
            // through the reference cache. More than one row means a vertical search, and the
            // range must then be a single column, or lookupLength -1 marks a shape error. One row
            // means a horizontal search whose length is the width.
            if (node.IsReferenceNode)
            {
                lookupRef = (FormulaCalcNodeReference)node;
                lookupWrapper = null;
                lookupLength = lookupRef.RangeReference.Height;
                if (lookupLength > 1)
                {
                    if (!lookupRef.RangeReference.IsSingleColumn)
                    { lookupLength = -1; }
                    vertical = true;
                }
                else
                {
                    lookupLength = lookupRef.RangeReference.Width;
                    vertical = false;
                }
            }
            else
            {
                lookupRef = null;
                // A non-reference range is wrapped at once, with the same orientation rule applied
                // to its row and column counts.
                lookupWrapper = node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                if (lookupWrapper.Single && lookupWrapper.BaseType == FormulaNodeType.Error)
                {
                    lookupWrapper.IsIdle = true;
                    return OnXLookupError(searchValueWrapper, lookupWrapper.GetValue(0, 0), relInfo);
                }
                lookupLength = lookupWrapper.RowCount;
                if (lookupLength > 1)
                {
                    if (!lookupWrapper.SingleColumn)
                    { lookupLength = -1; }
                    vertical = true;
                }
                else
                {
                    lookupLength = lookupWrapper.ColumnCount;
                    vertical = false;
                }
            }

            node = arrParam[2];
            FormulaCalcNodeReference returnRef = null;
            // A reference result needs the return argument as a reference; otherwise retRef falls
            // back to returning values.
            if (retRef)
            {
                node = FormulaNodeValueUtil.RequireReferenceForRangeDataWrapper(arrParam[2], relInfo);
                if (node.IsReferenceNode)
                { returnRef = (FormulaCalcNodeReference)node; }
                else
                { retRef = false; }
            }

            IRangeDataWrapperFormulaNode returnWrapper = node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            if (returnWrapper.Single && returnWrapper.BaseType == FormulaNodeType.Error)
            {
                if (lookupWrapper != null)
                { lookupWrapper.IsIdle = true; }
                returnWrapper.IsIdle = true;
                return OnXLookupError(searchValueWrapper, returnWrapper.GetValue(0, 0), relInfo);
            }

            // The return range must match the lookup length in the lookup direction. For example,
            // lookup A1:A5 with return B1:C5 passes because both have 5 rows, and each hit then
            // yields a two-item row.
            bool sizeMismatch = lookupLength < 0
                    || (vertical ? returnWrapper.RowCount != lookupLength : returnWrapper.ColumnCount != lookupLength);
            if (sizeMismatch)
            {
                if (lookupWrapper != null)
                { lookupWrapper.IsIdle = true; }
                returnWrapper.IsIdle = true;
                return OnXLookupError(searchValueWrapper, FormulaNodeError.ValueInstance, relInfo);
            }

            IFormulaCalcNode notFoundValue = FormulaNodeError.NAInstance;
            int matchMode = 0;
            int searchMode = 1;
            if (arrParam.Length > 3)
            {
                node = arrParam[3];
                if (!node.IsNullNode)
                {
                    IRangeDataWrapperFormulaNode notFoundWrapper = node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                    // A multi-cell reference given as the if-not-found value is replaced by
                    // #VALUE!. Otherwise its first value is used. A null argument leaves #N/A.
                    if (!notFoundWrapper.Single && notFoundWrapper.BaseType == FormulaNodeType.Reference)
                    { notFoundValue = FormulaNodeError.ValueInstance; }
                    else
                    { notFoundValue = notFoundWrapper.GetValue(0, 0); }
                    notFoundWrapper.IsIdle = true;
                }

                if (arrParam.Length > 4)
                {
                    node = arrParam[4];
                    if (!node.IsNullNode)
                    {
                        node = node.GetSingleValue(relInfo);
                        if (!node.IsErrorNode)
                        {
                            FormulaCalcNodeDouble modeValue = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                            if (modeValue == null)
                            { node = FormulaNodeError.ValueInstance; }
                            else
                            {
                                double mode = modeValue.DoubleValue;
                                if (NumberHelper.IsZero(mode))
                                { matchMode = 0; }
                                else
                                {
                                    // Takes the floor of the mode: the cast truncates toward zero,
                                    // so a negative value is decremented afterwards. For example,
                                    // -0.5 casts to 0 and becomes -1, and 1.9 becomes 1. Results
                                    // below -1 or above 2 give #VALUE!.
                                    matchMode = (int)mode;
                                    if (mode < 0d && matchMode > mode)
                                    { matchMode--; }
                                }
                                if (matchMode < -1 || matchMode > 2)
                                { node = FormulaNodeError.ValueInstance; }
                            }
                        }

                        // An invalid match mode returns its error, shaped as an array the size of
                        // the search values when there are several.
                        if (node.IsErrorNode)
                        {
                            searchValueWrapper.IsIdle = true;
                            if (lookupWrapper != null)
                            { lookupWrapper.IsIdle = true; }
                            returnWrapper.IsIdle = true;
                            if (searchValueWrapper.Single)
                            { return node; }
                            return new FormulaCalcNodeArrayEmpty(node, searchValueWrapper.RowCount, searchValueWrapper.ColumnCount,
                                    RefMode.Array, FormulaNodeType.Function, false);
                        }
                    }

                    if (arrParam.Length > 5)
                    {
                        node = arrParam[5];
                        if (!node.IsNullNode)
                        {
                            node = node.GetSingleValue(relInfo);
                            if (!node.IsErrorNode)
                            {
                                FormulaCalcNodeDouble modeValue = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                                if (modeValue == null)
                                { node = FormulaNodeError.ValueInstance; }
                                else
                                {
                                    double mode = modeValue.DoubleValue;
                                    if (NumberHelper.IsZero(mode))
                                    { searchMode = 0; }
                                    else
                                    {
                                        // The search mode is floored the same way, so -1.5 becomes
                                        // -2. Zero, and values outside -2 to 2, are rejected.
                                        searchMode = (int)mode;
                                        if (mode < 0d && searchMode > mode)
                                        { searchMode--; }
                                    }
                                    if (searchMode > 2 || searchMode < -2 || searchMode == 0)
                                    { node = FormulaNodeError.ValueInstance; }
                                }
                            }

                            if (node.IsErrorNode)
                            {
                                searchValueWrapper.IsIdle = true;
                                if (lookupWrapper != null)
                                { lookupWrapper.IsIdle = true; }
                                returnWrapper.IsIdle = true;
                                if (searchValueWrapper.Single)
                                { return node; }
                                return new FormulaCalcNodeArrayEmpty(node, searchValueWrapper.RowCount, searchValueWrapper.ColumnCount,
                                        RefMode.Array, FormulaNodeType.Function, false);
                            }

                            // Binary search modes (2 and -2) need a wrapper over the whole range,
                            // so a reference lookup range is wrapped here. The reference-cache
                            // seeker is therefore used only with search modes 1 and -1.
                            if (searchMode != 1 && searchMode != -1 && lookupWrapper == null)
                            { lookupWrapper = lookupRef.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)); }
                        }
                    }
                }
            }

            XMatchSeeker seeker;
            // The last argument sets cache option bit 2 in XMatchSeekerByReference when one value
            // will be sought right away.
            if (lookupWrapper != null)
            { seeker = new XMatchSeekerByWrapper(relInfo, matchMode, searchMode, lookupWrapper); }
            else
            { seeker = new XMatchSeekerByReference(relInfo, matchMode, searchMode == -1, lookupRef, retRef || searchValueWrapper.Single); }

            if (retRef || searchValueWrapper.Single)
            {
                IFormulaCalcNode searchValue = searchValueWrapper.GetValue(0, 0).GetSingleValue(relInfo);
                searchValueWrapper.IsIdle = true;
                returnWrapper.IsIdle = true;

                // An empty search value is matched against empty cells by SearchNull rather than
                // through criteria.
                int index = searchValue.IsNullNode ? seeker.SearchNull() : seeker.SearchItem(searchValue);
                seeker.Dispose();

                // Seeker indices are zero-based positions in the lookup range, already mapped back
                // to front-to-back order after reversed searches. A negative index means not
                // found.
                if (index < 0)
                { return notFoundValue; }

                // A reference result is the whole row (vertical) or column of the return reference
                // at the found index.
                if (retRef)
                {
                    int[] position = new int[] { index };
                    if (vertical)
                    { return returnRef.GetRow(position, relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)); }
                    return returnRef.GetColumn(position, relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                }

                // A value result is one item when the return range is a vector. Otherwise it is
                // the found row or column, returned as an array.
                if (vertical)
                {
                    if (returnWrapper.SingleColumn)
                    { return returnWrapper.GetValueBySequence(index); }
                    return new FormulaCalcNodeArrayWrapper(returnWrapper.GetSingleRow(index, 0, returnWrapper.ColumnCount, RefMode.Array, FormulaNodeType.Function));
                }

                if (returnWrapper.SingleRow)
                { return returnWrapper.GetValueBySequence(index); }
                return new FormulaCalcNodeArrayWrapper(returnWrapper.GetSingleColumn(index, 0, returnWrapper.RowCount, RefMode.Array, FormulaNodeType.Function));
            }

            // With several search values, only column 0 (vertical) or row 0 (horizontal) of the
            // return range is kept, so each result element maps to a single item.
            if (vertical)
            {
                if (!returnWrapper.SingleColumn)
                { returnWrapper = returnWrapper.GetSingleColumn(0, 0, returnWrapper.RowCount, RefMode.Array, FormulaNodeType.Function); }
            }
            else if (!returnWrapper.SingleRow)
            { returnWrapper = returnWrapper.GetSingleRow(0, 0, returnWrapper.ColumnCount, RefMode.Array, FormulaNodeType.Function); }

            // Each element is looked up when it is read. The wrapper keeps the seeker, so the
            // seeker is not disposed here.
            return FormulaCalcNodeArrayWrapper.ToCalcNode(new XLookupWrapper(searchValueWrapper, returnWrapper, notFoundValue, seeker));
        }

        /// <summary>
        /// Position counterpart of the extended lookup. It returns the 1-based position of each
        /// search value in a single-row or single-column range, parsing the match and search modes
        /// the same way. Several search values give a lazily evaluated array of positions.
        /// </summary>
        internal static IFormulaCalcNode XMatch(IFormulaCalcNode[] arrParam, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode node = arrParam[0];
            IRangeDataWrapperFormulaNode searchValueWrapper = node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
            if (searchValueWrapper.Single)
            {
                searchValueWrapper.IsIdle = true;
                node = searchValueWrapper.GetValue(0, 0);
                IFormulaCalcNode singleValue = node.GetSingleValue(relInfo);
                if (singleValue.IsErrorNode)
                { return singleValue; }
                // When reducing the element to a single value changed it, the wrapper is rebuilt
                // around the reduced value.
                if (!object.ReferenceEquals(singleValue, node))
                { searchValueWrapper = new RangeDataWrapperSingle(singleValue, RefMode.Value, FormulaNodeType.Function, false); }
            }

            node = FormulaNodeValueUtil.RequireReferenceForRangeDataWrapper(arrParam[1], relInfo);
            if (node.IsErrorNode)
            { return OnXLookupError(searchValueWrapper, node, relInfo); }

            FormulaCalcNodeReference lookupRef;
            IRangeDataWrapperFormulaNode lookupWrapper;
            if (node.IsReferenceNode)
            {
                lookupRef = (FormulaCalcNodeReference)node;
                lookupWrapper = null;
                // A two-dimensional lookup range gives #VALUE!, repeated for each search value
                // when there are several.
                if (!lookupRef.RangeReference.IsSingleRow && !lookupRef.RangeReference.IsSingleColumn)
                {
                    if (searchValueWrapper.Single)
                    { return FormulaNodeError.ValueInstance; }
                    return new FormulaCalcNodeArrayEmpty(FormulaNodeError.ValueInstance, searchValueWrapper.RowCount, searchValueWrapper.ColumnCount,
                            RefMode.Array, FormulaNodeType.Function, false);
                }
            }
            else
            {
                lookupRef = null;
                lookupWrapper = node.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));
                if (lookupWrapper.Single && lookupWrapper.BaseType == FormulaNodeType.Error)
                {
                    lookupWrapper.IsIdle = true;
                    return lookupWrapper.GetValue(0, 0);
                }
                if (!lookupWrapper.SingleRow && !lookupWrapper.SingleColumn)
                {
                    lookupWrapper.IsIdle = true;
                    return FormulaNodeError.ValueInstance;
                }
            }

            int matchMode = 0;
            int searchMode = 1;
            if (arrParam.Length > 2)
            {
                node = arrParam[2];
                if (!node.IsNullNode)
                {
                    node = node.GetSingleValue(relInfo);
                    if (!node.IsErrorNode)
                    {
                        FormulaCalcNodeDouble modeValue = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                        if (modeValue == null)
                        { node = FormulaNodeError.ValueInstance; }
                        else
                        {
                            double mode = modeValue.DoubleValue;
                            if (NumberHelper.IsZero(mode))
                            { matchMode = 0; }
                            else
                            {
                                matchMode = (int)mode;
                                if (mode < 0d && matchMode > mode)
                                { matchMode--; }
                            }
                            if (matchMode < -1 || matchMode > 2)
                            { node = FormulaNodeError.ValueInstance; }
                        }
                    }

                    if (node.IsErrorNode)
                    {
                        if (lookupWrapper != null)
                        { lookupWrapper.IsIdle = true; }
                        return OnXLookupError(searchValueWrapper, node, relInfo);
                    }
                }

                if (arrParam.Length > 3)
                {
                    node = arrParam[3];
                    if (!node.IsNullNode)
                    {
                        node = node.GetSingleValue(relInfo);
                        if (!node.IsErrorNode)
                        {
                            FormulaCalcNodeDouble modeValue = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                            if (modeValue == null)
                            { node = FormulaNodeError.ValueInstance; }
                            else
                            {
                                double mode = modeValue.DoubleValue;
                                if (NumberHelper.IsZero(mode))
                                { searchMode = 0; }
                                else
                                {
                                    searchMode = (int)mode;
                                    if (mode < 0d && searchMode > mode)
                                    { searchMode--; }
                                }
                                if (searchMode > 2 || searchMode < -2 || searchMode == 0)
                                { node = FormulaNodeError.ValueInstance; }
                            }
                        }

                        if (node.IsErrorNode)
                        {
                            if (lookupWrapper != null)
                            { lookupWrapper.IsIdle = true; }
                            return OnXLookupError(searchValueWrapper, node, relInfo);
                        }

                        if (searchMode != 1 && searchMode != -1 && lookupWrapper == null)
                        { lookupWrapper = lookupRef.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)); }
                    }
                }
            }

            XMatchSeeker seeker;
            if (lookupWrapper != null)
            { seeker = new XMatchSeekerByWrapper(relInfo, matchMode, searchMode, lookupWrapper); }
            else
            { seeker = new XMatchSeekerByReference(relInfo, matchMode, searchMode == -1, lookupRef, searchValueWrapper.Single); }

            if (searchValueWrapper.Single)
            {
                IFormulaCalcNode searchValue = searchValueWrapper.GetValue(0, 0).GetSingleValue(relInfo);
                searchValueWrapper.IsIdle = true;
                int index = searchValue.IsNullNode ? seeker.SearchNull() : seeker.SearchItem(searchValue);
                seeker.Dispose();
                if (lookupWrapper != null)
                { lookupWrapper.IsIdle = true; }

                if (index < 0)
                { return FormulaNodeError.NAInstance; }
                // Zero-based index 0 returns position 1.
                return FormulaNodeValueUtil.ToFormulaNode(index + 1);
            }

            // A null return wrapper makes XLookupWrapper yield positions instead of values.
            return FormulaCalcNodeArrayWrapper.ToCalcNode(new XLookupWrapper(searchValueWrapper, null, FormulaNodeError.NAInstance, seeker));
        }

        /// <summary>
        /// Exact search through the reference's criteria cache, requested with flag 1 plus 32 when
        /// reversed or 16 otherwise. Returns the zero-based position of the first entry whose node
        /// type equals the key type, -1 when there is none, or -2 when GetCriteriaDataWrapper
        /// offers no wrapper. Positions the iterator skips hold the wrapper's default value.
        /// </summary>
        private static int MatchByRangeCache(FormulaCalcNodeReference nr, Criteria lookupKey, FormulaCalcRelInfo relInfo, bool reversed)
        {
            IRangeDataWrapperFormulaNode wrapper = nr.GetCriteriaDataWrapper(relInfo, lookupKey, 1 | (reversed ? 32 : 16));
            if (wrapper == null)
            { return -2; }

            wrapper.ResetIterator();
            // If the default has the key's type, every skipped position is a hit, so the first gap
            // counts. For example, entries at 0 and 2 make position 1 the answer when entry 0
            // misses. An empty iteration makes position 0 the hit.
            if (lookupKey.KeyType == wrapper.DefaultValue.NodeType)
            {
                if (!wrapper.MoveNext())
                {
                    wrapper.IsIdle = true;
                    return 0;
                }

                int index = 0;
                do
                {
                    if (index < wrapper.DataIndex || lookupKey.KeyType == wrapper.Current.NodeType)
                    {
                        wrapper.IsIdle = true;
                        return index;
                    }
                    index++;
                } while (wrapper.MoveNext());

                wrapper.IsIdle = true;
                // When all iterated entries missed, a trailing gap before DataCount still holds
                // the matching default.
                return index < wrapper.DataCount ? index : -1;
            }

            while (wrapper.MoveNext())
            {
                if (lookupKey.KeyType == wrapper.Current.NodeType)
                {
                    wrapper.IsIdle = true;
                    return wrapper.DataIndex;
                }
            }

            wrapper.IsIdle = true;
            return -1;
        }

        /// <summary>
        /// Variant for nearest matches, using flag 64 when larger and 128 otherwise. When reversed,
        /// the cached wrapper is read backwards and positions are mapped back; for example,
        /// reversed position 2 of 10 becomes 7.
        /// </summary>
        private static int MatchByRangeCache(FormulaCalcNodeReference nr, Criteria lookupKey, FormulaCalcRelInfo relInfo, bool larger, bool reversed)
        {
            IRangeDataWrapperFormulaNode wrapper = nr.GetCriteriaDataWrapper(relInfo, lookupKey, 1 | (larger ? 64 : 128));
            if (wrapper == null)
            { return -2; }

            if (reversed)
            { wrapper = wrapper.Reverse(); }

            wrapper.ResetIterator();
            if (lookupKey.KeyType == wrapper.DefaultValue.NodeType)
            {
                if (!wrapper.MoveNext())
                {
                    wrapper.IsIdle = true;
                    return 0;
                }

                int index = 0;
                do
                {
                    if (index < wrapper.DataIndex || lookupKey.KeyType == wrapper.Current.NodeType)
                    {
                        wrapper.IsIdle = true;
                        return reversed ? wrapper.DataCount - index - 1 : index;
                    }
                    index++;
                } while (wrapper.MoveNext());

                wrapper.IsIdle = true;
                if (index < wrapper.DataCount)
                { return reversed ? wrapper.DataCount - index - 1 : index; }
                return -1;
            }

            while (wrapper.MoveNext())
            {
                if (lookupKey.KeyType == wrapper.Current.NodeType)
                {
                    wrapper.IsIdle = true;
                    return reversed ? wrapper.DataCount - wrapper.DataIndex - 1 : wrapper.DataIndex;
                }
            }

            wrapper.IsIdle = true;
            return -1;
        }

        /// <summary>
        /// Builds a text key from the lookup kind, the lookup value and the table. Flag bit 1 marks
        /// vertical and bit 2 marks match type 1, written as a decimal number, followed by the
        /// NUL-separated formula text of the value and the table. Unless the table is a reference
        /// with an external reference, the table text is prefixed with the sheet index and '!'. For
        /// example, vertical with match type 1 starts with "3".
        /// </summary>
        private static string BuildCacheKey(bool isVertical, int matchType, IFormulaCalcNode lookupValue, IFormulaCalcNode tableArray, FormulaCalcRelInfo relInfo)
        {
            byte flags = 0;
            if (isVertical)
            { flags |= 1; }
            if (matchType == 1)
            { flags |= 2; }

            StringBuilder key = new StringBuilder(32);
            key.Append(flags);
            key.Append('\0');
            lookupValue.ToString(key, relInfo.FormulaBuildRelInfo);
            key.Append('\0');
            if (!tableArray.IsReferenceNode || !((FormulaCalcNodeReference)tableArray).RangeReference.HasExternRef)
            {
                key.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(relInfo.SheetIndex));
                key.Append('!');
            }
            tableArray.ToString(key, relInfo.FormulaBuildRelInfo);
            return key.ToString();
        }

        /// <summary>
        /// Reduces the table argument to a lookup vector. References are split directly. Names, and
        /// reference-returning functions outside array formulas, are calculated and tried again.
        /// Anything else is returned unchanged.
        /// </summary>
        private static IFormulaCalcNode GetLookupRange(IFormulaCalcNode tableArray, IFormulaCalcNode[] res, FormulaCalcRelInfo relInfo)
        {
            switch (tableArray.NodeType)
            {
                case FormulaNodeType.Reference:
                    return GetLookupRange((FormulaCalcNodeReference)tableArray, res);
                case FormulaNodeType.Function:
                    {
                        FormulaCalcNodeFunction function = (FormulaCalcNodeFunction)tableArray;
                        if (!relInfo.IsArrayFormula && function.Function.ParamProperties.ReturnRefMode == RefMode.Reference)
                        { return GetLookupRange(function.Calculate(relInfo), res, relInfo); }
                        break;
                    }
                case FormulaNodeType.Name:
                    return GetLookupRange(tableArray.Calculate(relInfo), res, relInfo);
            }
            return tableArray;
        }

        /// <summary>
        /// Splits along the longer side. A tall or square range gives its first column as the
        /// lookup vector and, when res is given, its last column in res[0]; a wide range uses its
        /// first and last rows. For example, A1:C10 gives A1:A10 and C1:C10. A single column or a
        /// single row is returned as is, and res is left untouched.
        /// </summary>
        private static FormulaCalcNodeReference GetLookupRange(FormulaCalcNodeReference original, IFormulaCalcNode[] res)
        {
            RangeReference range = original.RangeReference;
            if (range.Width <= range.Height)
            {
                if (range.IsSingleColumn)
                { return original; }

                int column = range.StartColumn;
                RangeReference lookupRange = range.DeriveInstance(range.StartRow, column, range.EndRow, column);
                FormulaCalcNodeReference lookupNode = new FormulaCalcNodeReference(original.RetMode, lookupRange);
                if (res != null)
                {
                    column = range.EndColumn;
                    lookupRange = range.DeriveInstance(range.StartRow, column, range.EndRow, column);
                    res[0] = new FormulaCalcNodeReference(original.RetMode, lookupRange);
                }
                return lookupNode;
            }
            else
            {
                if (range.Height == 1)
                { return original; }

                int row = range.StartRow;
                RangeReference lookupRange = range.DeriveInstance(row, range.StartColumn, row, range.EndColumn);
                FormulaCalcNodeReference lookupNode = new FormulaCalcNodeReference(original.RetMode, lookupRange);
                if (res != null)
                {
                    row = range.EndRow;
                    lookupRange = range.DeriveInstance(row, range.StartColumn, row, range.EndColumn);
                    res[0] = new FormulaCalcNodeReference(original.RetMode, lookupRange);
                }
                return lookupNode;
            }
        }

        /// <summary>
        /// Keeps calculating names and reference-returning functions until another node type
        /// remains. An IF function is returned without being calculated.
        /// </summary>
        private static IFormulaCalcNode GetMatchArray(IFormulaCalcNode tableArray, FormulaCalcRelInfo relInfo)
        {
            switch (tableArray.NodeType)
            {
                case FormulaNodeType.Function:
                    {
                        FormulaCalcNodeFunction function = (FormulaCalcNodeFunction)tableArray;
                        if (function.Function.ParamProperties.ReturnRefMode == RefMode.Reference && function.Function.Index != FunctionIndex.IF)
                        { return GetMatchArray(function.Calculate(relInfo), relInfo); }
                        return tableArray;
                    }
                case FormulaNodeType.Name:
                    return GetMatchArray(tableArray.Calculate(relInfo), relInfo);
            }
            return tableArray;
        }

        /// <summary>
        /// Linear search for the first position whose value has the key's node type and matches the
        /// criteria. Returns its zero-based sequence index, or -1. Gaps in DataIndex stand for the
        /// default value.
        /// </summary>
        private static int ExactMatch(Criteria lookupKey, IRangeDataWrapperFormulaNode dataWrapper, FormulaCalcRelInfo relInfo)
        {
            FormulaNodeType keyType = lookupKey.KeyType;
            IFormulaCalcNode value = dataWrapper.DefaultValue.GetSingleValue(relInfo);
            dataWrapper.ResetIterator();

            // When the default matches, the first gap wins. nextIndex counts the positions
            // iterated without a gap, so a DataIndex that jumps past it exposes a default cell.
            // Example: with DataCount 5 and entries at 0, 1 and 3 that all miss, the result is 2;
            // entries 0 to 3 that all miss return the trailing gap 4.
            if (value.NodeType == keyType && lookupKey.MatchValue(value))
            {
                int count = dataWrapper.DataCount;
                int nextIndex = 0;
                while (dataWrapper.MoveNext())
                {
                    int index = dataWrapper.DataIndex;
                    if (index > nextIndex)
                    { return nextIndex; }
                    nextIndex++;

                    value = dataWrapper.Current.GetSingleValue(relInfo);
                    if (value.NodeType == keyType && lookupKey.MatchValue(value))
                    { return index; }
                }

                if (nextIndex < count)
                { return nextIndex; }
                return -1;
            }

            while (dataWrapper.MoveNext())
            {
                value = dataWrapper.Current.GetSingleValue(relInfo);
                if (value.NodeType == keyType && lookupKey.MatchValue(value))
                { return dataWrapper.DataIndex; }
            }
            return -1;
        }

        /// <summary>
        /// Search in data sorted descending. Returns the index of the first value equal to the key.
        /// Otherwise it returns the last index whose value still ranks above the key before the
        /// first value below it, or -1 when the first comparable value is already below. Values of
        /// another node type are skipped.
        /// </summary>
        private static int MatchDescend(Criteria criteria, IRangeDataWrapperFormulaNode dataWrapper, FormulaCalcRelInfo relInfo)
        {
            FormulaNodeType keyType = criteria.KeyType;
            int lastIndex = -1;
            int compare;
            IFormulaCalcNode value = dataWrapper.DefaultValue.GetSingleValue(relInfo);
            dataWrapper.ResetIterator();

            if (value.NodeType == keyType)
            {
                int defaultCompare = criteria.CompareByValue(value);
                int nextIndex = 0;
                while (dataWrapper.MoveNext())
                {
                    int index = dataWrapper.DataIndex;
                    // A gap at nextIndex holds the default. An equal default returns that gap; a
                    // default below the key ends the search; a default above it makes the gap's
                    // last slot (index - 1) the candidate.
                    if (index > nextIndex)
                    {
                        if (defaultCompare == 0)
                        { return nextIndex; }
                        if (defaultCompare < 0)
                        { return lastIndex; }
                        lastIndex = index - 1;
                        nextIndex = index + 1;
                    }
                    else
                    { nextIndex++; }

                    value = dataWrapper.Current.GetSingleValue(relInfo);
                    if (value.NodeType == keyType)
                    {
                        compare = criteria.CompareByValue(value);
                        if (compare == 0)
                        { return index; }
                        if (compare < 0)
                        { return lastIndex; }
                        lastIndex = dataWrapper.DataIndex;
                    }
                }

                // A trailing gap after the last entry follows the same rules, with DataCount - 1
                // as its last slot.
                if (nextIndex < dataWrapper.DataCount)
                {
                    if (defaultCompare == 0)
                    { return nextIndex; }
                    if (defaultCompare > 0)
                    { lastIndex = dataWrapper.DataCount - 1; }
                }
                return lastIndex;
            }

            while (dataWrapper.MoveNext())
            {
                value = dataWrapper.Current.GetSingleValue(relInfo);
                if (value.NodeType == keyType)
                {
                    compare = criteria.CompareByValue(value);
                    if (compare == 0)
                    { return dataWrapper.DataIndex; }
                    if (compare < 0)
                    { return lastIndex; }
                    lastIndex = dataWrapper.DataIndex;
                }
            }
            return lastIndex;
        }

        /// <summary>
        /// Binary search over a sparse vector sorted ascending (ascend) or descending. On an equal
        /// value it returns hit+1, the last of the equal run when toLast is set. Otherwise it
        /// returns -(p+1), where p is the position of the nearest value seen below the key
        /// (smaller) or above it (not smaller), or 0 when no such value was seen.
        /// </summary>
        private static int BinarySearch(Criteria criteria, IRangeDataWrapperFormulaNode dataWrapper, FormulaCalcRelInfo relInfo, bool ascend, bool smaller, bool toLast)
        {
            FormulaNodeType keyType = criteria.KeyType;
            dataWrapper.ResetIterator();
            IFormulaCalcNode value;
            int compare;

            // With no stored entries, every position holds the default. Example with DataCount 5:
            // a default equal to the key returns 5 when toLast is set, else the middle 3. A
            // default on the tracked side returns -5 when the last position is nearest (smaller
            // equals ascend), else -1.
            if (!dataWrapper.MoveNext())
            {
                value = dataWrapper.DefaultValue.GetSingleValue(relInfo);
                if (value.NodeType != keyType)
                { return 0; }

                compare = criteria.CompareByValue(value);
                if (compare == 0)
                { return toLast ? dataWrapper.DataCount : ((dataWrapper.DataCount - 1) >> 1) + 1; }
                if ((compare < 0) == smaller)
                { return smaller == ascend ? -dataWrapper.DataCount : -1; }
                return 0;
            }

            int low = 0;
            int high = dataWrapper.DataCount - 1;
            // result holds the nearest recorded position + 1, and stays 0 while nothing on the
            // tracked side has been seen.
            int result = 0;
            int mid = (low + high) >> 1;
            while (low <= high)
            {
                // When MoveToSequence fails, or the entry reached lies past high, the part from
                // mid upward is dropped.
                if (!dataWrapper.MoveToSequence(mid))
                {
                    high = mid - 1;
                    mid = (low + high) / 2;
                    continue;
                }

                int index = dataWrapper.DataIndex;
                if (index > high)
                {
                    high = mid - 1;
                    mid = (low + high) / 2;
                    continue;
                }

                value = dataWrapper.Current.GetSingleValue(relInfo);
                // An entry of another node type is skipped by scanning forward to the next
                // comparable entry no further than high. If there is none, the upper part is
                // dropped.
                if (value.NodeType != keyType)
                {
                    bool notFound = true;
                    if (index < high)
                    {
                        while (dataWrapper.MoveNext())
                        {
                            index = dataWrapper.DataIndex;
                            if (index > high)
                            { break; }
                            value = dataWrapper.Current.GetSingleValue(relInfo);
                            if (value.NodeType == keyType)
                            {
                                notFound = false;
                                break;
                            }
                        }
                    }
                    if (notFound)
                    {
                        high = mid - 1;
                        mid = (low + high) / 2;
                        continue;
                    }
                }

                compare = criteria.CompareByValue(value);
                if (compare == 0)
                {
                    if (!toLast)
                    { return index + 1; }
                    // SearchToEnd continues from the hit and returns -1 when the next position
                    // already differs, hence the Math.Max.
                    return Math.Max(index, SearchToEnd(criteria, dataWrapper, index + 1, relInfo)) + 1;
                }

                // The key lies after this entry in sort order. The entry is recorded when it is on
                // the tracked side, and the search continues after the entry itself, since index
                // may be past mid after skipping.
                if ((compare < 0) == ascend)
                {
                    if (smaller == ascend)
                    { result = index + 1; }
                    low = index + 1;
                    mid = (low + high) / 2;
                }
                else
                {
                    if (smaller != ascend)
                    { result = index + 1; }
                    // The key lies before this entry. When skipping moved index beyond mid, mid is
                    // recentred between low and index, but never above the new high.
                    if (index > mid)
                    {
                        high = mid - 1;
                        mid = (low + index) / 2;
                        if (mid > high)
                        { mid = (low + high) / 2; }
                    }
                    else
                    {
                        high = mid - 1;
                        mid = (low + high) / 2;
                    }
                }
            }
            return -result;
        }

        /// <summary>
        /// Continues the iterator from a hit to find the last position of the run of matches that
        /// starts there, counting default-filled gaps when the default matches. nextIndex is the
        /// first position after the hit. Returns that last position, or -1 when the next position
        /// already fails.
        /// </summary>
        private static int SearchToEnd(Criteria criteria, IRangeDataWrapperFormulaNode dataWrapper, int nextIndex, FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode value = dataWrapper.DefaultValue.GetSingleValue(relInfo);
            FormulaNodeType keyType = criteria.KeyType;
            bool defaultMatched = value.NodeType == keyType && criteria.MatchValue(value);
            int lastIndex = -1;

            while (dataWrapper.MoveNext())
            {
                int index = dataWrapper.DataIndex;
                if (index > nextIndex)
                {
                    if (defaultMatched)
                    { lastIndex = index - 1; }
                    else
                    { return lastIndex; }
                    nextIndex = index + 1;
                }
                else
                { nextIndex++; }

                value = dataWrapper.Current.GetSingleValue(relInfo);
                if (value.NodeType != keyType || !criteria.MatchValue(value))
                { return lastIndex; }
                lastIndex = index;
            }

            // The run reaches the end through a trailing gap of matching defaults.
            if (defaultMatched && nextIndex < dataWrapper.DataCount)
            { return dataWrapper.DataCount - 1; }
            return lastIndex;
        }

        /// <summary>
        /// Turns an argument error into the function result. For one search value it is the error
        /// itself. Otherwise it is an array that keeps each search value's own error and shows err
        /// everywhere else.
        /// </summary>
        private static IFormulaCalcNode OnXLookupError(IRangeDataWrapperFormulaNode searchValueWrapper, IFormulaCalcNode err, FormulaCalcRelInfo relInfo)
        {
            if (searchValueWrapper.Single)
            {
                searchValueWrapper.IsIdle = true;
                return err;
            }
            return new FormulaCalcNodeArrayWrapper(new XLookupWrapperError(searchValueWrapper, err, relInfo));
        }


        /// <summary>
        /// Linear search for an exact match, or else for the nearest value above the key (larger)
        /// or below it, with CompareValues choosing between candidates. Returns hit+1 for an exact
        /// match, otherwise -(best+1), so 0 means no candidate. For example, best position 2
        /// returns -3.
        /// </summary>
        private static int ExactMatchOrNext(Criteria lookupKey, IRangeDataWrapperFormulaNode dataWrapper, FormulaCalcRelInfo relInfo,
                bool larger)
        {
            FormulaNodeType keyType = lookupKey.KeyType;
            IFormulaCalcNode bestValue = null;
            // bestIndex -1 means there is no candidate yet.
            int bestIndex = -1;
            dataWrapper.ResetIterator();
            IFormulaCalcNode defaultValue = dataWrapper.DefaultValue;

            if (defaultValue.NodeType == keyType)
            {
                int defaultCompare = lookupKey.CompareByValue(defaultValue);
                // The default is a candidate only when it equals the key or lies on the wanted
                // side. The first gap stands for it, and once that gap has been weighed the
                // default is not checked again.
                bool checkDefault = defaultCompare == 0 || (defaultCompare > 0) == larger;
                {
                    int count = dataWrapper.DataCount;
                    int nextIndex = 0;
                    while (dataWrapper.MoveNext())
                    {
                        int index = dataWrapper.DataIndex;
                        if (checkDefault)
                        {
                            if (index > nextIndex)
                            {
                                // An equal default returns the gap position + 1.
                                if (defaultCompare == 0)
                                { return nextIndex + 1; }
                                checkDefault = false;
                                if (bestIndex < 0 || (lookupKey.CompareValues(defaultValue, bestValue) < 0) == larger)
                                {
                                    bestIndex = nextIndex;
                                    bestValue = defaultValue;
                                }
                            }
                            else
                            { nextIndex++; }
                        }

                        IFormulaCalcNode value = dataWrapper.Current.GetSingleValue(relInfo);
                        if (value.NodeType == keyType)
                        {
                            int compare = lookupKey.CompareByValue(value);
                            if (compare == 0)
                            { return index + 1; }
                            if ((compare > 0) == larger && (bestIndex < 0 || (lookupKey.CompareValues(value, bestValue) < 0) == larger))
                            {
                                bestIndex = index;
                                bestValue = value;
                            }
                        }
                    }

                    // With no gap among the iterated entries, a trailing gap before DataCount is
                    // weighed the same way.
                    if (checkDefault && nextIndex < count)
                    {
                        if (defaultCompare == 0)
                        { return nextIndex + 1; }
                        if (bestIndex < 0 || (lookupKey.CompareValues(defaultValue, bestValue) < 0) == larger)
                        { bestIndex = nextIndex; }
                    }
                }
            }
            else
            {
                while (dataWrapper.MoveNext())
                {
                    IFormulaCalcNode value = dataWrapper.Current.GetSingleValue(relInfo);
                    if (value.NodeType == keyType)
                    {
                        int compare = lookupKey.CompareByValue(value);
                        if (compare == 0)
                        { return dataWrapper.DataIndex + 1; }
                        if ((compare > 0) == larger && (bestValue == null || (lookupKey.CompareValues(value, bestValue) < 0) == larger))
                        {
                            bestIndex = dataWrapper.DataIndex;
                            bestValue = value;
                        }
                    }
                }
            }
            return -bestIndex - 1;
        }

        /// <summary>
        /// Maps the match mode and search mode to a search routine, and returns a zero-based index
        /// in the wrapper's order or -1. For search mode -1 the seeker has already reversed the
        /// wrapper, so results are mapped back. Match mode 2 runs a linear exact scan when the text
        /// criteria hold a regex, and otherwise takes the exact-match routes with the criteria
        /// built by factory mode 2.
        /// </summary>
        private static int CalcXLookupMode(Criteria searchedKey, IRangeDataWrapperFormulaNode searchRangeWrapper, int matchMode,
                int searchMode, FormulaCalcRelInfo relInfo)
        {
            switch (matchMode)
            {
                case 0:
                    switch (searchMode)
                    {
                        case 1:
                            return ExactMatch(searchedKey, searchRangeWrapper, relInfo);
                        case -1:
                            {
                                int index = ExactMatch(searchedKey, searchRangeWrapper, relInfo);
                                if (index < 0)
                                { return -1; }
                                // Maps back from the reversed wrapper: DataCount 6 and reversed
                                // index 1 give 4.
                                return searchRangeWrapper.DataCount - index - 1;
                            }
                        case -2:
                        case 2:
                            // Binary search, ascending for mode 2 and descending for -2, where -2
                            // takes the last of equal values. Subtracting one leaves a hit's index
                            // and makes every miss negative.
                            return BinarySearch(searchedKey, searchRangeWrapper, relInfo, searchMode == 2, true, searchMode != 2) - 1;
                        default:
                            return -1;
                    }
                case -1:
                case 1:
                    switch (searchMode)
                    {
                        case 1:
                            {
                                int found = ExactMatchOrNext(searchedKey, searchRangeWrapper, relInfo, matchMode == 1);
                                if (found == 0)
                                { return -1; }
                                // Decoding: 0 is not found, negative -(best+1) gives best, and
                                // positive hit+1 gives hit.
                                return found < 0 ? -found - 1 : found - 1;
                            }
                        case -1:
                            {
                                int found = ExactMatchOrNext(searchedKey, searchRangeWrapper, relInfo, matchMode == 1);
                                if (found == 0)
                                { return -1; }
                                // Reversed decoding: found -2 (best reversed index 1) with
                                // DataCount 5 gives 3, and a hit found = k+1 gives DataCount - k -
                                // 1.
                                if (found < 0)
                                { return searchRangeWrapper.DataCount + found; }
                                return searchRangeWrapper.DataCount - found;
                            }
                        case -2:
                        case 2:
                            {
                                // smaller is set for match mode -1 (next smaller item), so mode 1
                                // tracks values above the key.
                                int found = BinarySearch(searchedKey, searchRangeWrapper, relInfo, searchMode == 2, matchMode == -1, searchMode != 2);
                                if (found == 0)
                                { return -1; }
                                return found < 0 ? -found - 1 : found - 1;
                            }
                        default:
                            return -1;
                    }
                case 2:
                    if (searchedKey.KeyType == FormulaNodeType.String && ((CriteriaString)searchedKey).Matcher.IsRegex)
                    { return ExactMatch(searchedKey, searchRangeWrapper, relInfo); }
                    return CalcXLookupMode(searchedKey, searchRangeWrapper, 0, searchMode, relInfo);
            }
            return -1;
        }
        #endregion

        #region nested class
        /// <summary>
        /// Element-wise error view of the search values: an element that is an error keeps that
        /// error, and any other element reads as _errorValue.
        /// </summary>
        class XLookupWrapperError : RangeDataWrapperWrapper
        {
            private readonly IFormulaCalcNode _errorValue;

            private readonly FormulaCalcRelInfo _relInfo;

            /// <summary>
            /// Wrapped default value, fetched on first use.
            /// </summary>
            private IFormulaCalcNode _defaultValue;

            /// <summary>
            /// Current element reduced to a single value, cleared on every move.
            /// </summary>
            private IFormulaCalcNode _currentValue;

            internal XLookupWrapperError(IRangeDataWrapperFormulaNode searchValueWrapper, IFormulaCalcNode errValue, FormulaCalcRelInfo relInfo)
                : base(searchValueWrapper, RefMode.Value, FormulaNodeType.Function)
            {
                _errorValue = errValue;
                _relInfo = relInfo;
            }

            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new XLookupWrapperError(source, _errorValue, _relInfo);
            }

            public override IFormulaCalcNode DefaultValue
            {
                get
                {
                    if (_defaultValue == null)
                    { _defaultValue = _wrapper.DefaultValue; }

                    return _defaultValue.IsErrorNode? _defaultValue : _errorValue;
                }
            }

            public override IFormulaCalcNode DefaultValueWithoutRecursion
            {
                get
                {
                    if (_defaultValue == null)
                    {
                        _defaultValue = _wrapper.DefaultValueWithoutRecursion;
                        // Returns null while the wrapped default cannot be obtained without
                        // recursion.
                        if (_defaultValue == null) return null;
                    }

                    return _defaultValue.IsErrorNode? _defaultValue : _errorValue;
                }
            }

            public override bool IsDefault(IFormulaCalcNode value)
            {
                if (_defaultValue == null)
                { _defaultValue = _wrapper.DefaultValue; }

                // Compares against the same value that DefaultValue returns.
                return (_defaultValue.IsErrorNode ? _defaultValue : _errorValue).EqualsValue(value);
            }

            public override IFormulaCalcNode GetValue(int row, int col)
            {
                // An error in a search value takes priority over the argument error.
                IFormulaCalcNode v = _wrapper.GetValue(row, col).GetSingleValue(_relInfo);
                if (v.IsErrorNode)
                { return v; }

                return _errorValue;
            }

            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                IFormulaCalcNode v = _wrapper.GetValueBySequence(dataIndex).GetSingleValue(_relInfo);
                if (v.IsErrorNode)
                { return v; }

                return _errorValue;
            }

            public override void ResetIterator()
            {
                base.ResetIterator();
                _currentValue = null;
            }

            public override bool MoveNext()
            {
                _currentValue = null;

                return _wrapper.MoveNext();
            }

            public override IFormulaCalcNode Current
            {
                get
                {
                    if (_currentValue == null)
                    { _currentValue = _wrapper.Current.GetSingleValue(_relInfo); }

                    return _currentValue.IsErrorNode ? _currentValue : _errorValue;
                }
            }
        }

        /// <summary>
        /// Search state shared by the extended lookup and match functions: relInfo, the match mode
        /// and a criteria factory. Subclasses supply the searched range and the per-value search.
        /// _reversedSearch tells SearchNull to map indices back to front-to-back order.
        /// </summary>
        abstract class XMatchSeeker
        {
            internal readonly FormulaCalcRelInfo _relInfo;

            protected readonly ICriteriaFactory _criteriaFactory;

            protected readonly int _matchMode;

            protected bool _reversedSearch;

            protected abstract IRangeDataWrapperFormulaNode SearchRangeWrapper { get; }

            public abstract int SearchItem(IFormulaCalcNode searchValue);

            public abstract void Dispose();

            public XMatchSeeker(FormulaCalcRelInfo relInfo, int matchMode)
            {
                _relInfo = relInfo;
                _matchMode = matchMode;
                // Wildcard mode 2 builds criteria with factory mode 2; the exact and approximate
                // modes use 0.
                _criteriaFactory = new CriteriaFactoryLookup(matchMode == 2 ? 2 : 0);
            }

            /// <summary>
            /// Finds the first empty position. c counts the positions iterated without a gap, so
            /// the first gap is checked once against the default; if the default is not empty,
            /// later gaps are ignored. Example: entries at 0 and 2 out of 4 positions, with an
            /// empty default, return 1 when entry 0 is not empty. Reversed results map to DataCount
            /// - i - 1.
            /// </summary>
            public int SearchNull()
            {
                IRangeDataWrapperFormulaNode wrapper = SearchRangeWrapper;
                bool next = true;

                wrapper.ResetIterator();

                int c = 0;

                while (wrapper.MoveNext())
                {
                    if (next)
                    {
                        if (wrapper.DataIndex > c)
                        {
                            if (wrapper.DefaultValue.GetSingleValue(_relInfo).IsNullNode)
                            { return _reversedSearch ? wrapper.DataCount - c - 1 : c; }
                            next = false;
                        }
                        else
                        { c++; }
                    }

                    if (wrapper.Current.GetSingleValue(_relInfo).IsNullNode)
                    { return _reversedSearch ? wrapper.DataCount - wrapper.DataIndex - 1 : wrapper.DataIndex; }
                }

                // Handles a trailing gap after the last stored entry.
                if (next && c < wrapper.DataCount && wrapper.DefaultValue.GetSingleValue(_relInfo).IsNullNode)
                { return _reversedSearch ? wrapper.DataCount - c - 1 : c; }

                return -1;
            }
        }

        /// <summary>
        /// Searches a wrapper directly, reversing it once for search mode -1 so the linear routines
        /// scan last-to-first; _reversedSearch is set to match.
        /// </summary>
        class XMatchSeekerByWrapper : XMatchSeeker
        {
            private readonly IRangeDataWrapperFormulaNode _searchRangeWrapper;

            protected readonly int _searchMode;

            public XMatchSeekerByWrapper(FormulaCalcRelInfo relInfo, int matchMode, int searchMode, IRangeDataWrapperFormulaNode searchRangeWrapper)
                : base(relInfo, matchMode)
            {
                _searchRangeWrapper = searchMode == -1 ? searchRangeWrapper.Reverse() : searchRangeWrapper;
                _searchMode = searchMode;
                _reversedSearch = searchMode == -1;
            }

            protected override IRangeDataWrapperFormulaNode SearchRangeWrapper
            {
                get { return _searchRangeWrapper; }
            }

            public override int SearchItem(IFormulaCalcNode searchValue)
            {
                return CalcXLookupMode(_criteriaFactory.GetCriteria(FormulaNullType.None, searchValue, _relInfo), _searchRangeWrapper,
                        _matchMode, _searchMode, _relInfo);
            }

            public override void Dispose()
            { _searchRangeWrapper.IsIdle = true; }
        }

        /// <summary>
        /// Searches a reference range, preferring the cache returned by GetCriteriaDataWrapper. The
        /// first time no cache is offered, it falls back for good to a wrapper over the range.
        /// </summary>
        class XMatchSeekerByReference : XMatchSeeker
        {
            private readonly FormulaCalcNodeReference _searchRangeNode;

            private readonly int _cacheOptions;

            private readonly bool _reversed;

            private IRangeDataWrapperFormulaNode _searchRangeWrapper;

            /// <summary>
            /// Cleared permanently once GetCriteriaDataWrapper returns null.
            /// </summary>
            private bool _useCache = true;

            public XMatchSeekerByReference(FormulaCalcRelInfo relInfo, int matchMode, bool reversed, FormulaCalcNodeReference searchRangeNode, bool forceInit)
                : base(relInfo, matchMode)
            {
                _searchRangeNode = searchRangeNode;
                _reversed = reversed;
                _reversedSearch = reversed;

                // Cache options: bit 1 always, 2 for forceInit, 64 for match mode 1, 128 for -1,
                // and otherwise 32 for a reversed search or 16 for a forward one.
                int flags = 1;

                if (forceInit)
                { flags |= 2; }

                if (matchMode == 1) {
                    flags |= 64;
                } else if (matchMode == -1) {
                    flags |= 128;
                } else if (reversed) {
                    flags |= 32;
                } else {
                    flags |= 16;
                }

                _cacheOptions = flags;
            }

            /// <summary>
            /// Wrapper over the whole range, reversed for a last-to-first search.
            /// </summary>
            private void InitWrapper()
            {
                IRangeDataWrapperFormulaNode sRangeWrapper = _searchRangeNode.GetRangeDataWrapper(_relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value));

                if (_reversed) {
                    sRangeWrapper = sRangeWrapper.Reverse();
                }

                _searchRangeWrapper = sRangeWrapper;
            }

            protected override IRangeDataWrapperFormulaNode SearchRangeWrapper
            {
                get
                {
                    if (_searchRangeWrapper == null)
                    { InitWrapper(); }
                    return _searchRangeWrapper;
                }
            }

            public override int SearchItem(IFormulaCalcNode searchValue)
            {
                Criteria criteria = _criteriaFactory.GetCriteria(FormulaNullType.None, searchValue, _relInfo);

                // Once the cache has been refused, searches use the wrapper built at that moment,
                // with search mode 1 or -1.
                if (!_useCache)
                    return CalcXLookupMode(criteria, _searchRangeWrapper, _matchMode, _reversed ? -1 : 1, _relInfo);

                // Queries the cache with the options fixed in the constructor.
                IRangeDataWrapperFormulaNode cachedWrapper = _searchRangeNode.GetCriteriaDataWrapper(_relInfo, criteria, _cacheOptions);
                if (cachedWrapper == null)
                {
                    _useCache = false;
                    InitWrapper();
                    return CalcXLookupMode(criteria, _searchRangeWrapper, _matchMode, _reversed ? -1 : 1, _relInfo);
                }

                // A cache with no enumerable entries counts position 0 as found when the default
                // has the key's node type.
                if (cachedWrapper.MaxEnumerableDataIndex < 0)
                {
                    if (cachedWrapper.DefaultValue.NodeType == criteria.KeyType)
                    {
                        cachedWrapper.IsIdle = true;
                        return 0;
                    }

                    cachedWrapper.IsIdle = true;
                    return -1;
                }

                if (_reversed)
                {
                    // A reversed approximate search reads the cached entries backwards and maps
                    // the first entry of the key's type back; for example, index 0 of 8 becomes 7.
                    if (_matchMode == 1 || _matchMode == -1)
                    {
                        IRangeDataWrapperFormulaNode reversedWrapper = cachedWrapper.Reverse();

                        reversedWrapper.ResetIterator();

                        if (reversedWrapper.MoveNext() && reversedWrapper.Current.NodeType == criteria.KeyType)
                        {
                            cachedWrapper.IsIdle = true;
                            reversedWrapper.IsIdle = true;

                            return reversedWrapper.DataCount - reversedWrapper.DataIndex - 1;
                        }

                        cachedWrapper.IsIdle = true;
                        reversedWrapper.IsIdle = true;

                        return -1;
                    }
                }

                cachedWrapper.ResetIterator();

                // Otherwise, the first cached entry of the key's node type gives the index.
                if (cachedWrapper.MoveNext() && cachedWrapper.Current.NodeType == criteria.KeyType)
                {
                    cachedWrapper.IsIdle = true;

                    return cachedWrapper.DataIndex;
                }

                cachedWrapper.IsIdle = true;

                return -1;
            }

            /// <summary>
            /// Releases only a wrapper that was actually built.
            /// </summary>
            public override void Dispose()
            {
                if (_searchRangeWrapper != null)
                { _searchRangeWrapper.IsIdle = true; }
            }
        }

        /// <summary>
        /// Lazily evaluated result array. Each element of the search-value wrapper is looked up
        /// through the shared seeker when it is read, giving the matching item of the return
        /// wrapper or, when that wrapper is null, the 1-based position.
        /// </summary>
        class XLookupWrapper : RangeDataWrapperWrapper
        {
            protected readonly IRangeDataWrapperFormulaNode _returnValueWrapper;
            protected readonly XMatchSeeker _seeker;
            /// <summary>
            /// Value returned for a search value that is not found.
            /// </summary>
            protected readonly IFormulaCalcNode _noFoundValue;

            /// <summary>
            /// Cached lookup result for the search wrapper's default value.
            /// </summary>
            private IFormulaCalcNode _defaultValue;
            /// <summary>
            /// Cached lookup result for an empty search value, copied into derived instances.
            /// </summary>
            private IFormulaCalcNode _nullValue;
            private IFormulaCalcNode _currentValue;

            internal XLookupWrapper(IRangeDataWrapperFormulaNode searchValueWrapper, IRangeDataWrapperFormulaNode returnValueWrapper,
                    IFormulaCalcNode noFoundValue, XMatchSeeker seeker)
                : base(searchValueWrapper, RefMode.Value, FormulaNodeType.Function)
            {
                _returnValueWrapper = returnValueWrapper;
                _noFoundValue = noFoundValue;
                _seeker = seeker;
            }

            protected XLookupWrapper(XLookupWrapper sourceBase, IRangeDataWrapperFormulaNode sourceWrapper, bool sameData)
                : base(sourceWrapper)
            {
                _returnValueWrapper = sourceBase._returnValueWrapper;
                _noFoundValue = sourceBase._noFoundValue;
                _seeker = sourceBase._seeker;

                // A derived instance reuses the cached default result when it covers the same
                // data, or when both wrapped defaults are known and equal by value.
                if (sameData ||
                        (sourceBase._defaultValue != null && sourceWrapper.DefaultValueWithoutRecursion != null
                        && sourceBase._wrapper.DefaultValueWithoutRecursion != null
                        && sourceWrapper.DefaultValueWithoutRecursion.EqualsValue(sourceBase._wrapper.DefaultValueWithoutRecursion)))
                { _defaultValue = sourceBase._defaultValue; }
                _nullValue = sourceBase._nullValue;
            }

            protected override IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData)
            {
                return new XLookupWrapper(this, source, sameData);
            }


            public override bool CacheItemPreference
            { get { return true; } }

            public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
            {
                // With no enumerable rows there is nothing to cache, so the wrapper serves itself.
                // Otherwise a 1D or 2D value cache is seeded with the current cached default,
                // which may still be null.
                if(_wrapper.MaxEnumerableRowIndex < 0)
                {
                    return this;
                }

                if (_wrapper.SingleRow || _wrapper.SingleColumn)
                {
                    return new RangeDataWrapperCombinedWithCache(this, new WrapperValueCache1D(this, _defaultValue), _seeker._relInfo);
                }
                return new RangeDataWrapperCombinedWithCache(this, new WrapperValueCache2D(this, _defaultValue), _seeker._relInfo);
            }

            public override IFormulaCalcNode DefaultValue
            {
                get
                {
                    if (_defaultValue == null)
                    { _defaultValue = LookupValue(_wrapper.DefaultValue.GetSingleValue(_seeker._relInfo)); }

                    return _defaultValue;
                }
            }

            /// <summary>
            /// Null until DefaultValue, IsDefault or an element equal to the default has computed
            /// it.
            /// </summary>
            public override IFormulaCalcNode DefaultValueWithoutRecursion
            { get { return _defaultValue; } }

            public override bool IsDefault(IFormulaCalcNode value)
            {
                if (_defaultValue == null)
                { _defaultValue = LookupValue(_wrapper.DefaultValue.GetSingleValue(_seeker._relInfo)); }

                return _defaultValue.EqualsValue(value);
            }

            public override IFormulaCalcNode GetValue(int row, int col)
            {
                return CalcValue(_wrapper.GetValue(row, col).GetSingleValue(_seeker._relInfo));
            }

            public override IFormulaCalcNode GetValueBySequence(int dataIndex)
            {
                return CalcValue(_wrapper.GetValueBySequence(dataIndex).GetSingleValue(_seeker._relInfo));
            }

            public override void ResetIterator()
            {
                base.ResetIterator();
                _currentValue = null;
            }

            public override bool MoveNext()
            {
                _currentValue = null;

                return _wrapper.MoveNext();
            }

            public override IFormulaCalcNode Current
            {
                get
                {
                    if (_currentValue == null)
                    { _currentValue = CalcValue(_wrapper.Current.GetSingleValue(_seeker._relInfo)); }

                    return _currentValue;
                }
            }

            /// <summary>
            /// Errors pass through, and elements equal to the wrapped default reuse one cached
            /// lookup.
            /// </summary>
            private IFormulaCalcNode CalcValue(IFormulaCalcNode v)
            {
                if (v.IsErrorNode)
                { return v; }

                if (_wrapper.IsDefault(v))
                {
                    if (_defaultValue == null)
                    { _defaultValue = LookupValue(v); }

                    return _defaultValue;
                }

                return LookupValue(v);
            }

            private IFormulaCalcNode LookupValue(IFormulaCalcNode v)
            {
                if (v.IsNullNode)
                {
                    if (_nullValue == null)
                    {
                        // An empty search value runs SearchNull once, and the result is kept in
                        // _nullValue. For example, an empty cell at index 3 gives position 4, or
                        // the return item at sequence 3.
                        int i = _seeker.SearchNull();
                        if (i < 0)
                        {
                            _nullValue = _noFoundValue;
                        }
                        else
                        {
                            _nullValue = _returnValueWrapper == null? FormulaNodeValueUtil.ToFormulaNode(i + 1): _returnValueWrapper.GetValueBySequence(i);
                        }
                    }

                    return _nullValue;
                }

                // A non-empty value is searched through criteria and gives a zero-based index, or
                // a negative one when not found.
                int dataIndex = _seeker.SearchItem(v);
                if (dataIndex < 0)
                {
                    return _noFoundValue;
                }

                return _returnValueWrapper == null ? FormulaNodeValueUtil.ToFormulaNode(dataIndex + 1) : _returnValueWrapper.GetValueBySequence(dataIndex);
            }
        }
        #endregion
    }
}
