/*
 * Finds which cells of a cached range match a criteria and packs the result into range-data
 * wrappers. Each value type is kept as a sorted data array (mStringData, mIntData, mDoubleData)
 * with a parallel index array. A non-negative entry in an index array is one cell's data index,
 * row * mColCount + col. A negative entry -k-1 points to mShareValueIndices[k], the group of cells
 * that share that value. Lookups binary-search the sorted data, expand shared groups and merge
 * sorted index arrays; the wrapper builders then pick an empty, single-cell, index-list or
 * start/end run form. CriteriaRangeCacheEmpty answers queries for a range holding one value, and
 * CriteriaRangeCacheCombined stacks caches by rows and walks them for the first match.
 */
using System;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal partial class CriteriaRangeCacheBuilder
    {
        private partial class CriteriaRangeCacheSingle : CriteriaRangeCache
        {
            /// <summary>
            /// Tests each element of arr against the criteria and reports either one uniform result
            /// or the explicit matches. While every element so far agrees with element 0, nothing
            /// is collected; at the first disagreement it switches to explicit mode and adds
            /// indices[i] for each match. It returns null when the collector received indices,
            /// otherwise the shared boolean node for the common result. Example: matches T,T,F,T
            /// add indices[0] and indices[1] at i=2, then indices[3], and return null; all-false
            /// adds nothing and returns the false node.
            /// </summary>
            private IFormulaCalcNode AddNumeric(IndicesCollector collector, Criteria criteria,
                IFormulaArray1DWrapper arr, int[] indices)
            {
                // The first element's result is the reference that every later element is compared
                // against until the results diverge.
                bool matchedFirst = criteria.Match(arr.ToCalcNode(0));
                bool hasOther = false;
                int len = arr.Length;
                for (int i = 1; i < len; i++)
                {
                    // Once results have diverged, each matching element is added on its own.
                    if (hasOther)
                    {
                        if (criteria.Match(arr.ToCalcNode(i)))
                        {
                            collector.Add(indices[i]);
                        }
                    }
                    else if (criteria.Match(arr.ToCalcNode(i)))
                    {
                        // A match after a non-matching first element is the first divergence; all
                        // earlier elements failed, so only this one is added.
                        if (!matchedFirst)
                        {
                            hasOther = true;
                            collector.Add(indices[i]);
                        }
                    }
                    else if (matchedFirst)
                    {
                        // A non-match after a matching first element means elements 0..i-1 all
                        // matched, so they are added in one pass before switching to explicit
                        // mode.
                        hasOther = true;
                        for (int j = 0; j < i; j++)
                        {
                            collector.Add(indices[j]);
                        }
                    }
                }
                return hasOther ? null : FormulaNodeBoolean.GetInstance(matchedFirst);
            }

            /// <summary>
            /// Adds every cached string entry except the one at idx, where idx is an
            /// Array.BinarySearch result on mStringData. A negative idx means the denied key is
            /// absent, so all entries qualify. AddSortedData ranges end exclusive, as the Length
            /// arguments show; for 5 entries and idx 2, entries 0–1 and 3–4 are added.
            /// </summary>
            private void AddStringDeny(IndicesCollector collector, int idx)
            {
                if (idx < 0)
                {
                    collector.AddSortedData(mStringIndices);
                }
                else if (idx > 0)
                {
                    collector.AddSortedData(mStringIndices, 0, idx);
                    idx++;
                    if (idx < mStringIndices.Length)
                    {
                        collector.AddSortedData(mStringIndices, idx, mStringIndices.Length);
                    }
                }
                else
                {
                    // With idx 0, only the tail after the first entry remains, and that tail is
                    // empty when just one string is cached.
                    idx++;
                    if (idx < mStringIndices.Length)
                    {
                        collector.AddSortedData(mStringIndices, idx, mStringIndices.Length);
                    }
                }
            }

            /// <summary>
            /// Collects the indices of cached string entries the criteria accepts, using the sort
            /// order of mStringData wherever it can. A plain string key with a handled TokenId uses
            /// binary search; finite accepted or denied string lists use per-string lookups.
            /// Anything else falls back to a full scan with Match. Keys are upper-cased before
            /// searching when ApplicableForCaseInSensitive holds.
            /// </summary>
            private void AddString(IndicesCollector collector, Criteria criteria, FormulaCalcRelInfo relInfo)
            {
                if (criteria.KeyType == FormulaNodeType.String)
                {
                    CriteriaString criteriaString = (CriteriaString)criteria;
                    // A regex key cannot use the sort order, so each entry is tested in turn.
                    if (criteriaString.Matcher.IsRegex)
                    {
                        for (int i = 0; i < mStringData.Length; i++)
                        {
                            if (criteriaString.Match(mStringData[i]))
                            {
                                collector.Add(mStringIndices[i]);
                            }
                        }
                        return;
                    }

                    // On a miss, BinarySearch returns the bitwise complement of the insertion
                    // point, which the branches below turn back with -idx - 1; for data A, C, E
                    // and key D it returns -3, which gives 2.
                    int idx = Array.BinarySearch(
                        mStringData,
                        ApplicableForCaseInSensitive ? criteriaString.Matcher.Key.ToUpper() : criteriaString.Matcher.Key
                    );

                    switch (criteria.TokenId)
                    {
                        // Adds only the exact entry, if it was found.
                        case 11:
                            if (idx > -1)
                            {
                                collector.Add(mStringIndices[idx]);
                            }
                            return;

                        // Adds all entries except an exact match.
                        case 14:
                            AddStringDeny(collector, idx);
                            return;

                        // Adds the entries that sort strictly after the key: starting past the
                        // match when found, or at the insertion point otherwise. Key C in A, C, E
                        // starts at 2, so only E is added.
                        case 13:
                            //Plus 1 to skip this one, the essential values are larger.
                            idx = idx < 0 ? (-idx - 1) : (idx + 1);
                            //The essential values are larger than this one.
                            if (idx < mStringData.Length)
                            {
                                collector.AddSortedData(mStringIndices, idx, mStringIndices.Length);
                            }
                            return;

                        // Adds the key and every entry that sorts after it; a found idx is kept as
                        // it is, so the match itself is included.
                        case 12:
                            if (idx < 0)
                            {
                                idx = -idx - 1;
                            }
                            //The essential values are larger than this one.
                            if (idx < mStringData.Length)
                            {
                                collector.AddSortedData(mStringIndices, idx, mStringIndices.Length);
                            }
                            return;

                        // Adds the entries that sort strictly before the key, [0, idx), whether
                        // idx is the match or the insertion point.
                        case 9:
                            if (idx < 0)
                            {
                                idx = -idx - 1;
                                //The essential values are smaller than this one.
                            }
                            if (idx > 0)
                            {
                                collector.AddSortedData(mStringIndices, 0, idx);
                            }
                            return;

                        // Adds the entries up to and including the key: the exclusive end moves
                        // one past a match, or stays at the insertion point.
                        case 10:
                            //Plus 1 to skip this one, the essential values are smaller.
                            idx = idx < 0 ? (-idx - 1) : (idx + 1);
                            //The essential values are smaller than this one.
                            if (idx > 0)
                            {
                                collector.AddSortedData(mStringIndices, 0, idx);
                            }
                            return;
                    }
                }

                // Reached for non-string keys and for string keys whose TokenId has no case above.
                // When the criteria accepts a finite list of strings, each one is looked up
                // exactly and only the hits are added.
                string[] arr = criteria.FiniteMatchedString;
                bool applicableForCaseInSensitive = ApplicableForCaseInSensitive;
                if (arr != null)
                {
                    foreach (string s in arr)
                    {
                        int idx = Array.BinarySearch(mStringData,
                            applicableForCaseInSensitive ? s.ToUpper() : s);
                        if (idx > -1)
                        {
                            collector.Add(mStringIndices[idx]);
                        }
                    }
                    return;
                }

                // For a finite denied list, everything is added except the entries equal to a
                // denied string.
                arr = criteria.FiniteDeniedString;
                if (arr != null)
                {
                    // A single denied string reduces to AddStringDeny on its search result.
                    if (arr.Length == 1)
                    {
                        AddStringDeny(collector,
                            Array.BinarySearch(mStringData,
                                applicableForCaseInSensitive ? arr[0].ToUpper() : arr[0]));
                    }
                    else
                    {
                        //Have to sort to avoid repeating filling.
                        IntArrayList essential = new IntArrayList(Math.Min(4, arr.Length));
                        foreach (string s in arr)
                        {
                            int idx = Array.BinarySearch(mStringData,
                                applicableForCaseInSensitive ? s.ToUpper() : s);
                            if (idx > -1)
                            {
                                essential.Add(idx);
                            }
                        }

                        // Walks the sorted denied positions from the highest down and adds the gap
                        // above each one; e is the exclusive end of the gap still open. Example:
                        // with 6 entries and denied positions 1 and 4, it adds [5,6), then [2,4),
                        // then [0,1) after the loop.
                        if (essential.Count > 0)
                        {
                            int[] a = essential.DataBuffer;
                            Array.Sort(a, 0, essential.Count);
                            int e = mStringData.Length;
                            for (int i = essential.Count - 1; i > -1; i--)
                            {
                                int start = a[i] + 1;
                                // A denied position right below e leaves an empty gap, so e just
                                // steps down past it.
                                if (start == e)
                                {
                                    e--;
                                    continue;
                                }

                                collector.AddSortedData(mStringIndices, start, e);

                                // start - 1 is the denied position itself, which becomes the
                                // exclusive end of the next gap down.
                                e = start - 1;
                            }

                            if (e > 0)
                            {
                                collector.AddSortedData(mStringIndices, 0, e);
                            }
                        }
                        else
                        {
                            // None of the denied strings is cached, so every entry qualifies.
                            collector.AddSortedData(mStringIndices);
                        }
                    }
                    return;
                }

                // Any other criteria is tested against each cached string wrapped as a string
                // node.
                for (int i = 0; i < mStringData.Length; i++)
                {
                    if (criteria.Match(new FormulaCalcNodeString(mStringData[i])))
                    {
                        collector.Add(mStringIndices[i]);
                    }
                }
            }


            /// <summary>
            /// Returns the sorted data indices of every cached string that cs matches, expanding
            /// negative entries into their shared groups, or null when nothing matches.
            /// </summary>
            private int[] GetMatchedIndices(CriteriaString cs)
            {
                IntArrayList list = new IntArrayList(Math.Min(16, mStringData.Length));
                for (int i = 0; i < mStringData.Length; i++)
                {
                    if (cs.Match(mStringData[i]))
                    {
                        if (mStringIndices[i] < 0)
                        {
                            list.Add(mShareValueIndices[-mStringIndices[i] - 1]);
                        }
                        else
                        {
                            list.Add(mStringIndices[i]);
                        }
                    }
                }
                if (list.Count == 0)
                {
                    return null;
                }

                // The sort is needed because single indices and shared groups arrive in string
                // order, not in data-index order.
                int[] arr = list.ToArray(false);
                Array.Sort(arr);
                return arr;
            }

            /// <summary>
            /// Returns the data indices of cells holding exactly kv, or null when kv is absent; kv
            /// is searched as given, with no case folding. A shared group comes back as the array
            /// held in mShareValueIndices, so callers must not modify it; a single cell comes back
            /// as a new one-element array.
            /// </summary>
            private int[] GetEqualStringIndices(string kv)
            {
                int idx = Array.BinarySearch(mStringData, kv);
                if (idx < 0)
                {
                    return null;
                }

                int ii = mStringIndices[idx];
                if (ii < 0)
                {
                    return mShareValueIndices[-ii - 1];
                }

                return new int[] { ii };
            }

            /// <summary>
            /// Same lookup as GetEqualStringIndices, over mIntData and mIntIndices.
            /// </summary>
            private int[] GetEqualIntIndices(int kv)
            {
                int idx = Array.BinarySearch(mIntData, kv);
                if (idx < 0)
                {
                    return null;
                }

                int ii = mIntIndices[idx];
                if (ii < 0)
                {
                    return mShareValueIndices[-ii - 1];
                }

                return new int[] { ii };
            }

            /// <summary>
            /// Like the integer lookup, but a miss can still find a stored value that
            /// CalcMath.IsEqual treats as equal to kv. The neighbour below the insertion point is
            /// checked first, then the one at it.
            /// </summary>
            private int[] GetEqualDoubleIndices(double kv)
            {
                int idx = Array.BinarySearch(mDoubleData, kv);
                if (idx < 0)
                {
                    // Example: for data 1.0, 2.0 and a kv just above 2.0, the insertion point is
                    // 2, so entry 1 is checked and used if IsEqual accepts it.
                    idx = -idx - 1;
                    if (idx > 0 && CalcMath.IsEqual(kv, mDoubleData[idx - 1]))
                    {
                        idx--;
                    }
                    else if (idx == mDoubleData.Length || !CalcMath.IsEqual(kv, mDoubleData[idx]))
                    {
                        return null;
                    }
                }

                int ii = mDoubleIndices[idx];
                if (ii < 0)
                {
                    return mShareValueIndices[-ii - 1];
                }

                return new int[] { ii };
            }

            /// <summary>
            /// Gathers the data indices for index-array entries pos through the end, expanding
            /// shared groups and sorting them, or returns null when pos is past the end.
            /// </summary>
            private int[] GetIndicesFrom(int[] indices, int pos)
            {
                if (pos >= indices.Length)
                {
                    return null;
                }

                // A single remaining entry needs no sort, and a shared group is returned as
                // stored.
                if (pos == indices.Length - 1)
                {
                    if (indices[pos] < 0)
                    {
                        return mShareValueIndices[-indices[pos] - 1];
                    }

                    return new int[] { indices[pos] };
                }

                IntArrayList list = new IntArrayList(Math.Max(indices.Length - pos, 8));
                while (pos < indices.Length)
                {
                    if (indices[pos] < 0)
                    {
                        list.Add(mShareValueIndices[-indices[pos] - 1]);
                    }
                    else
                    {
                        list.Add(indices[pos]);
                    }
                    pos++;
                }
                int[] arr = list.ToArray(false);
                Array.Sort(arr);
                return arr;
            }

            /// <summary>
            /// Counterpart of GetIndicesFrom for entries 0..pos-1; pos 0 gives null and pos 1 skips
            /// the sort.
            /// </summary>
            private int[] GetIndicesTo(int[] indices, int pos)
            {
                if (pos == 0)
                {
                    return null;
                }

                if (pos == 1)
                {
                    if (indices[0] < 0)
                    {
                        return mShareValueIndices[-indices[0] - 1];
                    }

                    return new int[] { indices[0] };
                }

                IntArrayList list = new IntArrayList(Math.Max(pos, 8));
                for (int i = 0; i < pos; i++)
                {
                    if (indices[i] < 0)
                    {
                        list.Add(mShareValueIndices[-indices[i] - 1]);
                    }
                    else
                    {
                        list.Add(indices[i]);
                    }
                }
                int[] arr = list.ToArray(false);
                Array.Sort(arr);
                return arr;
            }

            /// <summary>
            /// Merges the first count entries of indices, which are sorted data indices of matched
            /// cells, with the cached runs of default-valued cells in mConstsIndices. The result is
            /// one run list with exclusive ends; the runs carry value and every other cell carries
            /// defaultValue. Adjacent runs are joined, and the merge treats both inputs as sorted
            /// and disjoint. Without default runs, it wraps the matched indices directly.
            /// </summary>
            private IRangeDataWrapperFormulaNode CombineWithDefault(
                int[] indices,
                int count,
                int rowOffset,
                int colOffset,
                int rowCount,
                int colCount,
                IFormulaCalcNode value,
                IFormulaCalcNode defaultValue
                )
            {
                int[] arrS = mConstsIndices[INDEX_DEFAULT_START];
                if (arrS == null)
                {
                    // Entries past count are dropped so the index wrapper sees only the matched
                    // cells.
                    if (count < indices.Length)
                    {
                        int[] arrT = new int[count];
                        Array.Copy(indices, 0, arrT, 0, count);
                        indices = arrT;
                    }
                    return GetWrapperOfIndices(rowOffset, colOffset, rowCount, colCount, indices, value, defaultValue);
                }
                int[] arrE = mConstsIndices[INDEX_DEFAULT_END];
                // Output run starts and ends, sized for the default runs plus a few matched runs
                // and grown on demand.
                int[] arrSN = new int[arrS.Length + Math.Min(count, 16)];
                int[] arrEN = new int[arrSN.Length];
                // ii walks the matched indices, idx the default runs, and j the output run being
                // built.
                int ii = 0;
                int idx = 0;
                int j = -1;
                //Original value.
                int v = indices[0];
                //Empty value.
                int e = arrS[0];
                //The lastest end.
                int t = -1;
                // Each pass either extends the open run or closes it and opens a new run at
                // whichever comes first: the matched index v or the default run starting at e; t
                // is the open run's exclusive end. Example: indices 2,3,7 with default runs [4,6)
                // and [10,12) give [2,6), [7,8) and, after the loop, [10,12).
                while (true)
                {
                    // v directly follows the open run, so it extends that run.
                    if (v == t)
                    {
                        t++;
                        ii++;
                        if (ii < count)
                        {
                            v = indices[ii];
                            continue;
                        }
                        break;
                    }

                    // The next default run starts where the open run ends, so the run absorbs it,
                    // and the current v may then extend it further.
                    if (e == t)
                    {
                        //Simply move t to the end.
                        t = arrE[idx];
                        idx++;
                        e = idx < arrS.Length ? arrS[idx] : -1;
                        if (v == t)
                        {
                            t++;
                            ii++;
                            if (ii < count)
                            {
                                v = indices[ii];
                                continue;
                            }
                            break;
                        }
                        // v does not follow, so the merged run is closed at the default run's end.
                        arrEN[j] = t;
                    }
                    else if (t > -1)
                    {
                        // Closes the open run; t is -1 only before the first run has been opened.
                        arrEN[j] = t;
                    }

                    j++;

                    // Growth adds at most j slots, bounded by the matched indices and default runs
                    // still to place.
                    if (j == arrSN.Length)
                    {
                        int[] arrTS = new int[j + Math.Min(count - ii + arrS.Length - idx, j)];
                        Array.Copy(arrSN, 0, arrTS, 0, j);
                        arrSN = arrTS;
                        arrTS = new int[arrTS.Length];
                        Array.Copy(arrEN, 0, arrTS, 0, j);
                        arrEN = arrTS;
                    }

                    // v sits just before the next default run, so one run spans from v through
                    // that run's end.
                    if (v == e - 1)
                    {

                        arrSN[j] = v;
                        //Simply move t to the end.
                        t = arrE[idx];
                        idx++;
                        e = idx < arrS.Length ? arrS[idx] : -1;

                        ii++;
                        if (ii < count)
                        {
                            v = indices[ii];
                            continue;
                        }
                        break;
                    }

                    // v comes before the next default run, or none remain, so v opens a one-cell
                    // run.
                    if (v < e || e < 0)
                    {
                        arrSN[j] = v;
                        t = v + 1;


                        ii++;
                        if (ii < count)
                        {
                            v = indices[ii];
                            continue;
                        }
                        break;
                    }
                    // The default run comes first; it opens the run, and v is reconsidered on the
                    // next pass.
                    arrSN[j] = e;
                    //Simply move t to the end.
                    t = arrE[idx];
                    idx++;
                    e = idx < arrS.Length ? arrS[idx] : -1;
                }

                // Closes the last open run, joining it with the next default run when that run
                // starts exactly at t.
                if (t > -1)
                {
                    if (e > -1)
                    {
                        if (t < e)
                        {
                            arrEN[j] = t;
                        }
                        else
                        {
                            arrEN[j] = arrE[idx];
                            idx++;
                        }
                    }
                    else
                    {
                        arrEN[j] = t;
                    }
                    j++;
                }

                // Resizes to the runs written plus the default runs not yet consumed, which are
                // then copied over unchanged.
                if (arrEN.Length != j + arrS.Length - idx)
                {
                    int[] arrT = new int[j + arrS.Length - idx];
                    Array.Copy(arrSN, 0, arrT, 0, j);
                    arrSN = arrT;
                    arrT = new int[j + arrS.Length - idx];
                    Array.Copy(arrEN, 0, arrT, 0, j);
                    arrEN = arrT;
                }

                if (idx < arrS.Length)
                {
                    Array.Copy(arrS, idx, arrSN, j, arrS.Length - idx);
                    Array.Copy(arrE, idx, arrEN, j, arrS.Length - idx);
                }

                return GetWrapperOfFragment(rowOffset, colOffset, rowCount, colCount, arrSN, arrEN, value, defaultValue);
            }

            /// <summary>
            /// Adds one data index to the sorted array exist, where a negative dataIndex stands for
            /// its whole shared group. exist is returned unchanged when it already holds the index;
            /// otherwise a new array is built. Example: exist 2,5,9 and index 6 give insertion
            /// point 2 and the result 2,5,6,9.
            /// </summary>
            private int[] CombineDataIndex(int[] exist, int dataIndex)
            {
                // With nothing existing, a shared group is returned as stored and a single index
                // as a new array.
                if (exist == null)
                {
                    if (dataIndex < 0)
                    {
                        return mShareValueIndices[-dataIndex - 1];
                    }
                    return new int[] { dataIndex };
                }

                if (dataIndex < 0)
                {
                    return CombineIndices(exist, mShareValueIndices[-dataIndex - 1]);
                }

                int idxe = Array.BinarySearch(exist, dataIndex);
                if (idxe > -1)
                {
                    return exist;
                }

                idxe = -idxe - 1;
                int[] result = new int[exist.Length + 1];
                if (idxe > 0)
                {
                    Array.Copy(exist, 0, result, 0, idxe);
                }
                result[idxe] = dataIndex;
                if (idxe < exist.Length)
                {
                    Array.Copy(exist, idxe, result, idxe + 1, exist.Length - idxe);
                }
                return result;
            }

            /// <summary>
            /// Merges every entry of dataIndices into exist.
            /// </summary>
            private int[] CombineDataIndices(int[] exist, int[] dataIndices)
            {
                return CombineDataIndices(exist, dataIndices, 0, dataIndices.Length);
            }

            /// <summary>
            /// Expands the entries from..end-1, shared groups included, sorts them and merges them
            /// into exist. A single entry goes through CombineDataIndex, which skips an index
            /// already present.
            /// </summary>
            private int[] CombineDataIndices(int[] exist, int[] dataIndices, int from, int end)
            {
                if (end - from == 1)
                {
                    return CombineDataIndex(exist, dataIndices[from]);
                }

                IntArrayList list = new IntArrayList(Math.Max(end - from, 8));
                while (from < end)
                {
                    if (dataIndices[from] < 0)
                    {
                        list.Add(mShareValueIndices[-dataIndices[from] - 1]);
                    }
                    else
                    {
                        list.Add(dataIndices[from]);
                    }
                    from++;
                }
                // DataBuffer can be longer than Count, so only the first Count slots are sorted
                // and merged.
                int[] arr = list.DataBuffer;
                Array.Sort(arr, 0, list.Count);

                return CombineIndices(exist, arr, 0, list.Count);
            }

            private int[] CombineIndices(int[] exist, int[] toAppend)
            {
                return CombineIndices(exist, toAppend, 0, toAppend.Length);
            }

            /// <summary>
            /// Merges two ascending arrays into a new one. A value present in both is written
            /// twice, because ties take the toAppend value first and the exist value after it. A
            /// null exist returns toAppend itself when the whole array is requested, otherwise a
            /// copy of the slice.
            /// </summary>
            private int[] CombineIndices(int[] exist, int[] toAppend, int from, int end)
            {
                if (exist == null)
                {
                    if (from == 0 && end == toAppend.Length)
                    {
                        return toAppend;
                    }
                    int[] arr = new int[end - from];
                    Array.Copy(toAppend, from, arr, 0, end - from);
                    return arr;
                }

                int v1 = exist[0];
                int v2 = toAppend[from];
                int idx1 = 0;
                int idx2 = 0;
                int[] result = new int[exist.Length + end - from];
                while (true)
                {
                    // Takes from exist while its value is smaller; once exist runs out, the rest
                    // of toAppend is copied in.
                    if (v1 < v2)
                    {
                        result[idx1 + idx2] = v1;
                        idx1++;
                        if (idx1 < exist.Length)
                        {
                            v1 = exist[idx1];
                            continue;
                        }

                        Array.Copy(toAppend, idx2, result, idx1 + idx2, end - idx2);
                        return result;
                    }

                    result[idx1 + idx2] = v2;
                    idx2++;

                    if (idx2 < end)
                    {
                        v2 = toAppend[idx2];
                    }
                    else
                    {
                        Array.Copy(exist, idx1, result, idx1 + idx2, exist.Length - idx1);
                        return result;
                    }
                }

            }


            /// <summary>
            /// Builds the wrapper for the case with no explicit matches. Without cached default
            /// runs, every cell gets defaultValue; otherwise the default runs carry value and the
            /// rest carry defaultValue.
            /// </summary>
            private IRangeDataWrapperFormulaNode GetWrapperOfDefault(
                int rowOffset,
                int colOffset,
                int rowCount,
                int colCount,
                IFormulaCalcNode value,
                IFormulaCalcNode defaultValue)
            {
                if (mConstsIndices == null || mConstsIndices[INDEX_DEFAULT_START] == null)
                {
                    return new RangeDataWrapperEmpty(
                        defaultValue,
                        RefMode.Value,
                        FormulaNodeType.Function,
                        rowCount,
                        colCount);
                }
                return GetWrapperOfFragment(
                    rowOffset,
                    colOffset,
                    rowCount,
                    colCount,
                    mConstsIndices[INDEX_DEFAULT_START],
                    mConstsIndices[INDEX_DEFAULT_END],
                    value,
                    defaultValue);
            }

            /// <summary>
            /// Picks the run wrapper by the shape of the whole cached range, mRowCount by
            /// mColCount. A single row or column uses the 1D builder along that axis with the
            /// matching offset and count; anything else uses the 2D fragment wrapper. Run positions
            /// are data indices of the full range.
            /// </summary>
            private IRangeDataWrapperFormulaNode GetWrapperOfFragment(
                int rowOffset,
                int colOffset,
                int rowCount,
                int colCount,
                int[] arrS,
                int[] arrE,
                IFormulaCalcNode value,
                IFormulaCalcNode defaultValue
                )
            {
                if (mRowCount == 1)
                {
                    return BuildFragment1D(arrS, arrE, colOffset, colCount, false, value, defaultValue);
                }

                if (mColCount == 1)
                {
                    return BuildFragment1D(arrS, arrE, rowOffset, rowCount, true, value, defaultValue);
                }

                return new RangeDataWrapperFragments2D(
                    RefMode.Value, FormulaNodeType.Function, defaultValue, value,
                    arrS, arrE,
                    mRowCount, mColCount,
                    rowOffset, colOffset, rowCount, colCount,
                    -1, -1, false
                    );
            }

            /// <summary>
            /// Builds a 1D run wrapper for the window of totalCount cells that starts at
            /// dataIndexOffset. initData supplies the first and last run touching the window, the
            /// first covered offset s and the last covered offset. When the runs cover most of the
            /// window, they are inverted: the gaps become runs carrying defaultValue and value
            /// becomes the fill, which keeps the run list short.
            /// </summary>
            private IRangeDataWrapperFormulaNode BuildFragment1D(
                int[] arrS, int[] arrE,
                int dataIndexOffset, int totalCount,
                bool vertical,
                IFormulaCalcNode value, IFormulaCalcNode defaultValue
                )
            {
                int[] initData = RangeDataWrapperFragments1D.GetInitData(arrS, arrE, dataIndexOffset, totalCount);
                int countRes = initData[3];
                // No run touches the window, so it is all defaultValue.
                if (countRes < 0)
                {
                    return new RangeDataWrapperEmpty(
                        defaultValue, RefMode.Value, FormulaNodeType.Function,
                        vertical ? totalCount : 1, vertical ? 1 : totalCount);
                }
                int idx1 = initData[0];
                int idx2 = initData[1] - 1;
                int s = initData[2];
                // e is the window-relative exclusive end of the covered part.
                int e = countRes + 1;
                // A single run covers [s, e) of the window.
                if (idx1 == idx2)
                {
                    if (s == 0)
                    {
                        // The run covers the whole window, so one value fills it.
                        if (e == totalCount)
                        {
                            return new RangeDataWrapperEmpty(
                                value, RefMode.Value, FormulaNodeType.Function,
                                vertical ? totalCount : 1, vertical ? 1 : totalCount);
                        }
                        // More than half is covered from the start, so the tail gap is stored
                        // instead. Example: totalCount 10 and run [0,7) become the reversed run
                        // [7,10).
                        if (e << 1 > totalCount)
                        {
                            return BuildReversedFragment1D(
                                new int[] { e }, new int[] { totalCount },
                                0, totalCount, vertical, initData, value, defaultValue);
                        }
                    }
                    else if (e == totalCount)
                    {
                        // Covered to the end, and the leading gap [0, s) is small: s 3 of 10 gives
                        // 8 < 10 and one reversed run [0,3).
                        if (s + s + 2 < totalCount)
                        {
                            return BuildReversedFragment1D(
                                new int[1], new int[] { s }, 0, totalCount, vertical, initData, value, defaultValue);
                        }
                    }
                    else if ((e - s << 2) > (totalCount << 1) + totalCount)
                    {
                        return BuildReversedFragment1D(
                            new int[] { 0, e }, new int[] { s, totalCount },
                            0, totalCount, vertical, initData, value, defaultValue);
                    }
                }
                else
                {
                    // encCount counts the covered cells inside the window. The first run is
                    // clipped at the window start when s is 0, and the last run at the window end
                    // when e reaches totalCount.
                    int encCount = 0;
                    if (s == 0)
                    {
                        encCount += arrE[idx1] - dataIndexOffset;
                    }
                    else
                    {
                        encCount += arrE[idx1] - arrS[idx1];
                    }
                    if (e == totalCount)
                    {
                        encCount += dataIndexOffset + totalCount - arrS[idx2];
                    }
                    else
                    {
                        encCount += arrE[idx2] - arrS[idx2];
                    }
                    if (idx1 + 1 < idx2)
                    {
                        for (int i = idx1 + 1; i < idx2; i++)
                        {
                            encCount += arrE[i] - arrS[i];
                        }
                    }

                    // Both ends of the window are covered, so the gaps are exactly the spaces
                    // between runs; reversal is used once more than half is covered.
                    if ((s == 0 && e == totalCount))
                    {
                        //Covered.
                        if (encCount << 1 > totalCount)
                        {
                            // Two runs with one cell between them become a single isolated cell
                            // carrying defaultValue, positioned relative to the window.
                            if (idx2 - idx1 == 1 && arrE[idx1] + 1 == arrS[idx2])
                            {
                                if (vertical)
                                {
                                    return new RangeDataWrapperIsolated(
                                        RefMode.Value, FormulaNodeType.Function, defaultValue, value,
                                        totalCount, 1, arrE[idx1] - dataIndexOffset, 0);
                                }
                                return new RangeDataWrapperIsolated(
                                    RefMode.Value, FormulaNodeType.Function, defaultValue, value,
                                    1, totalCount, 0, arrE[idx1] - dataIndexOffset);
                            }
                            // Gap i runs from the end of run idx1+i to the start of the run after
                            // it.
                            int[] arrSE = new int[idx2 - idx1];
                            int[] arrEE = new int[arrSE.Length];
                            for (int i = arrSE.Length - 1; i > -1; i--)
                            {
                                arrSE[i] = arrE[i + idx1];
                                arrEE[i] = arrS[i + idx1 + 1];
                            }

                            return BuildReversedFragment1D(
                                arrSE, arrEE, dataIndexOffset, totalCount,
                                vertical, initData, value, defaultValue);
                        }
                    }
                    else if ((encCount << 2) > (totalCount << 1) + totalCount)
                    {
                        // Over three quarters is covered with at least one edge uncovered. The
                        // gaps include the leading part [dataIndexOffset, arrS[idx1]) when s > 0
                        // and the trailing part [arrE[idx2], window end) when e < totalCount, plus
                        // the spaces between runs.
                        int[] arrSE, arrEE;
                        if (s > 0)
                        {
                            if (e < totalCount)
                            {
                                arrSE = new int[idx2 - idx1 + 2];
                                arrEE = new int[arrSE.Length];
                                arrSE[arrSE.Length - 1] = arrE[idx2];
                                arrEE[arrEE.Length - 1] = dataIndexOffset + totalCount;
                                for (int i = arrSE.Length - 2; i > 0; i--)
                                {
                                    arrSE[i] = arrE[i + idx1 - 1];
                                    arrEE[i] = arrS[i + idx1];
                                }
                            }
                            else
                            {
                                arrSE = new int[idx2 - idx1 + 1];
                                arrEE = new int[arrSE.Length];
                                for (int i = arrSE.Length - 1; i > 0; i--)
                                {
                                    arrSE[i] = arrE[i + idx1 - 1];
                                    arrEE[i] = arrS[i + idx1];
                                }
                            }
                            arrSE[0] = dataIndexOffset;
                            arrEE[0] = arrS[idx1];
                        }
                        else
                        {
                            arrSE = new int[idx2 - idx1 + 1];
                            arrEE = new int[arrSE.Length];
                            //Because the original start is 0.

                            arrSE[arrSE.Length - 1] = arrE[idx2];
                            arrEE[arrEE.Length - 1] = dataIndexOffset + totalCount;
                            for (int i = arrSE.Length - 2; i > -1; i--)
                            {
                                arrSE[i] = arrE[i + idx1];
                                arrEE[i] = arrS[i + idx1 + 1];
                            }
                        }
                        return BuildReversedFragment1D(
                                arrSE, arrEE, dataIndexOffset, totalCount,
                                vertical, initData, value, defaultValue);
                    }
                }
                // The runs are used as they are: value on the runs, defaultValue elsewhere.
                return new RangeDataWrapperFragments1D(
                    RefMode.Value, FormulaNodeType.Function, defaultValue, value, arrS, arrE,
                    dataIndexOffset, totalCount, vertical, -1, false, initData);
            }

            /// <summary>
            /// Wraps gap runs with value and defaultValue swapped in the constructor, so the given
            /// runs carry defaultValue. initData is overwritten to describe the new runs: all run
            /// indices, the first start and the last covered position relative to dataIndexOffset.
            /// This is the same layout BuildFragment1D reads.
            /// </summary>
            private IRangeDataWrapperFormulaNode BuildReversedFragment1D(
                int[] arrS, int[] arrE,
                int dataIndexOffset, int totalCount,
                bool vertical,
                int[] initData,
                IFormulaCalcNode value, IFormulaCalcNode defaultValue
                )
            {
                initData[0] = 0;
                initData[1] = arrS.Length;
                initData[2] = arrS[0] - dataIndexOffset;
                initData[3] = arrE[arrE.Length - 1] - dataIndexOffset - 1;
                return new RangeDataWrapperFragments1D(
                    RefMode.Value, FormulaNodeType.Function, value, defaultValue, arrS, arrE,
                    dataIndexOffset, totalCount, vertical, -1, false, initData);
            }

            /// <summary>
            /// Wraps sorted data indices. Null gives all defaultValue, one index gives an isolated
            /// cell carrying value, and more give a 1D or 2D index list chosen by the shape of the
            /// whole cached range. A single index maps back to the window as row sv / mColCount -
            /// rowOffset and column sv % mColCount - colOffset; mColCount 4, sv 9 and rowOffset 1
            /// give row 1, column 1.
            /// </summary>
            private IRangeDataWrapperFormulaNode GetWrapperOfIndices(
                int rowOffset,
                int colOffset,
                int rowCount,
                int colCount,
                int[] arr,
                IFormulaCalcNode value,
                IFormulaCalcNode defaultValue)
            {
                if (arr == null)
                {
                    return new RangeDataWrapperEmpty(
                        defaultValue,
                        RefMode.Value,
                        FormulaNodeType.Function,
                        rowCount,
                        colCount);
                }
                if (arr.Length == 1)
                {
                    int sv = arr[0];
                    return new RangeDataWrapperIsolated(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        value, defaultValue,
                        rowCount, colCount,
                        sv / mColCount - rowOffset, sv % mColCount - colOffset,
                        0, 0,
                        false, false, false);
                }
                if (mRowCount == 1)
                {
                    return new RangeDataWrapperDataIndices1D(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        defaultValue, value,
                        arr, false, colOffset, colCount, -1, false);
                }
                if (mColCount == 1)
                {
                    return new RangeDataWrapperDataIndices1D(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        defaultValue, value,
                        arr, true, rowOffset, rowCount, -1, false);
                }
                return new RangeDataWrapperDataIndices2D(
                    RefMode.Value, FormulaNodeType.Function,
                    defaultValue, value, arr,
                    mRowCount, mColCount,
                    rowOffset, colOffset, rowCount, colCount,
                    -1, -1, false);
            }

            /// <summary>
            /// Same as the other overload, but the empty and single-entry cases are decided on
            /// count rather than on arr.Length.
            /// </summary>
            private IRangeDataWrapperFormulaNode GetWrapperOfIndices(
                int rowOffset,
                int colOffset,
                int rowCount,
                int colCount,
                int[] arr,
                int count,
                IFormulaCalcNode value,
                IFormulaCalcNode defaultValue)
            {
                if (count < 1)
                {
                    return new RangeDataWrapperEmpty(
                        defaultValue,
                        RefMode.Value,
                        FormulaNodeType.Function,
                        rowCount,
                        colCount);
                }
                if (count == 1)
                {
                    int sv = arr[0];
                    return new RangeDataWrapperIsolated(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        value, defaultValue,
                        rowCount, colCount,
                        sv / mColCount - rowOffset, sv % mColCount - colOffset,
                        0, 0,
                        false, false, false);
                }
                if (mRowCount == 1)
                {
                    return new RangeDataWrapperDataIndices1D(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        defaultValue, value,
                        arr, false, colOffset, colCount, -1, false);
                }
                if (mColCount == 1)
                {
                    return new RangeDataWrapperDataIndices1D(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        defaultValue, value,
                        arr, true, rowOffset, rowCount, -1, false);
                }
                return new RangeDataWrapperDataIndices2D(
                    RefMode.Value, FormulaNodeType.Function,
                    defaultValue, value, arr,
                    mRowCount, mColCount,
                    rowOffset, colOffset, rowCount, colCount,
                    -1, -1, false);
            }
        }

        /// <summary>
        /// Cache for a range in which every cell holds the single value mDefault, so each query
        /// reduces to testing that value once.
        /// </summary>
        private class CriteriaRangeCacheEmpty : CriteriaRangeCache
        {
            private readonly int mRowCount;
            private readonly IFormulaCalcNode mDefault;

            internal CriteriaRangeCacheEmpty(IFormulaCalcNode dvn, int rowCount,
                int supbookIndex, int sheetIndex, CellArea rangeArea, int applicableFlag)
                : base(supbookIndex, sheetIndex, rangeArea, applicableFlag)
            {
                mDefault = dvn;
                mRowCount = rowCount;
            }

            internal override int RowCount
            {
                get
                {
                    return mRowCount;
                }
            }

            internal override IRangeDataWrapperFormulaNode GetFirstMatch(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // If mDefault matches, the first match is the window's top-left cell; otherwise
                // nothing matches and every cell reports DeniedSample.
                if (criteria.Match(mDefault))
                {
                    return new RangeDataWrapperIsolated(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        mDefault,
                        criteria.DeniedSample,
                        rowCount,
                        colCount,
                        0,
                        0
                        );
                }
                return new RangeDataWrapperEmpty(
                    criteria.DeniedSample,
                    RefMode.Value,
                    FormulaNodeType.Function,
                    rowCount,
                    colCount);
            }

            internal override IRangeDataWrapperFormulaNode GetLastMatch(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // Same test, with the match placed at the window's bottom-right cell.
                if (criteria.Match(mDefault))
                {
                    return new RangeDataWrapperIsolated(
                        RefMode.Value,
                        FormulaNodeType.Function,
                        mDefault,
                        criteria.DeniedSample,
                        rowCount,
                        colCount,
                        rowCount - 1,
                        colCount - 1
                        );
                }
                return new RangeDataWrapperEmpty(
                    criteria.DeniedSample,
                    RefMode.Value,
                    FormulaNodeType.Function,
                    rowCount,
                    colCount);
            }

            internal override IRangeDataWrapperFormulaNode GetCriteriaDataWrapper(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // Every cell has the same outcome, so one boolean fills the window.
                return new RangeDataWrapperEmpty(
                    criteria.Match(mDefault) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance,
                    RefMode.Value, FormulaNodeType.Function,
                    rowCount, colCount);
            }

            internal override IRangeDataWrapperFormulaNode GetMatchOrNextLarger(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // Returns mDefault when it matches, or when it has the key's type and
                // CompareByValue on it is not negative; otherwise returns DeniedSample.
                return new RangeDataWrapperEmpty(
                    (!criteria.Match(mDefault) && (mDefault.NodeType != criteria.KeyType ||
                    criteria.CompareByValue(mDefault) < 0)) ? criteria.DeniedSample : mDefault,
                    RefMode.Value, FormulaNodeType.Function,
                    rowCount, colCount);
            }

            internal override IRangeDataWrapperFormulaNode GetMatchOrNextSmaller(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // Mirror of GetMatchOrNextLarger: mDefault is kept when it matches, or when it has
                // the key's type and CompareByValue is not positive.
                return new RangeDataWrapperEmpty(
                    (!criteria.Match(mDefault) && (mDefault.NodeType != criteria.KeyType ||
                    criteria.CompareByValue(mDefault) > 0)) ? criteria.DeniedSample : mDefault,
                    RefMode.Value, FormulaNodeType.Function,
                    rowCount, colCount);
            }

            internal override int[] Sort(FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount, int[] sortedIndices, bool descend)
            {
                // All values are equal, so the order is the identity: sortedIndices is filled with
                // 0..rowCount*colCount-1 and null is returned.
                for (int i = rowCount * colCount - 1; i > -1; i--)
                {
                    sortedIndices[i] = i;
                }
                return null;
            }
        }

        private partial class CriteriaRangeCacheCombined : CriteriaRangeCache
        {
            private readonly int mRowCount;
            /// <summary>
            /// Sub-caches stacked from top to bottom; each one's RowCount gives its share of the
            /// rows.
            /// </summary>
            private readonly CriteriaRangeCache[] mCaches;

            internal CriteriaRangeCacheCombined(CriteriaRangeCache[] caches, int rowCount,
                int supbookIndex, int sheetIndex, CellArea rangeArea, int applicableFlag)
                : base(supbookIndex, sheetIndex, rangeArea, applicableFlag)
            {
                mRowCount = rowCount;
                mCaches = caches;
            }

            internal override int RowCount
            {
                get
                {
                    return mRowCount;
                }
            }

            /// <summary>
            /// Finds the first match in the window by walking the sub-caches in row order.
            /// rowOffset is consumed first by skipping whole caches; a window inside one cache is
            /// delegated to that cache, and a window starting inside a cache queries that cache's
            /// tail first. Later caches are queried from their row 0, and rest tracks the window
            /// rows not yet searched, so each such cache's rows begin at window row rowCount -
            /// rest.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetFirstMatch(Criteria criteria, FormulaCalcRelInfo relInfo,
                int rowOffset, int colOffset, int rowCount, int colCount)
            {
                int rest = rowCount;
                int i = 0;
                while (i < mCaches.Length)
                {
                    CriteriaRangeCache cache = mCaches[i];
                    if (rowOffset > 0)
                    {
                        int cr = cache.RowCount;
                        if (rowOffset >= cr)
                        {
                            rowOffset -= cr;
                            i++;
                            continue;
                        }
                        if (rowOffset + rowCount <= cr)
                        {
                            // The window lies wholly in this cache, whose answer is already in
                            // window coordinates.
                            return cache.GetFirstMatch(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
                        }
                        IRangeDataWrapperFormulaNode wrapper = cache.GetFirstMatch(criteria, relInfo,
                            rowOffset, colOffset, cr - rowOffset, colCount);
                        // A match in the tail part is returned as it is, since that part starts at
                        // window row 0.
                        if (!IsNonFlagWrapperEmpty(criteria, wrapper))
                        {
                            return wrapper;
                        }
                        // Nothing matched in the tail, so the wrapper is set idle and the search
                        // moves to the next cache from its first row.
                        wrapper.IsIdle = true;
                        rest -= cr - rowOffset;
                        rowOffset = 0;
                    }
                    else
                    {
                        IRangeDataWrapperFormulaNode wrapper;
                        // This cache holds the end of the window, so only rest of its rows are
                        // searched.
                        if (rest <= cache.RowCount)
                        {
                            wrapper = cache.GetFirstMatch(criteria, relInfo, 0, colOffset, rest, colCount);
                            wrapper.ResetIterator();
                            // An explicit entry is the match and is re-placed at its window
                            // position; for example, rowCount 10, rest 4 and wrapper row 1 give
                            // row 7.
                            if (wrapper.MoveNext())
                            {
                                wrapper.IsIdle = true;
                                return new RangeDataWrapperIsolated(
                                    RefMode.Value,
                                    FormulaNodeType.Function,
                                    wrapper.Current,
                                    criteria.DeniedSample,
                                    rowCount,
                                    colCount,
                                    rowCount - rest + wrapper.RowIndex,
                                    wrapper.ColumnIndex
                                    );
                            }
                            wrapper.IsIdle = true;
                            // There is no explicit entry but the default value matches, so the
                            // cache's first cell, at column 0 of its first row, is the match.
                            if (criteria.Match(wrapper.DefaultValue))
                            {
                                return new RangeDataWrapperIsolated(
                                    RefMode.Value,
                                    FormulaNodeType.Function,
                                    wrapper.DefaultValue,
                                    criteria.DeniedSample,
                                    rowCount,
                                    colCount,
                                    rowCount - rest,
                                    0
                                    );
                            }
                            // The window ends in this cache without a match.
                            return new RangeDataWrapperEmpty(
                                    criteria.DeniedSample,
                                    RefMode.Value,
                                    FormulaNodeType.Function,
                                    rowCount,
                                    colCount
                                    );
                        }

                        // A cache lying wholly inside the window is searched across all its rows;
                        // if nothing matches, rest drops by its RowCount.
                        wrapper = cache.GetFirstMatch(criteria, relInfo, 0, colOffset, cache.RowCount, colCount);
                        wrapper.ResetIterator();
                        if (wrapper.MoveNext())
                        {
                            wrapper.IsIdle = true;
                            return new RangeDataWrapperIsolated(
                                RefMode.Value,
                                FormulaNodeType.Function,
                                wrapper.Current,
                                criteria.DeniedSample,
                                rowCount,
                                colCount,
                                rowCount - rest + wrapper.RowIndex,
                                wrapper.ColumnIndex
                                );
                        }
                        wrapper.IsIdle = true;
                        if (criteria.Match(wrapper.DefaultValue))
                        {
                            return new RangeDataWrapperIsolated(
                                RefMode.Value,
                                FormulaNodeType.Function,
                                wrapper.DefaultValue,
                                criteria.DeniedSample,
                                rowCount,
                                colCount,
                                rowCount - rest,
                                0
                                );
                        }
                        rest -= cache.RowCount;
                    }
                    i++;
                }
                // Every cache was searched without finding a match.
                return new RangeDataWrapperEmpty(
                    criteria.DeniedSample,
                    RefMode.Value,
                    FormulaNodeType.Function,
                    rowCount,
                    colCount
                    );
            }
        }
    }
}
