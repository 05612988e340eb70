/*
 * Answers criteria lookups against a cache that splits one range's values by kind. Ints and
 * doubles sit in sorted arrays, each with a parallel array of data indices, and strings sit in a
 * sorted array of their own. Errors, null, TRUE and FALSE each have an index slot in
 * mConstsIndices, and a default value fills a fragment. GetMatchOrNext finds the entry equal to a
 * criteria key, or else the nearest one on the larger or smaller side, and GetWrapperOfKey weighs
 * that entry against the default value before building the result. SeekMatch instead offers every
 * qualifying entry to a MatchedSeeker, kind by kind, until the seeker reports Stop, with bits in
 * mFlags recording which kinds are present.
 */
using System;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Utility;
using System.Linq;

namespace Aspose.Cells.FormulaModel
{
    internal partial class CriteriaRangeCacheBuilder
    {
        partial class CriteriaRangeCacheSingle : CriteriaRangeCache
        {
            #region Methods
            /// <summary>
            /// Returns the wrapper for the cached cells whose value equals the criteria key or, if
            /// none does, for the nearest value past it: the next larger one when larger is true,
            /// the next smaller one otherwise. Only values of the key's own node type are
            /// considered here. GetWrapperOfKey makes the final choice and also brings the default
            /// value into play. relInfo is not read.
            /// </summary>
            IRangeDataWrapperFormulaNode GetMatchOrNext(
                Criteria criteria,
                FormulaCalcRelInfo relInfo, 
                int rowOffset, int colOffset, int rowCount, int colCount, bool larger)
            {
                var key = criteria.Key;
                switch (key.NodeType)
                {
                    case FormulaNodeType.Double:
                        // For a numeric key the int array is searched first, leaving its candidate
                        // in bestKey and bestIndex. The double array is searched next, and its
                        // candidate replaces the int one only if it lies nearer to k.
                        double k = ((FormulaCalcNodeDouble)key).DoubleValue;
                        double bestKey = 0;
                        var bestIndex = -1;
                        bool bestFound = false;
                        if ((this.mFlags & MASK_HASINT) != 0)
                        {
                            // A key beyond the int range cannot be located by an int search. Above
                            // the range every int is smaller, so a smaller search takes the last,
                            // largest int, and a larger search gets nothing from the ints.
                            if (k >= 2147483647.000005)
                            {
                                if (!larger)
                                {
                                    bestFound = true;
                                    // bestIndex first holds a position in mIntData and is then
                                    // swapped for the data index stored at the same position in
                                    // mIntIndices, which is what GetWrapperOfKey expects.
                                    bestIndex = this.mIntData.Length - 1;
                                    bestKey = this.mIntData[bestIndex];
                                    bestIndex = mIntIndices[bestIndex];
                                }
                            }
                            else if (k <= -2147483648.000005)
                            {
                                // Below the int range every int is larger, so only a larger search
                                // takes one: the first and smallest.
                                if (larger)
                                {
                                    bestFound = true;
                                    bestIndex = 0;
                                    bestKey = this.mIntData[bestIndex];
                                    bestIndex = mIntIndices[bestIndex];
                                }

                            }
                            else
                            {

                                // newKi is k rounded down. Comparing with both newKi and newKi + 1 lets
                                // a key that is a hair below an integer snap to it, for example
                                // 2.9999999999 to 3. A snapped key is written back to k so the
                                // double search below uses the same value.
                                var newKi = (int)k;
                                // The cast truncates toward zero, so a negative non-integer needs
                                // one step down to reach its floor; for k = -2.5 the cast gives -2
                                // and the decrement gives -3. The int.MinValue check keeps the
                                // decrement from wrapping around.
                                if (k < newKi && newKi > int.MinValue)
                                {
                                    newKi--;
                                }
                                // Equal to the floor within tolerance, so k is integral and is
                                // searched as that int.
                                if (CalcMath.IsEqual(k, newKi))
                                {
                                    bestFound = true;
                                    k = newKi;
                                }
                                else if (CalcMath.IsEqual(k, newKi + 1))
                                {
                                    newKi++;
                                    bestFound = true;
                                    k = newKi;
                                }
                                // For a non-integral key the rounded-down value is searched. On a hit
                                // the index is moved past it, so a larger search takes the next
                                // int and a smaller search steps back onto the hit. For example,
                                // with key 2.5 and 2 present, the candidates are 3 and 2.
                                bestIndex = Array.BinarySearch(mIntData, newKi);
                                if (bestIndex > -1)
                                {
                                    if (bestFound)
                                    {
                                        // An integral key that is present is an exact match and is
                                        // returned at once, passing its data index rather than its
                                        // position.
                                        return GetWrapperOfKey(criteria, new FormulaCalcNodeDouble(newKi), mIntIndices[bestIndex], rowOffset, colOffset, rowCount, colCount, larger);
                                    }
                                    bestIndex++;
                                }
                                else
                                {
                                    // On a miss the complement of the result is the insertion
                                    // point, the position of the first int above newKi. With ints
                                    // {1, 4} and k = 2.5, newKi 2 misses and yields 1, so a larger
                                    // search takes 4 and a smaller one takes 1.
                                    bestIndex = ~bestIndex;

                                }
                                if (larger)
                                {
                                    if (bestIndex < mIntData.Length)
                                    {
                                        bestFound = true;
                                        bestKey = mIntData[bestIndex];
                                        bestIndex = mIntIndices[bestIndex];
                                    }
                                    else
                                    {
                                        // Resetting matters because the snap above may have set
                                        // bestFound even though the snapped int is not stored.
                                        bestFound = false;
                                    }

                                }
                                else
                                {
                                    // A smaller search needs a position above zero; at zero every
                                    // int exceeds k and the ints offer nothing.
                                    if (bestIndex > 0)
                                    {
                                        bestFound = true;
                                        bestIndex--;
                                        bestKey = mIntData[bestIndex];
                                        bestIndex = mIntIndices[bestIndex];
                                    }
                                    else
                                    {
                                        bestFound = false;
                                    }

                                }
                            }
                        }

                        if ((this.mFlags & MASK_HASDOUBLE) != 0)
                        {
                            // FindDouble's result is used like Array.BinarySearch's: a position on
                            // a hit and the complement of the insertion point on a miss. k may
                            // already have been snapped to an integer above.
                            var index = this.FindDouble((double)k);
                            if (index > -1)
                            {
                                return GetWrapperOfKey(criteria, new FormulaCalcNodeDouble(k), mDoubleIndices[index], rowOffset, colOffset, rowCount, colCount, larger);
                            }
                            // The complement gives the first double above k, so index - 1 is the
                            // last double below it.
                            index = ~index;
                            if (larger)
                            {
                                if (index < mDoubleData.Length)
                                {
                                    var d = mDoubleData[index];
                                    // The nearer candidate wins: for a larger search the smaller
                                    // value, for a smaller search the larger one. With an int
                                    // candidate of 4 and a double 3.5 above k = 2.5, the 3.5
                                    // replaces the 4.
                                    if (!bestFound || d < bestKey)
                                    {
                                        bestFound = true;
                                        bestKey = d;
                                        bestIndex = mDoubleIndices[index];
                                    }
                                }
                            }
                            else
                            {
                                if (index > 0)
                                {
                                    var d = mDoubleData[index - 1];
                                    if (!bestFound || d > bestKey)
                                    {
                                        bestFound = true;
                                        bestKey = d;
                                        bestIndex = mDoubleIndices[index - 1];
                                    }
                                }
                            }
                        }

                        // If neither array gave a candidate, a null key is passed on, and
                        // GetWrapperOfKey then returns either the default fragment or an empty
                        // wrapper.
                        return GetWrapperOfKey(criteria, bestFound ? new FormulaCalcNodeDouble(bestKey) : null, bestIndex, rowOffset, colOffset, rowCount, colCount, larger);

                    case FormulaNodeType.String:
                        // No strings are cached, so only the default value can still answer.
                        if (this.mStringIndices == null)
                        {
                            return GetWrapperOfKey(criteria, null, -1, rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        // The key is upper-cased when ApplicableForCaseInSensitive is set, so hits
                        // depend on mStringData holding strings in that same form, sorted in the
                        // default string order that Array.BinarySearch uses.
                        var strIndex = Array.BinarySearch(this.mStringData, ApplicableForCaseInSensitive ? ((FormulaCalcNodeString)key).StringValue.ToUpper() : ((FormulaCalcNodeString)key).StringValue);
                        if (strIndex > -1)
                        {
                            return GetWrapperOfKey(criteria, key, this.mStringIndices[strIndex], rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        // The insertion point is the position of the first stored string above the
                        // key, or the array length when the key sorts after all of them.
                        strIndex = ~strIndex;
                        if (larger)
                        {
                            if (strIndex < this.mStringData.Length)
                            {
                                // On a miss the key is replaced by the neighbouring stored string,
                                // so the wrapper carries the value actually found, and strIndex
                                // becomes that string's data index.
                                key = new FormulaCalcNodeString(this.mStringData[strIndex]);
                                strIndex = this.mStringIndices[strIndex];
                            }
                            else
                            {
                                key = null;
                            }
                        }
                        else
                        {
                            // A smaller search needs a string before the insertion point; at zero
                            // the key sorts first and nothing qualifies.
                            if (strIndex > 0)
                            {
                                strIndex--;
                                key = new FormulaCalcNodeString(this.mStringData[strIndex]);
                                strIndex = this.mStringIndices[strIndex];
                            }
                            else
                            {
                                key = null;
                            }
                        }
                        return GetWrapperOfKey(criteria, key, strIndex, rowOffset, colOffset, rowCount, colCount, larger);

                    case FormulaNodeType.Boolean:
                        // No booleans are cached, so only the default value can still answer.
                        if ((this.mFlags & MASK_HASBOOL) == 0)
                        {
                            return GetWrapperOfKey(criteria, null, -1, rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        // These branches treat FALSE as lying below TRUE. A missing TRUE falls
                        // back to FALSE only for a smaller search, and a missing FALSE moves up to
                        // TRUE only for a larger one.
                        if (((FormulaNodeBoolean)key).BooleanValue)
                        {
                            if ((this.mFlags & MASK_HASTRUE) != 0)
                            {
                                // The TRUE entry's data index is read from slot 16 of
                                // mConstsIndices, and the FALSE entry's from INDEX_FALSE.
                                return GetWrapperOfKey(criteria, FormulaNodeBoolean.TrueInstance, this.mConstsIndices[16], rowOffset, colOffset, rowCount, colCount, larger);
                            }
                            else if (larger)
                            {
                                return GetWrapperOfKey(criteria, null, -1, rowOffset, colOffset, rowCount, colCount, larger);
                            }
                            else
                            {
                                return GetWrapperOfKey(criteria, FormulaNodeBoolean.FalseInstance, this.mConstsIndices[INDEX_FALSE], rowOffset, colOffset, rowCount, colCount, larger);
                            }
                        }
                        else if ((this.mFlags & MASK_HASFALSE) != 0)
                        {
                            return GetWrapperOfKey(criteria, FormulaNodeBoolean.FalseInstance, this.mConstsIndices[INDEX_FALSE], rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        else if (!larger)
                        {
                            return GetWrapperOfKey(criteria, null, -1, rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        else
                        {
                            return GetWrapperOfKey(criteria, FormulaNodeBoolean.TrueInstance, this.mConstsIndices[16], rowOffset, colOffset, rowCount, colCount, larger);
                        }

                    case FormulaNodeType.Error:
                        if ((this.mFlags & MASK_HASERROR) == 0)
                        {
                            return GetWrapperOfKey(criteria, null, -1, rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        FormulaNodeError bestErr = null;
                        // Each error kind present sets bit errState of mFlags, for sequences 14
                        // down to 0, and the same slot of mConstsIndices holds its data index.
                        // FormulaNodeError.GetBySequence turns the sequence back into the error
                        // node.
                        for (var errState = 14; errState > -1; errState--)
                        {
                            if ((this.mFlags & (1 << errState)) == 0)
                            {
                                continue;
                            }
                            var err = FormulaNodeError.GetBySequence(errState);
                            // An error that satisfies the criteria ends the scan at once.
                            if (criteria.Match(err))
                            {
                                return GetWrapperOfKey(criteria, err, this.mConstsIndices[errState], rowOffset, colOffset, rowCount, colCount, larger);
                            }
                            else if (larger == (criteria.CompareByValue(err) > 0) && (bestErr == null || larger == (criteria.CompareValues(err, bestErr) < 0)))
                            {
                                // A non-matching error is kept only if CompareByValue places it on
                                // the requested side of the key. When a candidate already exists,
                                // CompareValues must also show the new error nearer to the key.
                                bestErr = err;
                            }
                        }
                        // No error lies on the requested side; GetWrapperOfKey can still fall back
                        // to the default value.
                        if (bestErr == null)
                        {
                            return GetWrapperOfKey(criteria, null, -1, rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        // The chosen error's Sequence indexes mConstsIndices to reach its data.
                        return GetWrapperOfKey(criteria, bestErr, this.mConstsIndices[bestErr.Sequence], rowOffset, colOffset, rowCount, colCount, larger);

                    case FormulaNodeType.Null:
                        // Null has a single slot, so there is either an exact hit or none.
                        if ((this.mFlags & MASK_HASNULL) == 0)
                        {
                            return GetWrapperOfKey(criteria, null, -1, rowOffset, colOffset, rowCount, colCount, larger);
                        }
                        return GetWrapperOfKey(criteria, FormulaCalcNodeNull.Instance, this.mConstsIndices[INDEX_NULL], rowOffset, colOffset, rowCount, colCount, larger);

                    default:
                        // Other key types are not searched. Debug mode logs the criteria, and the
                        // caller gets an empty wrapper carrying criteria.DeniedSample.
                        if (PalDebugUtil.DebugEnabled())
                        {
                            PalDebugUtil.Debug("Unsupported data model for " + criteria);
                        }
                        return new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);

                }
            }
            /// <summary>
            /// Builds the result for a key found in the cache. dataIndex is either a single data
            /// index or, when negative, a reference into mShareValueIndices for a value held by
            /// several entries. If a default value of the criteria's key type exists and qualifies,
            /// by matching the criteria or by lying on the requested side, the found key and the
            /// default are compared to decide which wins or whether both combine.
            /// </summary>
            IRangeDataWrapperFormulaNode GetWrapperOfKey(
                Criteria criteria, 
                IFormulaCalcNode key, int dataIndex, 
                int rowOffset, int colOffset, int rowCount, int colCount, bool larger)
            {
                if ((this.mFlags & MASK_HASDEFAULT) != 0 && mDefault.NodeType == criteria.KeyType &&
                    (criteria.Match(mDefault) || larger == (criteria.CompareByValue(mDefault) >= 0)))
                {
                    if (key != null)
                    {
                        int cr = criteria.CompareValues(key, mDefault);
                        // Equal values: the found entries and the default fragment are merged by
                        // CombineWithDefault.
                        if (cr == 0)
                        {
                            int[] ids;
                            if (dataIndex < 0)
                            {
                                // A negative data index n encodes entry -n - 1 of
                                // mShareValueIndices, so -1 selects entry 0 and -3 selects entry
                                // 2, while zero and above stay plain data indices.
                                ids = this.mShareValueIndices[-dataIndex - 1];
                            }
                            else
                            {
                                ids = new int[] { dataIndex };
                            }
                            return CombineWithDefault(ids, ids.Length, rowOffset, colOffset, rowCount, colCount, key, criteria.DeniedSample);
                        }
                        // The found key wins when it is nearer to the criteria than the default:
                        // smaller for a larger search, larger for a smaller one. For example, with
                        // a larger search, key 5 and default 7, cr is negative and only the key's
                        // entries are returned.
                        if (larger == (cr < 0))
                        {
                            int[] ids;
                            if (dataIndex < 0)
                            {
                                ids = this.mShareValueIndices[-dataIndex - 1];
                            }
                            else
                            {
                                ids = new int[] { dataIndex };
                            }
                            return GetWrapperOfIndices(rowOffset, colOffset, rowCount, colCount, ids, key, criteria.DeniedSample);
                        }
                    }
                    // Otherwise, and also when no key was found, the default value alone answers,
                    // as the fragment between the INDEX_DEFAULT_START and INDEX_DEFAULT_END slots.
                    return GetWrapperOfFragment(rowOffset, colOffset, rowCount, colCount,
                        this.mConstsIndices[INDEX_DEFAULT_START],
                        this.mConstsIndices[INDEX_DEFAULT_END],
                        this.mDefault, criteria.DeniedSample);
                }
                if (key == null)
                {
                    // With no qualifying default and no key, the result is an empty wrapper of
                    // rowCount by colCount.
                    return new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
                }
                int[] validIds;
                if (dataIndex < 0)
                {
                    validIds = this.mShareValueIndices[-dataIndex - 1];
                }
                else
                {
                    validIds = new int[] { dataIndex };
                }
                return GetWrapperOfIndices(rowOffset, colOffset, rowCount, colCount, validIds, key, criteria.DeniedSample);
            }
            /// <summary>
            /// Makes the same decision as the overload above for a key whose data indices are
            /// already gathered in an array, so no shared-index decoding is needed; all of indices
            /// is combined with the default on a tie.
            /// </summary>
            IRangeDataWrapperFormulaNode GetWrapperOfKey(
                Criteria criteria,
                IFormulaCalcNode key, int[] indices,
                int rowOffset, int colOffset, int rowCount, int colCount, bool larger)
            {
                if ((this.mFlags & MASK_HASDEFAULT) != 0 && mDefault.NodeType == key.NodeType &&
                    (criteria.Match(mDefault) || larger == (criteria.CompareByValue(mDefault) >= 0)))
                {
                    if (key != null)
                    {
                        int cr = criteria.CompareValues(key, mDefault);
                        if (cr == 0)
                        {
                            return CombineWithDefault(indices, indices.Length, rowOffset, colOffset, rowCount, colCount, key, criteria.DeniedSample);
                        }
                        if (larger == (cr < 0))
                        {
                            return GetWrapperOfIndices(rowOffset, colOffset, rowCount, colCount, indices, key, criteria.DeniedSample);
                        }
                    }
                    return GetWrapperOfFragment(rowOffset, colOffset, rowCount, colCount,
                        this.mConstsIndices[INDEX_DEFAULT_START],
                        this.mConstsIndices[INDEX_DEFAULT_END],
                        this.mDefault, criteria.DeniedSample);
                }
                if (key == null)
                {
                    return new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function, rowCount, colCount);
                }
                return GetWrapperOfIndices(rowOffset, colOffset, rowCount, colCount, indices, key, criteria.DeniedSample);
            }

            /// <summary>
            /// Offers the seeker every cached entry that satisfies the criteria, kind by kind. The
            /// order is errors from sequence 14 down to 0, then null, TRUE, FALSE, the default
            /// fragment, numbers and finally strings. Each accepted hit sets LastMatchedValue to
            /// the value matched, and the walk returns as soon as the seeker's Stop flag is set
            /// after a hit.
            /// </summary>
            void SeekMatch(Criteria criteria, FormulaCalcRelInfo relInfo, CriteriaRangeCacheBuilder.MatchedSeeker seeker)
            {
                if ((this.mFlags & MASK_HASERROR) != 0)
                {
                    for (var i = 14; i > -1; i--)
                    {
                        if ((this.mFlags & (1 << i)) != 0)
                        {
                            var err = FormulaNodeError.GetBySequence(i);
                            // GetMatchInSortedIndices is given the constant's data index and
                            // reports whether the seeker accepted it; only then is the value
                            // recorded.
                            if (criteria.Match(err) && seeker.GetMatchInSortedIndices(this.mConstsIndices[i]))
                            {
                                seeker.LastMatchedValue = err;
                                if (seeker.Stop)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
                // Null, TRUE and FALSE each have one slot in mConstsIndices and are offered only
                // when present and accepted by the criteria.
                if ((this.mFlags & MASK_HASNULL) != 0 && criteria.Match(FormulaCalcNodeNull.Instance) &&
                    seeker.GetMatchInSortedIndices(this.mConstsIndices[INDEX_NULL]))
                {
                    seeker.LastMatchedValue = FormulaCalcNodeNull.Instance;
                    if (seeker.Stop)
                    {
                        return;
                    }
                }
                if ((this.mFlags & MASK_HASTRUE) != 0 && criteria.Match(FormulaNodeBoolean.TrueInstance) &&
                    seeker.GetMatchInSortedIndices(this.mConstsIndices[16]))
                {
                    seeker.LastMatchedValue = FormulaNodeBoolean.TrueInstance;
                    if (seeker.Stop)
                    {
                        return;
                    }
                }
                if ((this.mFlags & MASK_HASFALSE) != 0 && criteria.Match(FormulaNodeBoolean.FalseInstance) &&
                    seeker.GetMatchInSortedIndices(this.mConstsIndices[INDEX_FALSE]))
                {
                    seeker.LastMatchedValue = FormulaNodeBoolean.FalseInstance;
                    if (seeker.Stop)
                    {
                        return;
                    }
                }
                // The default value covers a run of data rather than one index, so it is offered
                // through GetMatchInFragments with its start and end slots.
                if ((this.mFlags & MASK_HASDEFAULT) != 0 && criteria.Match(mDefault) &&
                    seeker.GetMatchInFragments(this.mConstsIndices[INDEX_DEFAULT_START], this.mConstsIndices[INDEX_DEFAULT_END]))
                {
                    seeker.LastMatchedValue = mDefault;
                    if (seeker.Stop)
                    {
                        return;
                    }
                }

                // Criteria that accept every number take the whole int and double arrays without
                // testing values one by one. Criteria that deny every number skip numbers, and all
                // other criteria go through SeekNumeric.
                if (criteria.MatchAllNumber)
                {
                    if ((this.mFlags & MASK_HASINT) != 0)
                    {
                        if (SeekAllInt(seeker))
                        {
                            return;
                        }
                    }
                    if ((this.mFlags & MASK_HASDOUBLE) != 0)
                    {
                        if (SeekAllDouble(seeker))
                        {
                            return;
                        }
                    }
                }
                else if (!criteria.DenyAllNumber && (this.mFlags & MASK_HASNUMERIC) != 0 && SeekNumeric(criteria, seeker, relInfo))
                {
                    return;
                }


                // Strings follow the same pattern: all of them for criteria that accept every
                // string, none for criteria that deny every string, otherwise a criteria-driven
                // search.
                if (criteria.MatchAllString)
                {
                    if ((this.mFlags & MASK_HASSTRING) != 0)
                    {
                        if (SeekAllString(seeker))
                        {
                            return;
                        }
                    }
                }
                else if (!criteria.DenyAllString && (this.mFlags & MASK_HASSTRING) != 0 && SeekString(criteria, seeker, relInfo))
                {

                }
            }

            /// <summary>
            /// Offers every int entry to the seeker at once. A non-negative result of
            /// GetMatchInSortedData is a position in the passed indices array, and it also indexes
            /// mIntData because the two arrays are parallel. Returns true only when the seeker
            /// wants no more.
            /// </summary>
            bool SeekAllInt(CriteriaRangeCacheBuilder.MatchedSeeker seeker)
            {
                var pos = seeker.GetMatchInSortedData(this.mIntIndices, 0, this.mIntIndices.Length);
                if (pos > -1)
                {
                    seeker.LastMatchedValue = new FormulaCalcNodeDouble(this.mIntData[pos]);
                    return seeker.Stop;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Offers every double entry, read back through the parallel mDoubleData.
            /// </summary>
            bool SeekAllDouble(CriteriaRangeCacheBuilder.MatchedSeeker seeker)
            {
                var pos = seeker.GetMatchInSortedData(this.mDoubleIndices, 0, this.mDoubleIndices.Length);
                if (pos > -1)
                {
                    seeker.LastMatchedValue = new FormulaCalcNodeDouble(this.mDoubleData[pos]);
                    return seeker.Stop;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Offers every string entry, read back through the parallel mStringData.
            /// </summary>
            bool SeekAllString(CriteriaRangeCacheBuilder.MatchedSeeker seeker)
            {
                var pos = seeker.GetMatchInSortedData(this.mStringIndices, 0, this.mStringIndices.Length);
                if (pos > -1)
                {
                    seeker.LastMatchedValue = new FormulaCalcNodeString(this.mStringData[pos]);
                    return seeker.Stop;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Limits the int search to positions from start up to end, with end excluded; the
            /// ranged numeric searches below rely on these half-open bounds.
            /// </summary>
            bool SeekInt(CriteriaRangeCacheBuilder.MatchedSeeker seeker, int start, int end)
            {
                var pos = seeker.GetMatchInSortedData(this.mIntIndices, start, end);
                if (pos > -1)
                {
                    // pos is reused to hold the int value itself, and a zero value reuses the
                    // shared VALUENODE_ZERO node.
                    pos = this.mIntData[pos];
                    seeker.LastMatchedValue = pos == 0 ? FormulaCalcNodeDouble.VALUENODE_ZERO : new FormulaCalcNodeDouble(pos);
                    return seeker.Stop;
                }
                else
                {
                    return false;
                }
            }

            bool SeekDouble(CriteriaRangeCacheBuilder.MatchedSeeker seeker, int start, int end)
            {
                var pos = seeker.GetMatchInSortedData(this.mDoubleIndices, start, end);
                if (pos > -1)
                {
                    seeker.LastMatchedValue = new FormulaCalcNodeDouble(this.mDoubleData[pos]);
                    return seeker.Stop;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Seeks entries equal to the number kv. kv counts as integral when it equals its floor
            /// or the next integer within CalcMath.IsEqual's tolerance; then only the int array is
            /// searched, for that integer. Otherwise only the double array is searched, for kv.
            /// Returns true only if a hit leaves the seeker stopped.
            /// </summary>
            bool SeekNumericMatch(CriteriaRangeCacheBuilder.MatchedSeeker seeker, double kv)
            {
                bool isInt;
                int intKv = 0;
                if (NumberHelper.InIntRange(kv))
                {
                    intKv = (int)kv;
                    if (kv < intKv && intKv > int.MinValue)
                    {
                        intKv--;
                    }
                    if (CalcMath.IsEqual(kv, intKv))
                    {
                        isInt = true;
                    }
                    else
                    {
                        intKv++;
                        // For kv = 2.9999999999, intKv 2 fails, intKv 3 passes and 3 is searched;
                        // for kv = 2.5 neither passes and the double array is used.
                        isInt = CalcMath.IsEqual(kv, intKv);
                    }
                }
                else
                {
                    isInt = false;
                }

                if (isInt)
                {
                    if ((this.mFlags & MASK_HASINT) == 0)
                    {
                        return false;
                    }
                    // Array.BinarySearch needs mIntData sorted ascending, which every int search
                    // here assumes.
                    var pos = Array.BinarySearch<int>(mIntData, intKv);
                    if (pos > -1 && seeker.GetMatchByDataIndex(mIntIndices[pos]))
                    {
                        seeker.LastMatchedValue = intKv == 0 ? FormulaCalcNodeDouble.VALUENODE_ZERO : new FormulaCalcNodeDouble(intKv);
                        return seeker.Stop;
                    }
                }
                else if ((this.mFlags & MASK_HASDOUBLE) != 0)
                {
                    // A non-integral kv is looked up among the doubles as it is, and the value
                    // reported is kv itself.
                    int pos = FindDouble(kv);
                    if (pos > -1 && seeker.GetMatchByDataIndex(mDoubleIndices[pos]))
                    {
                        seeker.LastMatchedValue = new FormulaCalcNodeDouble(kv);
                        return seeker.Stop;
                    }
                }
                return false;
            }

            /// <summary>
            /// Seeks entries not equal to kv. For an integral kv all doubles are offered first,
            /// then the int array without kv's position; with mIntData {1, 3, 5} and kv = 3,
            /// position 1 is found and the ranges [0, 1) and [2, 3) are searched. A non-integral kv
            /// mirrors this, offering all ints first and then the doubles without kv's position.
            /// </summary>
            bool SeekNumericDeny(CriteriaRangeCacheBuilder.MatchedSeeker seeker, double kv)
            {
                bool isInt;
                int intKv = 0;
                if (NumberHelper.InIntRange(kv))
                {
                    intKv = (int)kv;
                    if (kv < intKv && intKv > int.MinValue)
                    {
                        intKv--;
                    }
                    if (CalcMath.IsEqual(kv, intKv))
                    {
                        isInt = true;
                    }
                    else
                    {
                        intKv++;
                        isInt = CalcMath.IsEqual(kv, intKv);
                    }
                }
                else
                {
                    isInt = false;
                }

                if (isInt)
                {
                    if ((mFlags & MASK_HASDOUBLE) != 0)
                    {
                        if (SeekAllDouble(seeker))
                        {
                            return true;
                        }
                        // All doubles were offered without stopping, and with no ints nothing is
                        // left to search.
                        if ((this.mFlags & MASK_HASINT) == 0)
                        {
                            return false;
                        }
                    }
                    // kv is not stored among the ints, so it excludes nothing and the whole array
                    // is offered.
                    var pos = Array.BinarySearch<int>(mIntData, intKv);
                    if (pos < 0)
                    {
                        return SeekAllInt(seeker);
                    }
                    if (pos > 0 && SeekInt(seeker, 0, pos))
                    {
                        return true;
                    }
                    // Steps past the excluded position; if that position was the last one, no
                    // upper range remains.
                    pos++;
                    if (pos >= mIntData.Length)
                    {
                        return false;
                    }
                    return SeekInt(seeker, pos, mIntData.Length);
                }
                else
                {
                    if ((mFlags & MASK_HASINT) != 0)
                    {
                        if (SeekAllInt(seeker))
                        {
                            return true;
                        }
                        if ((this.mFlags & MASK_HASDOUBLE) == 0)
                        {
                            return false;
                        }
                    }

                    // As with ints, a kv that is not stored among the doubles leaves the whole
                    // double array to offer.
                    var pos = FindDouble(kv);
                    if (pos < 0)
                    {
                        return SeekAllDouble(seeker);
                    }
                    if (pos > 0 && SeekDouble(seeker, 0, pos))
                    {
                        return true;
                    }
                    pos++;
                    if (pos >= mDoubleData.Length)
                    {
                        return false;
                    }
                    return SeekDouble(seeker, pos, mDoubleData.Length);
                }
            }

            /// <summary>
            /// Dispatches numeric criteria. A criteria with a double key is handled per TokenId by
            /// binary-searched ranges. Criteria listing a finite set of accepted or denied numbers
            /// use SeekNumericMatch or a search of the gaps between denied values, and any other
            /// criteria test each cached number with Match. relInfo is not used.
            /// </summary>
            private bool SeekNumeric(Criteria criteria, CriteriaRangeCacheBuilder.MatchedSeeker seeker, FormulaCalcRelInfo relInfo)
            {
                if (criteria.KeyType == FormulaNodeType.Double)
                {
                    double kv = ((CriteriaNumber)criteria).KeyValue;
                    // Token 11 seeks entries equal to kv and token 14 entries not equal to it.
                    // Tokens with no case here continue to the finite lists below.
                    switch (criteria.TokenId)
                    {
                        case 11:
                            return SeekNumericMatch(seeker, kv);
                        case 14:
                            return SeekNumericDeny(seeker, kv);

                        case 13:
                            // Token 13 seeks entries strictly above kv. A double hit moves the
                            // start one past it, a miss starts at the insertion point, and the
                            // range runs to the end of the array.
                            if ((this.mFlags & MASK_HASDOUBLE) != 0)
                            {
                                var index = FindDouble(kv);
                                index = index < 0 ? ~index : (index + 1);
                                if (index < mDoubleData.Length && SeekDouble(seeker, index, mDoubleIndices.Length))
                                {
                                    return true;
                                }
                            }
                            if ((this.mFlags & MASK_HASINT) != 0)
                            {
                                int index;
                                // An out-of-range kv puts the int start at 0 when below every int,
                                // or at the array length when above every int, which leaves no int
                                // range.
                                if (kv < -2147483648.000005)
                                {
                                    index = 0;
                                }
                                else if (kv >= 2147483647.000005)
                                {
                                    index = mIntData.Length;
                                }
                                else
                                {
                                    // The search uses kv truncated toward zero. On a hit, the
                                    // truncated int exceeds kv only for a negative non-integer, so
                                    // it still qualifies and the start stays; otherwise the start
                                    // moves past it. With kv = 2.5 and 2 found at i the start is i
                                    // + 1; with kv = -2.5 and -2 found at i it stays at i.
                                    index = Array.BinarySearch(mIntData, (int)kv);
                                    index = index < 0 ? ~index : (kv < (int)kv ? index : index + 1);
                                }
                                if (index < mIntData.Length && SeekInt(seeker, index, mIntIndices.Length))
                                {
                                    return true;
                                }
                            }

                            return false;


                        case 12:
                            // Token 12 seeks entries at or above kv, so a double hit is itself the
                            // start.
                            if ((this.mFlags & MASK_HASDOUBLE) != 0)
                            {
                                var index = FindDouble(kv);
                                if (index < 0)
                                {
                                    index = ~index;
                                }
                                if (index < mDoubleData.Length && SeekDouble(seeker, index, mDoubleIndices.Length))
                                {
                                    return true;
                                }
                            }
                            if ((this.mFlags & MASK_HASINT) != 0)
                            {
                                int index;
                                if (kv < -2147483648.000005)
                                {
                                    index = 0;
                                }
                                else if (kv >= 2147483647.000005)
                                {
                                    index = mIntData.Length;
                                }
                                else
                                {
                                    // On an int hit the truncated value is kept unless kv lies
                                    // above it. kv = 2.5 finding 2 moves past it, while kv = 2
                                    // finding 2, or kv = -2.5 finding -2, keeps the hit.
                                    index = Array.BinarySearch(mIntData, (int)kv);
                                    if (index < 0)
                                    {
                                        index = ~index;
                                    }
                                    else
                                    {
                                        if (kv > (int)kv)
                                        {
                                            index++;
                                        }
                                    }
                                }
                                if (index < mIntData.Length && SeekInt(seeker, index, mIntIndices.Length))
                                {
                                    return true;
                                }
                            }
                            return false;


                        case 9:
                            // Token 9 seeks entries strictly below kv, so the range runs from 0 up
                            // to the hit or the insertion point, end excluded.
                            if ((this.mFlags & MASK_HASDOUBLE) != 0)
                            {
                                var index = FindDouble(kv);
                                if (index < 0)
                                {
                                    index = ~index;
                                }
                                if (index > 0 && SeekDouble(seeker, 0, index))
                                {
                                    return true;
                                }
                            }
                            if ((this.mFlags & MASK_HASINT) != 0)
                            {
                                int index;
                                if (kv < -2147483648.000005)
                                {
                                    index = 0;
                                }
                                else if (kv >= 2147483647.000005)
                                {
                                    index = mIntData.Length;
                                }
                                else
                                {
                                    // Uses the same rule as token 12, here as an exclusive end.
                                    // With mIntData {1, 2, 3} and kv = 2.5, 2 is found at 1, the
                                    // end becomes 2, and 1 and 2 are offered; with kv = 2 the end
                                    // stays 1 and only 1 is offered.
                                    index = Array.BinarySearch(mIntData, (int)kv);
                                    if (index < 0)
                                    {
                                        index = ~index;
                                    }
                                    else
                                    {
                                        if (kv > (int)kv)
                                        {
                                            index++;
                                        }
                                    }
                                }
                                if (index > 0 && SeekInt(seeker, 0, index))
                                {
                                    return true;
                                }
                            }
                            return false;


                        case 10:
                            // Token 10 seeks entries at or below kv, so a double hit is included
                            // by ending one past it.
                            if ((this.mFlags & MASK_HASDOUBLE) != 0)
                            {
                                var index = FindDouble(kv);
                                index = index < 0 ? ~index : (index + 1);
                                if (index > 0 && SeekDouble(seeker, 0, index))
                                {
                                    return true;
                                }
                            }
                            if ((this.mFlags & MASK_HASINT) != 0)
                            {
                                int index;
                                if (kv < -2147483648.000005)
                                {
                                    index = 0;
                                }
                                else if (kv >= 2147483647.000005)
                                {
                                    index = mIntData.Length;
                                }
                                else
                                {
                                    // Uses the same rule as token 13, here as an exclusive end.
                                    // With mIntData {1, 2, 3} and kv = 2, the end becomes 2 and
                                    // the entries 1 and 2 are offered.
                                    index = Array.BinarySearch(mIntData, (int)kv);
                                    index = index < 0 ? ~index : (kv < (int)kv ? index : index + 1);
                                }
                                if (index > 0 && SeekInt(seeker, 0, index))
                                {
                                    return true;
                                }
                            }

                            return false;
                    }
                }

                // Criteria with a finite set of accepted numbers try each value in turn with
                // SeekNumericMatch until one leaves the seeker stopped.
                var kvs = criteria.FiniteMatchedNumeric;
                if (kvs != null)
                {
                    foreach (var kv in kvs)
                    {
                        if (SeekNumericMatch(seeker, kv))
                        {
                            return true;
                        }
                    }
                    return false;
                }

                // Criteria with a finite set of denied numbers use SeekNumericDeny for a single
                // value. For several values, the positions of the denied values in each array are
                // gathered and the gaps between them are searched.
                kvs = criteria.FiniteDeniedNumeric;
                if (kvs != null)
                {
                    if (kvs.Length == 1)
                    {
                        return SeekNumericDeny(seeker, kvs[0]);
                    }
                    // One list collects the int positions first and, after Clear, the double
                    // positions.
                    var indices = new IntArrayList(Math.Min(4, kvs.Length));
                    if ((this.mFlags & MASK_HASINT) != 0)
                    {
                        bool needDouble = false;
                        foreach (var iter in kvs)
                        {
                            // Values outside the int range, or not integral within tolerance, are
                            // flagged for the double pass instead.
                            if (!NumberHelper.InIntRange(iter))
                            {
                                needDouble = true;
                                continue;
                            }
                            var intv = (int)iter;
                            if (iter < intv && intv > int.MinValue)
                            {
                                intv--;
                            }
                            if (!CalcMath.IsEqual(iter, intv))
                            {
                                intv++;
                                if (!CalcMath.IsEqual(iter, intv))
                                {
                                    needDouble = true;
                                    continue;
                                }
                            }
                            // A denied integer that is not stored excludes nothing and is not
                            // recorded.
                            var pos = Array.BinarySearch(this.mIntData, intv);
                            if (pos > -1)
                            {
                                indices.Add(pos);
                            }
                        }
                        if (indices.Count > 0)
                        {
                            var data = indices.DataBuffer;
                            // DataBuffer can be longer than Count, so only the first Count entries
                            // are sorted and read.
                            Array.Sort(data, 0, indices.Count);
                            var pre = this.mIntData.Length;
                            // Walks the sorted denied positions from last to first, offering the
                            // range between each one and the bound above it, end excluded, with
                            // pre holding that bound. With six ints and denied positions 1 and 4,
                            // the ranges are [5, 6), [2, 4) and finally [0, 1). A denied position
                            // directly below pre gives an empty range, so pre just moves down.
                            for (var i = indices.Count - 1; i > -1; i--)
                            {
                                var start = data[i] + 1;
                                if (start == pre)
                                {
                                    pre--;
                                    continue;
                                }
                                if (SeekInt(seeker, start, pre))
                                {
                                    return true;
                                }
                                pre = start - 1;
                            }
                            if (pre > 0 && SeekInt(seeker, 0, pre))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // None of the denied values is stored among the ints, so every int is
                            // offered.
                            if (SeekAllInt(seeker))
                            {
                                return true;
                            }
                        }
                        if (!needDouble)
                        {
                            return false;
                        }
                        indices.Clear();

                    }
                    // The double pass skips values that are integral within tolerance, records the
                    // FindDouble positions of the rest, and searches the gaps exactly as for ints.
                    foreach (var iter in kvs)
                    {
                        if (NumberHelper.InIntRange(iter))
                        {
                            var intv = (int)iter;
                            if (iter < intv && intv > int.MinValue)
                            {
                                intv--;
                            }
                            if (CalcMath.IsEqual(iter, intv) || CalcMath.IsEqual(iter, intv + 1))
                            {
                                continue;
                            }
                        }
                        var pos = FindDouble(iter);
                        if (pos > -1)
                        {
                            indices.Add(pos);
                        }
                    }
                    if (indices.Count > 0)
                    {
                        var data = indices.DataBuffer;
                        Array.Sort(data, 0, indices.Count);
                        var pre = this.mDoubleData.Length;
                        for (var i = indices.Count - 1; i > -1; i--)
                        {
                            var start = data[i] + 1;
                            if (start == pre)
                            {
                                pre--;
                                continue;
                            }
                            if (SeekDouble(seeker, start, pre))
                            {
                                return true;
                            }
                            pre = start - 1;
                        }
                        if (pre > 0 && SeekDouble(seeker, 0, pre))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // None of the denied values is stored among the doubles, so every double
                        // is offered.
                        if (SeekAllDouble(seeker))
                        {
                            return true;
                        }
                    }
                    return false;

                }

                // For general criteria, each cached number is tested with Match, largest first
                // within the int array and then within the double array, and offered by its data
                // index. The loop keeps going after a hit until the seeker stops.
                if ((this.mFlags & MASK_HASINT) != 0)
                {
                    for (var index = this.mIntData.Length - 1; index > -1; index--)
                    {
                        FormulaCalcNodeDouble kv = new FormulaCalcNodeDouble(this.mIntData[index]);
                        if (criteria.Match(kv) && seeker.GetMatchByDataIndex(mIntIndices[index]))
                        {
                            seeker.LastMatchedValue = kv;
                            if (seeker.Stop)
                            {
                                return true;
                            }
                        }
                    }
                }
                if ((this.mFlags & MASK_HASDOUBLE) != 0)
                {
                    for (var index = this.mDoubleData.Length - 1; index > -1; index--)
                    {
                        FormulaCalcNodeDouble kv = new FormulaCalcNodeDouble(this.mDoubleData[index]);
                        if (criteria.Match(kv) && seeker.GetMatchByDataIndex(mDoubleIndices[index]))
                        {
                            seeker.LastMatchedValue = kv;
                            if (seeker.Stop)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;

            }

            /// <summary>
            /// Seeks strings other than the one at position pos. A negative pos means the denied
            /// string is not stored, so all strings are offered. Otherwise [0, pos) and then the
            /// positions after pos are searched; with four strings and pos 1, these are [0, 1) and
            /// [2, 4).
            /// </summary>
            bool SeekStringDeny(CriteriaRangeCacheBuilder.MatchedSeeker seeker, int pos)
            {
                if (pos < 0)
                {
                    return SeekAllString(seeker);
                }
                if (pos > 0 && SeekString(seeker, 0, pos))
                {
                    return true;
                }
                var next = pos + 1;
                // If pos was the last string, no upper range remains.
                if (next >= this.mStringData.Length)
                {
                    return false;
                }
                return SeekString(seeker, next, mStringData.Length);
            }

            /// <summary>
            /// A half-open ranged string search like SeekInt, which records the stored string it
            /// finds as LastMatchedValue.
            /// </summary>
            bool SeekString(CriteriaRangeCacheBuilder.MatchedSeeker seeker, int start, int end)
            {
                var pos = seeker.GetMatchInSortedData(this.mStringIndices, start, end);
                if (pos > -1)
                {
                    seeker.LastMatchedValue = new FormulaCalcNodeString(this.mStringData[pos]);
                    return seeker.Stop;
                }
                else
                {
                    return false;
                }
            }
            #endregion Methods
        }
    }
}
