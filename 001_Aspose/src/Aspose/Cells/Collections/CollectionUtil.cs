/*
 * Sorts, moves blocks within and searches arrays and index-ordered containers. Four MergeSort
 * overloads (int, double, IComparable and IComparer) sort a sub-range in place in ascending order.
 * Each can also record, for every sorted slot, the absolute position its element came from. Each
 * overload first orders adjacent pairs while checking whether the range is already in order, then
 * merges runs of doubling length back and forth between the caller's array and one scratch buffer.
 * The Shift overloads swap two adjacent blocks so that one block moves by a given distance, and
 * the BinarySearch overloads find an integer among increasing values by starting from a guessed
 * position and narrowing the range by the gap between the searched value and the values already
 * seen. TestSort compares the int MergeSort with Array.Sort on random data and prints a replayable
 * dump when they disagree.
 */
using System;
using System.Collections;
using sys = System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Collections
{
	/// <summary>
	/// Abstract and made only of static members, so it cannot be instantiated and acts purely as a
	/// holder for the helpers below.
	/// </summary>
	internal abstract class CollectionUtil
	{
        /// <summary>
        /// Returns true when the int MergeSort matches Array.Sort on one random sub-range, checking
        /// values at every position and source positions where they matter. Otherwise it prints the
        /// failing input and both outputs and returns false.
        /// </summary>
        internal static bool TestSort()
        {
            // Uses a shared Random, so each call tests different data; the dump printed on failure
            // is what lets a failing case be rerun.
            System.Random rnd = CellsHelper.mRandomInstance;
            // Both start at -1 so that the block below always picks a random range for this run.
            int start = -1;
            int count = -1;
            
            int[] d = null;
            if (start < 0) {
                int n = 100;
                // The array holds 100 to 199 elements with values 0 to 999, so duplicates are
                // common and tie handling gets exercised.
                d = new int[n + rnd.Next(n)];
                for (int j = 0; j < d.Length; j++) {
                    d[j] = rnd.Next(n * 10);
                }
                // start falls in [0, length/2) and count in [0, length - start), so start + count
                // never passes the end, and a count of 0, 1 or 2 reaches MergeSort's early
                // returns.
                start = rnd.Next(d.Length >> 1);
                count = rnd.Next(d.Length - start);
            }            
            // gt pairs each value with its original position so the library sort's result can be
            // checked by position as well. gi starts as the identity, so slots outside the sorted
            // range keep their own positions for the comparison below.
            MySort[] gt = new MySort[d.Length];
            int[] gi = new int[d.Length];
            for (int i = 0; i < d.Length; i++) {
                gt[i] = new MySort(d[i], i);
                gi[i] = i;
            }
            
            int[] ar = new int[d.Length];
            long t1, t2;
            // ToFileTime counts 100-nanosecond ticks. Each loop runs once, so t1 times one library
            // sort of the range and t2 one full array copy.
            t1 = System.DateTime.Now.ToFileTime();
            for (int j = 0; j < 1; j++) Array.Sort(gt, start, count);
            t1 = System.DateTime.Now.ToFileTime() - t1;
            t2 = System.DateTime.Now.ToFileTime();
            for (int j = 0; j < 1; j++) Array.Copy(d, ar, d.Length);
            t2 = System.DateTime.Now.ToFileTime() - t2;
            // Prints the two tick counts as "sortTicks:copyTicks".
            System.Console.WriteLine("" + t1 + ":" + t2);
            
            int r = 0;
            try {
                // Sorts the copy over the same range and writes source positions starting at slot
                // start, which lines them up with gt's slots.
                MergeSort(ar, start, count, gi, start);
                // Checks every position, including slots outside the range, which both sides leave
                // untouched.
                for (; r < d.Length; r++) {
                    if (gt[r].value != ar[r]) {
                        System.Console.WriteLine("Different sorted value sequence: position=" + PalFormatter.IntToStr(r) + ", CellsValue=" + PalFormatter.IntToStr(ar[r]) + ", MsValue=" + PalFormatter.IntToStr(gt[r].value));
                        break;
                    }
                    // An index difference is reported only when the value at the reported source
                    // position also differs. Equal values taken from different positions therefore
                    // pass, since the library sort may order ties differently.
                    if (gt[r].index != gi[r] && gt[r].value != d[gi[r]]) {
                        System.Console.WriteLine("Different sorted index sequence: position=" + PalFormatter.IntToStr(r) + ", CellsIndex=" + PalFormatter.IntToStr(gi[r]) + ", MsIndex=" + PalFormatter.IntToStr(gt[r].index));
                        break;
                    }
                }
            } catch (Exception e) {
                // The message is printed, and r stays where the loop stopped (0 if MergeSort
                // itself threw), so the run is treated as a failure and dumped below.
                System.Console.WriteLine("Error: " + e.Message);
            }
            // Success needs all positions matched; any early break leaves r below the length.
            if (r == d.Length) return true;
            // The dump is written as C# statements, so start, count and the array initializer can
            // be pasted back to replay the exact failing case.
            System.Console.WriteLine("start = " + PalFormatter.IntToStr(start) + ";");
            System.Console.WriteLine("count = " + PalFormatter.IntToStr(count) + ";");
            System.Console.Write("arr = new int[]{");
            // Passing the full length as the error position prints the input with no difference
            // marker.
            PrintSortedArray(d, start, count, d.Length);
            System.Console.WriteLine("};");
            System.Console.Write("Sort result: {");
            PrintSortedArray(ar, start, count, r);
            System.Console.WriteLine("}");
            System.Console.Write("Sort indices: {");
            PrintSortedArray(gi, start, count, r);
            System.Console.WriteLine("}");
            return false;
        }
        
        /// <summary>
        /// Prints arr as comma-separated values in three segments: before start, the sorted block,
        /// and after it. Marker lines bound the block, and a "//difference here" line flags errPos.
        /// </summary>
        private static void PrintSortedArray(int[] arr, int start, int count, int errPos)
        {
            int j = 0;
            for (; j < start; j++) {
                System.Console.Write(arr[j]); System.Console.Write(',');
            }
            System.Console.WriteLine();
            System.Console.WriteLine("//sort block start");
            // When the mismatch lies inside the block, the block is printed up to it, the marker
            // is inserted, and errPos is then set to the length so the second marker below is not
            // printed.
            if (errPos < start + count) {
                for (; j < errPos; j++) {
                    System.Console.Write(arr[j]); System.Console.Write(',');
                }
                errPos = arr.Length;
                System.Console.WriteLine();
                System.Console.WriteLine("//difference here");
            }
            for (; j < start + count; j++) {
                System.Console.Write(arr[j]); System.Console.Write(',');
            }
            System.Console.WriteLine();
            System.Console.WriteLine("//sort block end");
            // When the mismatch lies after the block, the marker comes right after the block-end
            // line, followed by the elements up to errPos and then the rest.
            if (errPos < arr.Length) {
                System.Console.WriteLine();
                System.Console.WriteLine("//difference here");
                for (; j < errPos; j++) {
                    System.Console.Write(arr[j]); System.Console.Write(',');
                }
            }
            for (; j < arr.Length; j++) {
                System.Console.Write(arr[j]); System.Console.Write(',');
            }
            System.Console.WriteLine();
        }
        
        /// <summary>
        /// Wraps a value with its original position, so the library sort orders by value while the
        /// position travels with it.
        /// </summary>
        private class MySort : IComparable
	    {
            internal readonly int value;
            internal readonly int index;
            internal MySort(int v, int i)
            {
                this.value = v;
                this.index = i;
            }
            /// <summary>
            /// Orders by value difference: negative, zero or positive. With TestSort's values of 0
            /// to 999 the subtraction stays far from int overflow.
            /// </summary>
            public int CompareTo(Object another)
            {
                return value - ((MySort) another).value;
            }
	    }
        //used to implement C# Array.Sort(int[] data, int dataOffset, int dataCount, int[] indices, int indicesOffset), 
        //sorting in ascending order
        //good for sorting an already sorted data set
        public static void MergeSort(int[] data, int dataOffset, int dataCount, int[] indices, int indicesOffset)
        {
            // sortIndices is on only when indicesOffset is non-negative, indices is non-null and
            // has room for dataCount entries from indicesOffset; otherwise indices is ignored and
            // only data is sorted. When on, indices[indicesOffset + j] ends up holding the
            // absolute position in data (not relative to dataOffset) of the element now at
            // dataOffset + j. Earlier contents are overwritten before being read.
            bool sortIndices = indicesOffset > -1 && indices != null && indices.Length - indicesOffset >= dataCount;
            // An empty range changes nothing, not even indices.
            if (dataCount == 0)
                return;
            // A single element stays put and records its own absolute position.
            if (dataCount == 1) {
                if (sortIndices)
                    indices[indicesOffset] = dataOffset;
                return;
            }
            // Two elements are swapped only when the second is strictly smaller, so an equal pair
            // keeps its order.
            if (dataCount == 2) {
                int v = data[dataOffset + 1];
                if (v < data[dataOffset]) {
                    data[dataOffset + 1] = data[dataOffset];
                    data[dataOffset] = v;
                    if (sortIndices) {
                        indices[indicesOffset] = dataOffset + 1;
                        indices[indicesOffset + 1] = dataOffset;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset] = dataOffset;
                    indices[indicesOffset + 1] = dataOffset + 1;
                }
                return;
            }
            
            // Pair pass: orders each adjacent pair in place and writes both source positions,
            // turning the range into sorted runs of two for the merge passes. sorted stays true
            // only while every element after the first pair is at least the largest value seen,
            // which means the pair-ordered range is already ascending. Example with dataOffset 0:
            // [5,3,8] swaps to [3,5,8] with indices [1,0]; then 8 ≥ 5, the odd last element
            // records 2, and the method returns early.
            int i = dataOffset + 1;
            int v0 = data[dataOffset];
            int v1 = data[i];
            // max starts at the larger value of the first pair because that pair ends up ordered
            // either way.
            int max = Math.Max(v0, v1);
            bool sorted = true;
            do {
                // Strict comparison: equal neighbours are not swapped, keeping the sort stable.
                if (v0 > v1) {
                    data[i - 1] = v1;
                    data[i] = v0;
                    if (sortIndices) {
                        // The slot is relative to indicesOffset while the stored value is the
                        // absolute data position i or i - 1.
                        indices[indicesOffset + i - dataOffset - 1] = i;
                        indices[indicesOffset + i - dataOffset] = i - 1;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset + i - dataOffset - 1] = i - 1;
                    indices[indicesOffset + i - dataOffset] = i;
                }
                i++;
                // An even count ends here, right after its last pair.
                if (i == dataOffset + dataCount)
                    break;
                v0 = data[i];
                // Once an element drops below max, sorted stays false for good and max is no
                // longer tracked.
                if (sorted) {
                    if (v0 < max)
                        sorted = false;
                    else
                        max = v0;
                }
                i++;
                // With an odd count the last element has no partner; it stays where it is and
                // records its own position.
                if (i == dataOffset + dataCount) {
                    if (sortIndices)
                        indices[indicesOffset + dataCount - 1] = i - 1;
                    break;
                }
                v1 = data[i];
                if (sorted) {
                    if (v1 < max)
                        sorted = false;
                    else
                        max = v1;
                }
            } while (true);
            
            // Already ascending after the pair pass: one linear pass and no buffer allocated.
            if (sorted)
                return;
            // data1 and indices1 are the source of the current pass, and data2 and indices2 its
            // destination. The scratch arrays are zero-based and dataCount long, while the
            // caller's arrays are addressed from dataOffset and indicesOffset. The two swap roles
            // after each pass, so no further memory is allocated.
            int[] data1 = data, indices1 = indices, data2 = new int[dataCount], indices2 = null;
            if (sortIndices)
                indices2 = new int[dataCount];
            
            //combine sequences alternatively using data and data1 as buffer
            for (int shift = 2; shift < dataCount; shift <<= 1) {
                // Each pass merges neighbouring runs of length shift into runs of 2 × shift, with
                // shift = 2, 4, 8, … while it is below dataCount. The final run in the range may
                // be shorter.
                int output, inIndices, outIndices, top;
                // Coordinates depend on which array is the source. Reading the caller's array
                // means starting at dataOffset and writing the buffer from 0; reading the buffer
                // means starting at 0 and writing the caller's array from dataOffset. i is the
                // start of the right run, so the left run is [i - shift, i).
                if (data1 == data) {
                    i = dataOffset + shift;
                    inIndices = indicesOffset + shift;
                    top = dataOffset + dataCount;
                    output = 0;
                    outIndices = 0;
                } else {
                    i = shift;
                    inIndices = shift;
                    top = dataCount;
                    output = dataOffset;
                    outIndices = indicesOffset;
                }
                // v0 and v1 are the current heads of the left and right runs. The initial max is
                // overwritten after the first merged block, before any comparison reads it.
                v0 = data1[i - shift];
                v1 = data1[i];
                max = Math.Min(v0, v1);
                // sorted stays true while each merged block starts no lower than the previous
                // block's last value; the whole destination is then ascending and sorting can stop
                // after this pass.
                sorted = true;
                do {
                    // front0 counts elements taken from the left run and k those taken from the
                    // right run of the current block.
                    int front0 = 0;
                    int k = 0;
                    do {
                        // The right element is taken only when strictly smaller, so ties come from
                        // the left run and equal elements keep their original relative order.
                        if (v0 > v1) {
                            data2[output++] = v1;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices + k];
                            k++;
                            // The right run is used up, either because it was full length or
                            // because it is the short last run reaching top. The left run's
                            // remainder is already ordered and no smaller than anything taken, so
                            // it is copied as one block.
                            if (k == shift || i + k >= top) {
                                Array.Copy(data1, i - shift + front0, data2, output, shift - front0);
                                output += shift - front0;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices - shift + front0, indices2, outIndices, shift - front0);
                                    outIndices += shift - front0;
                                }
                                break;
                            }
                            v1 = data1[i + k];
                        } else {
                            data2[output++] = v0;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices - shift + front0];
                            front0++;
                            if (front0 == shift) {
                                // The left run is used up, so the rest of the right run is copied.
                                // n is the smaller of what remains of a full run and what remains
                                // before top, which covers a short last run; for example, top - i
                                // = 3, shift = 4 and k = 1 gives n = 2.
                                int n = Math.Min(top - i - k, shift - k);
                                Array.Copy(data1, i + k, data2, output, n);
                                output += n;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices + k, indices2, outIndices, n);
                                    outIndices += n;
                                }
                                break;
                            }
                            v0 = data1[i - shift + front0];
                        }
                    } while (true);
                    // The block's last output is its largest value; the next block's heads are
                    // checked against it.
                    if (sorted) max = data2[output - 1];
                    // Steps i to the start of the next left run.
                    i += shift;
                    // No next left run means this pass is complete.
                    if (i >= top) break;
                    inIndices += shift;
                    v0 = data1[i];
                    // The head of the next left run is checked against the previous block's
                    // largest value.
                    if (sorted && v0 < max) sorted = false;
                    i += shift;
                    // The next left run has no right partner. It is already sorted from the
                    // previous pass, so it is copied unchanged after stepping i back to its start.
                    // For example, with dataCount 10 and shift 4, [0,8) is merged and [8,10) is
                    // copied.
                    if (i >= top) {
                        i -= shift;
                        Array.Copy(data1, i, data2, output, top - i);
                        if (sortIndices)
                            Array.Copy(indices1, inIndices, indices2, outIndices, top - i);
                        break;
                    }
                    inIndices += shift;
                    v1 = data1[i];
                    // The right head is checked too. Together with the left-head check, this tests
                    // the smaller head, which is the block's first output.
                    if (sorted && v1 < max) sorted = false;
                } while (true);
                // After a sorted pass, data2 holds the whole range in order. The last pass always
                // merges the range as one block, so sorted stays true there and, for three or more
                // elements, the loop always leaves through this break.
                if (sorted) break;
                // The destination becomes the next source and the old source becomes the next
                // destination, so the same buffer is reused.
                if (data1 == data) {
                    data1 = data2;
                    data2 = data;
                    indices1 = indices2;
                    indices2 = indices;
                } else {
                    data2 = data1;
                    data1 = data;
                    indices2 = indices1;
                    indices1 = indices;
                }
            }
            // The result is copied back only when it ended in the scratch buffer. Example:
            // [4,1,3,2] becomes [1,4,2,3] with indices [1,0,3,2] after the pair pass; the shift 2
            // pass writes [1,2,3,4] and [1,3,2,0] into the buffers, and these are copied into the
            // caller's arrays.
            if (data2 != data) {
                Array.Copy(data2, 0, data, dataOffset, dataCount);
                if (sortIndices)
                    Array.Copy(indices2, 0, indices, indicesOffset, dataCount);
            }
        }
        
        //used to implement C# Array.Sort(double[] data, int dataOffset, int dataCount, int[] indices, int indicesOffset), 
        //sorting in ascending order
        //good for sorting an already sorted data set
        public static void MergeSort(double[] data, int dataOffset, int dataCount, int[] indices, int indicesOffset)
        {
            // Same index rules as the int overload: used only when indices is non-null,
            // indicesOffset is non-negative and there is room for dataCount entries, and the
            // stored values are absolute positions in data.
            bool sortIndices = indicesOffset > -1 && indices != null && indices.Length - indicesOffset >= dataCount;
            if (dataCount == 0)
                return;
            if (dataCount == 1) {
                if (sortIndices)
                    indices[indicesOffset] = dataOffset;
                return;
            }
            if (dataCount == 2) {
                // A swap happens only for a strictly smaller second value, so an equal pair keeps
                // its order.
                double v = data[dataOffset + 1];
                if (v < data[dataOffset]) {
                    data[dataOffset + 1] = data[dataOffset];
                    data[dataOffset] = v;
                    if (sortIndices) {
                        indices[indicesOffset] = dataOffset + 1;
                        indices[indicesOffset + 1] = dataOffset;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset] = dataOffset;
                    indices[indicesOffset + 1] = dataOffset + 1;
                }
                return;
            }
            
            // Same pair pass as the int overload, compared with the < and > operators on double.
            // It orders each pair in place and keeps sorted true only while values after the first
            // pair never drop below the running maximum.
            int i = dataOffset + 1;
            double v0 = data[dataOffset];
            double v1 = data[i];
            double max = Math.Max(v0, v1);
            bool sorted = true;
            do {
                if (v0 > v1) {
                    data[i - 1] = v1;
                    data[i] = v0;
                    if (sortIndices) {
                        indices[indicesOffset + i - dataOffset - 1] = i;
                        indices[indicesOffset + i - dataOffset] = i - 1;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset + i - dataOffset - 1] = i - 1;
                    indices[indicesOffset + i - dataOffset] = i;
                }
                i++;
                if (i == dataOffset + dataCount)
                    break;
                v0 = data[i];
                if (sorted) {
                    if (v0 < max)
                        sorted = false;
                    else
                        max = v0;
                }
                i++;
                // With an odd count, the unpaired last element keeps its position and records it.
                if (i == dataOffset + dataCount) {
                    if (sortIndices)
                        indices[indicesOffset + dataCount - 1] = i - 1;
                    break;
                }
                v1 = data[i];
                if (sorted) {
                    if (v1 < max)
                        sorted = false;
                    else
                        max = v1;
                }
            } while (true);
            
            // Returns early when the pair-ordered range is already ascending, without allocating
            // buffers.
            if (sorted)
                return;
            // The double buffer and the index buffer swap roles with the caller's arrays on every
            // pass, exactly as in the int overload.
            double[] data1 = data, data2 = new double[dataCount];
            int[] indices1 = indices, indices2 = null;
            if (sortIndices)
                indices2 = new int[dataCount];
            
            //combine sequences alternatively using data and data1 as buffer
            for (int shift = 2; shift < dataCount; shift <<= 1) {
                int output, inIndices, outIndices, top;
                // Chooses source and destination coordinates: dataOffset-based for the caller's
                // array and zero-based for the buffer.
                if (data1 == data) {
                    i = dataOffset + shift;
                    inIndices = indicesOffset + shift;
                    top = dataOffset + dataCount;
                    output = 0;
                    outIndices = 0;
                } else {
                    i = shift;
                    inIndices = shift;
                    top = dataCount;
                    output = dataOffset;
                    outIndices = indicesOffset;
                }
                v0 = data1[i - shift];
                v1 = data1[i];
                max = Math.Min(v0, v1);
                sorted = true;
                do {
                    int front0 = 0;
                    int k = 0;
                    do {
                        // Strictly greater takes the right element, so ties keep left-run order.
                        if (v0 > v1) {
                            data2[output++] = v1;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices + k];
                            k++;
                            if (k == shift || i + k >= top) {
                                Array.Copy(data1, i - shift + front0, data2, output, shift - front0);
                                output += shift - front0;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices - shift + front0, indices2, outIndices, shift - front0);
                                    outIndices += shift - front0;
                                }
                                break;
                            }
                            v1 = data1[i + k];
                        } else {
                            data2[output++] = v0;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices - shift + front0];
                            front0++;
                            if (front0 == shift) {
                                // Copies what remains of the right run, limited by top for a short
                                // last run.
                                int n = Math.Min(top - i - k, shift - k);
                                Array.Copy(data1, i + k, data2, output, n);
                                output += n;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices + k, indices2, outIndices, n);
                                    outIndices += n;
                                }
                                break;
                            }
                            v0 = data1[i - shift + front0];
                        }
                    } while (true);
                    if (sorted) max = data2[output - 1];
                    i += shift;
                    if (i >= top) break;
                    inIndices += shift;
                    v0 = data1[i];
                    if (sorted && v0 < max) sorted = false;
                    i += shift;
                    // A trailing left run without a partner is copied unchanged.
                    if (i >= top) {
                        i -= shift;
                        Array.Copy(data1, i, data2, output, top - i);
                        if (sortIndices)
                            Array.Copy(indices1, inIndices, indices2, outIndices, top - i);
                        break;
                    }
                    inIndices += shift;
                    v1 = data1[i];
                    if (sorted && v1 < max) sorted = false;
                } while (true);
                // A pass with blocks in order ends sorting; the final single-block pass always
                // does.
                if (sorted) break;
                if (data1 == data) {
                    data1 = data2;
                    data2 = data;
                    indices1 = indices2;
                    indices2 = indices;
                } else {
                    data2 = data1;
                    data1 = data;
                    indices2 = indices1;
                    indices1 = indices;
                }
            }
            // Copies back only when the sorted result sits in the scratch buffer.
            if (data2 != data) {
                Array.Copy(data2, 0, data, dataOffset, dataCount);
                if (sortIndices)
                    Array.Copy(indices2, 0, indices, indicesOffset, dataCount);
            }
        }

        //used to implement C# Array.Sort(object[] data, int dataOffset, int dataCount, int[] indices, int indicesOffset), 
        //good for sorting an already sorted data set
        public static void MergeSort(IComparable[] data, int dataOffset, int dataCount, int[] indices, int indicesOffset)
        {
            // Same contract as the int overload. Ordering comes from each element's CompareTo, and
            // whole references are moved between arrays, not the objects they point to.
            bool sortIndices = indicesOffset > -1 && indices != null && indices.Length - indicesOffset >= dataCount;
            if (dataCount == 0)
                return;
            if (dataCount == 1) {
                if (sortIndices)
                    indices[indicesOffset] = dataOffset;
                return;
            }
            if (dataCount == 2) {
                IComparable v = data[dataOffset + 1];
                // The pair is swapped only when the second element compares strictly below the
                // first.
                if (v.CompareTo(data[dataOffset]) < 0) {
                    data[dataOffset + 1] = data[dataOffset];
                    data[dataOffset] = v;
                    if (sortIndices) {
                        indices[indicesOffset] = dataOffset + 1;
                        indices[indicesOffset + 1] = dataOffset;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset] = dataOffset;
                    indices[indicesOffset + 1] = dataOffset + 1;
                }
                return;
            }
            
            int i = dataOffset + 1;
            IComparable v0 = data[dataOffset];
            IComparable v1 = data[i];
            // max starts as the first pair's larger element, with the second chosen when they
            // compare equal.
            IComparable max = v0.CompareTo(v1) > 0 ? v0 : v1;
            bool sorted = true;
            do {
                // The element's own CompareTo decides order; a positive result means the left
                // element goes after the right.
                if (v0.CompareTo(v1) > 0) {
                    data[i - 1] = v1;
                    data[i] = v0;
                    if (sortIndices) {
                        indices[indicesOffset + i - dataOffset - 1] = i;
                        indices[indicesOffset + i - dataOffset] = i - 1;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset + i - dataOffset - 1] = i - 1;
                    indices[indicesOffset + i - dataOffset] = i;
                }
                i++;
                if (i == dataOffset + dataCount)
                    break;
                v0 = data[i];
                if (sorted) {
                    // A later element comparing below max marks the range as not yet sorted;
                    // otherwise it becomes the new max.
                    if (v0.CompareTo(max) < 0)
                        sorted = false;
                    else
                        max = v0;
                }
                i++;
                if (i == dataOffset + dataCount) {
                    if (sortIndices)
                        indices[indicesOffset + dataCount - 1] = i - 1;
                    break;
                }
                v1 = data[i];
                if (sorted) {
                    if (v1.CompareTo(max) < 0)
                        sorted = false;
                    else
                        max = v1;
                }
            } while (true);
            
            // An already ascending range returns after one pass of comparisons.
            if (sorted)
                return;
            // The object buffer holds references only, so merging moves references between it and
            // data.
            IComparable[] data1 = data, data2 = new IComparable[dataCount];
            int[] indices1 = indices, indices2 = null;
            if (sortIndices)
                indices2 = new int[dataCount];
            
            //combine sequences alternatively using data and data1 as buffer
            for (int shift = 2; shift < dataCount; shift <<= 1) {
                int output, inIndices, outIndices, top;
                if (data1 == data) {
                    i = dataOffset + shift;
                    inIndices = indicesOffset + shift;
                    top = dataOffset + dataCount;
                    output = 0;
                    outIndices = 0;
                } else {
                    i = shift;
                    inIndices = shift;
                    top = dataCount;
                    output = dataOffset;
                    outIndices = indicesOffset;
                }
                v0 = data1[i - shift];
                v1 = data1[i];
                // Seeds max with the smaller head; it is replaced after the first block before
                // being read.
                max = v0.CompareTo(v1) < 0 ? v0 : v1;
                sorted = true;
                do {
                    int front0 = 0;
                    int k = 0;
                    do {
                        // Only a strictly positive CompareTo takes the right element, so equal
                        // elements stay in their original order.
                        if (v0.CompareTo(v1) > 0) {
                            data2[output++] = v1;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices + k];
                            k++;
                            if (k == shift || i + k >= top) {
                                Array.Copy(data1, i - shift + front0, data2, output, shift - front0);
                                output += shift - front0;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices - shift + front0, indices2, outIndices, shift - front0);
                                    outIndices += shift - front0;
                                }
                                break;
                            }
                            v1 = data1[i + k];
                        } else {
                            data2[output++] = v0;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices - shift + front0];
                            front0++;
                            if (front0 == shift) {
                                // The rest of the right run is copied, limited by the end of the
                                // range.
                                int n = Math.Min(top - i - k, shift - k);
                                Array.Copy(data1, i + k, data2, output, n);
                                output += n;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices + k, indices2, outIndices, n);
                                    outIndices += n;
                                }
                                break;
                            }
                            v0 = data1[i - shift + front0];
                        }
                    } while (true);
                    if (sorted) max = data2[output - 1];
                    i += shift;
                    if (i >= top) break;
                    inIndices += shift;
                    v0 = data1[i];
                    if (sorted && v0.CompareTo(max) < 0) sorted = false;
                    i += shift;
                    // A trailing left run with no partner is copied as is.
                    if (i >= top) {
                        i -= shift;
                        Array.Copy(data1, i, data2, output, top - i);
                        if (sortIndices)
                            Array.Copy(indices1, inIndices, indices2, outIndices, top - i);
                        break;
                    }
                    inIndices += shift;
                    v1 = data1[i];
                    if (sorted && v1.CompareTo(max) < 0) sorted = false;
                } while (true);
                // A pass whose blocks are all in order means the destination is fully sorted.
                if (sorted) break;
                if (data1 == data) {
                    data1 = data2;
                    data2 = data;
                    indices1 = indices2;
                    indices2 = indices;
                } else {
                    data2 = data1;
                    data1 = data;
                    indices2 = indices1;
                    indices1 = indices;
                }
            }
            // Copies the result back into data when it ended in the buffer.
            if (data2 != data) {
                Array.Copy(data2, 0, data, dataOffset, dataCount);
                if (sortIndices)
                    Array.Copy(indices2, 0, indices, indicesOffset, dataCount);
            }
        }
        
        //used to implement Java Arrays.sort(Object[] data, int dataOffset, int dataCount, Comparator comparator), 
        //sorting in ascending order
        //good for sorting an already sorted data set
        public static void MergeSort(Object[] data, int dataOffset, int dataCount, int[] indices, int indicesOffset, System.Collections.IComparer comparer)
        {
            // Same index rules as the other overloads; every ordering decision goes through
            // comparer.Compare, which is called only when dataCount is at least 2.
            bool sortIndices = indicesOffset > -1 && indices != null && indices.Length - indicesOffset >= dataCount;
            if (dataCount == 0)
                return;
            if (dataCount == 1) {
                if (sortIndices)
                    indices[indicesOffset] = dataOffset;
                return;
            }
            if (dataCount == 2) {
                Object v = data[dataOffset + 1];
                // Swaps only when the comparer puts the second element strictly before the first.
                if (comparer.Compare(v, data[dataOffset]) < 0) {
                    data[dataOffset + 1] = data[dataOffset];
                    data[dataOffset] = v;
                    if (sortIndices) {
                        indices[indicesOffset] = dataOffset + 1;
                        indices[indicesOffset + 1] = dataOffset;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset] = dataOffset;
                    indices[indicesOffset + 1] = dataOffset + 1;
                }
                return;
            }
            
            int i = dataOffset + 1;
            Object v0 = data[dataOffset];
            Object v1 = data[i];
            // max starts as the first pair's larger element according to the comparer.
            Object max = comparer.Compare(v0, v1) > 0 ? v0 : v1;
            bool sorted = true;
            do {
                // A positive comparer result means v0 belongs after v1, so the pair is swapped.
                if (comparer.Compare(v0, v1) > 0) {
                    data[i - 1] = v1;
                    data[i] = v0;
                    if (sortIndices) {
                        indices[indicesOffset + i - dataOffset - 1] = i;
                        indices[indicesOffset + i - dataOffset] = i - 1;
                    }
                } else if (sortIndices) {
                    indices[indicesOffset + i - dataOffset - 1] = i - 1;
                    indices[indicesOffset + i - dataOffset] = i;
                }
                i++;
                if (i == dataOffset + dataCount)
                    break;
                v0 = data[i];
                if (sorted) {
                    if (comparer.Compare(v0, max) < 0)
                        sorted = false;
                    else
                        max = v0;
                }
                i++;
                if (i == dataOffset + dataCount) {
                    if (sortIndices)
                        indices[indicesOffset + dataCount - 1] = i - 1;
                    break;
                }
                v1 = data[i];
                if (sorted) {
                    if (comparer.Compare(v1, max) < 0)
                        sorted = false;
                    else
                        max = v1;
                }
            } while (true);
            
            // Returns once the pair pass finds the range already ascending under the comparer.
            if (sorted)
                return;
            Object[] data1 = data, data2 = new Object[dataCount];
            int[] indices1 = indices, indices2 = null;
            if (sortIndices)
                indices2 = new int[dataCount];
            
            //combine sequences alternatively using data and data1 as buffer
            for (int shift = 2; shift < dataCount; shift <<= 1) {
                int output, inIndices, outIndices, top;
                if (data1 == data) {
                    i = dataOffset + shift;
                    inIndices = indicesOffset + shift;
                    top = dataOffset + dataCount;
                    output = 0;
                    outIndices = 0;
                } else {
                    i = shift;
                    inIndices = shift;
                    top = dataCount;
                    output = dataOffset;
                    outIndices = indicesOffset;
                }
                v0 = data1[i - shift];
                v1 = data1[i];
                max = comparer.Compare(v0, v1) < 0 ? v0 : v1;
                sorted = true;
                do {
                    int front0 = 0;
                    int k = 0;
                    do {
                        // Ties under the comparer take the left element, keeping the sort stable.
                        if (comparer.Compare(v0, v1) > 0) {
                            data2[output++] = v1;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices + k];
                            k++;
                            if (k == shift || i + k >= top) {
                                Array.Copy(data1, i - shift + front0, data2, output, shift - front0);
                                output += shift - front0;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices - shift + front0, indices2, outIndices, shift - front0);
                                    outIndices += shift - front0;
                                }
                                break;
                            }
                            v1 = data1[i + k];
                        } else {
                            data2[output++] = v0;
                            if (sortIndices)
                                indices2[outIndices++] = indices1[inIndices - shift + front0];
                            front0++;
                            if (front0 == shift) {
                                // Remaining right-run elements are copied as a block, up to top.
                                int n = Math.Min(top - i - k, shift - k);
                                Array.Copy(data1, i + k, data2, output, n);
                                output += n;
                                if (sortIndices) {
                                    Array.Copy(indices1, inIndices + k, indices2, outIndices, n);
                                    outIndices += n;
                                }
                                break;
                            }
                            v0 = data1[i - shift + front0];
                        }
                    } while (true);
                    if (sorted) max = data2[output - 1];
                    i += shift;
                    if (i >= top) break;
                    inIndices += shift;
                    v0 = data1[i];
                    if (sorted && comparer.Compare(v0, max) < 0) sorted = false;
                    i += shift;
                    // A trailing unpaired left run is copied without comparisons.
                    if (i >= top) {
                        i -= shift;
                        Array.Copy(data1, i, data2, output, top - i);
                        if (sortIndices)
                            Array.Copy(indices1, inIndices, indices2, outIndices, top - i);
                        break;
                    }
                    inIndices += shift;
                    v1 = data1[i];
                    if (sorted && comparer.Compare(v1, max) < 0) sorted = false;
                } while (true);
                // The single-block final pass always leaves sorted true, ending the loop.
                if (sorted) break;
                if (data1 == data) {
                    data1 = data2;
                    data2 = data;
                    indices1 = indices2;
                    indices2 = indices;
                } else {
                    data2 = data1;
                    data1 = data;
                    indices2 = indices1;
                    indices1 = indices;
                }
            }
            // Moves the sorted result from the buffer back into data and indices when needed.
            if (data2 != data) {
                Array.Copy(data2, 0, data, dataOffset, dataCount);
                if (sortIndices)
                    Array.Copy(indices2, 0, indices, indicesOffset, dataCount);
            }
        }
        
        //@param from start index in arr
        //@param count count of elements to shift
        //@param offset move distance
        //any element in the subsequence indicated by from and offset will be thrown out of arr bounds
        public static void Shift(object[] arr, int from, int count, int offset)
        {
            // With one element, arr[from] moves to from + offset, and every element it passes
            // slides one step toward from. For example, from = 3 and offset = -2 turns [a,b,c,d]
            // into [a,d,b,c]. Every position touched must lie inside arr.
            if (count == 1) {
                Object v = arr[from];
                // A distance of one is a plain swap of neighbours.
                if (offset == 1 || offset == -1) {
                    arr[from] = arr[from + offset];
                    arr[from + offset] = v;
                } else if (offset < 0) {
                    for (int i = from; i > from + offset; i--)
                        arr[i] = arr[i - 1];
                    arr[from + offset] = v;
                } else {
                    for (int i = from; i < from + offset; i++)
                        arr[i] = arr[i + 1];
                    arr[from + offset] = v;
                }
                return;
            }
            // A negative offset is rewritten as moving the block just before from forward over
            // this one: the block [from + offset, from) of length -offset moves forward by count.
            // For example, from = 5, count = 3 and offset = -2 become from = 3, count = 2 and
            // offset = 3.
            if (offset < 0) {
                from += offset;
                int tmp = offset;
                offset = count;
                count = -tmp;
            }
            // From here the job is to swap adjacent blocks A = [from, from + count) and B = [from
            // + count, from + count + offset). Equal lengths swap element by element with no
            // temporary array.
            if (offset == count) {
                for (int i = from + count - 1; i >= from; i--) {
                    Object v = arr[i];
                    arr[i] = arr[i + offset];
                    arr[i + offset] = v;
                }
            } else if (offset < count) {
                // B is shorter, so only B is saved; A is slid right by offset, which Array.Copy
                // handles correctly for overlapping ranges, and B is written in front. For
                // example, [a,b,c,d] with from = 0, count = 3 and offset = 1 becomes [d,a,b,c].
                Object[] ar = new Object[offset];
                Array.Copy(arr, from + count, ar, 0, ar.Length);
                Array.Copy(arr, from, arr, from + offset, count);
                Array.Copy(ar, 0, arr, from, ar.Length);
            } else {
                // A is shorter, so only A is saved; B is slid left onto from and A is written
                // after it. For example, [a,b,c,d,e] with from = 0, count = 2 and offset = 3
                // becomes [c,d,e,a,b].
                Object[] ar = new Object[count];
                Array.Copy(arr, from, ar, 0, ar.Length);
                Array.Copy(arr, from + count, arr, from, offset);
                Array.Copy(ar, 0, arr, from + offset, ar.Length);
            }
        }
        
        //@param from start index in arr
        //@param count count of elements to shift
        //@param offset move distance
        //any element in the subsequence indicated by from and offset will be thrown out of arr bounds
        public static void Shift(int[] arr, int from, int count, int offset)
        {
            // Same block move as the object overload for int arrays: one element slides by offset,
            // or two adjacent blocks swap using a temporary array the size of the shorter block.
            if (count == 1) {
                int v = arr[from];
                if (offset == 1 || offset == -1) {
                    arr[from] = arr[from + offset];
                    arr[from + offset] = v;
                } else if (offset < 0) {
                    for (int i = from; i > from + offset; i--)
                        arr[i] = arr[i - 1];
                    arr[from + offset] = v;
                } else {
                    for (int i = from; i < from + offset; i++)
                        arr[i] = arr[i + 1];
                    arr[from + offset] = v;
                }
                return;
            }
            // A negative offset turns into moving the preceding -offset elements forward by count.
            if (offset < 0) {
                from += offset;
                int tmp = offset;
                offset = count;
                count = -tmp;
            }
            if (offset == count) {
                for (int i = from + count - 1; i >= from; i--) {
                    int v = arr[i];
                    arr[i] = arr[i + offset];
                    arr[i + offset] = v;
                }
            } else if (offset < count) {
                // The shorter trailing block is buffered while the leading block slides right over
                // it.
                int[] ar = new int[offset];
                Array.Copy(arr, from + count, ar, 0, ar.Length);
                Array.Copy(arr, from, arr, from + offset, count);
                Array.Copy(ar, 0, arr, from, ar.Length);
            } else {
                int[] ar = new int[count];
                Array.Copy(arr, from, ar, 0, ar.Length);
                Array.Copy(arr, from + count, arr, from, offset);
                Array.Copy(ar, 0, arr, from + offset, ar.Length);
            }
        }
        
        //@param from start index in arr
        //@param count count of elements to shift
        //@param offset move distance
        //any element in the subsequence indicated by from and offset will be thrown out of arr bounds
        public static void Shift(long[] arr, int from, int count, int offset)
        {
            // Same block move for long arrays: one element slides by offset, or two adjacent
            // blocks are exchanged.
            if (count == 1) {
                long v = arr[from];
                if (offset == 1 || offset == -1) {
                    arr[from] = arr[from + offset];
                    arr[from + offset] = v;
                } else if (offset < 0) {
                    for (int i = from; i > from + offset; i--)
                        arr[i] = arr[i - 1];
                    arr[from + offset] = v;
                } else {
                    for (int i = from; i < from + offset; i++)
                        arr[i] = arr[i + 1];
                    arr[from + offset] = v;
                }
                return;
            }
            // A negative offset is normalized so that the block before from moves forward.
            if (offset < 0) {
                from += offset;
                int tmp = offset;
                offset = count;
                count = -tmp;
            }
            if (offset == count) {
                for (int i = from + count - 1; i >= from; i--) {
                    long v = arr[i];
                    arr[i] = arr[i + offset];
                    arr[i + offset] = v;
                }
            } else if (offset < count) {
                long[] ar = new long[offset];
                Array.Copy(arr, from + count, ar, 0, ar.Length);
                Array.Copy(arr, from, arr, from + offset, count);
                Array.Copy(ar, 0, arr, from, ar.Length);
            } else {
                // The shorter leading block is buffered while the trailing block slides left.
                long[] ar = new long[count];
                Array.Copy(arr, from, ar, 0, ar.Length);
                Array.Copy(arr, from + count, arr, from, offset);
                Array.Copy(ar, 0, arr, from + offset, ar.Length);
            }
        }
        
        //@param from start index in arr
        //@param count count of elements to shift
        //@param offset move distance
        //any element in the subsequence indicated by from and offset will be thrown out of arr bounds
        public static void Shift(double[] arr, int from, int count, int offset)
        {
            // Same block move for double arrays, with identical index arithmetic and bounds
            // requirements.
            if (count == 1) {
                double v = arr[from];
                if (offset == 1 || offset == -1) {
                    arr[from] = arr[from + offset];
                    arr[from + offset] = v;
                } else if (offset < 0) {
                    for (int i = from; i > from + offset; i--)
                        arr[i] = arr[i - 1];
                    arr[from + offset] = v;
                } else {
                    for (int i = from; i < from + offset; i++)
                        arr[i] = arr[i + 1];
                    arr[from + offset] = v;
                }
                return;
            }
            // A negative offset is rewritten as a forward move of the preceding block.
            if (offset < 0) {
                from += offset;
                int tmp = offset;
                offset = count;
                count = -tmp;
            }
            if (offset == count) {
                for (int i = from + count - 1; i >= from; i--) {
                    double v = arr[i];
                    arr[i] = arr[i + offset];
                    arr[i + offset] = v;
                }
            } else if (offset < count) {
                // The temporary array holds only the shorter of the two blocks being exchanged.
                double[] ar = new double[offset];
                Array.Copy(arr, from + count, ar, 0, ar.Length);
                Array.Copy(arr, from, arr, from + offset, count);
                Array.Copy(ar, 0, arr, from, ar.Length);
            } else {
                double[] ar = new double[count];
                Array.Copy(arr, from, ar, 0, ar.Length);
                Array.Copy(arr, from + count, arr, from, offset);
                Array.Copy(ar, 0, arr, from + offset, ar.Length);
            }
        }
        
        //@param searchedIndex index searched
        //@param rawPos searching in collection from rawPos.0<=rawPos<=collection.Count
        //return 0<=index<=collection.Count if searchedIndex is found else -index-1 so that
        //index:point to where searchedIndex will be if inserted into collection
        //when index is found:collection.GetIndex(index)==searchedIndex
        //
        public static int BinarySearch(IIndexedCollection collection, int searchedIndex, int rawPos)
        {
            // Searches from a guessed position, clamped into [LowPosition, HighPosition], and
            // hands the remaining range to the four-argument overload. A hit returns the position;
            // a miss returns -(insertion position) - 1. An empty collection returns -LowPosition -
            // 1, meaning insert at the low position.
            int lowPos = collection.LowPosition;
            if (collection.Count < 1)
                return -lowPos - 1;
            int highPos = collection.HighPosition;
            if (rawPos < lowPos)
                rawPos = lowPos;
            else if (rawPos > highPos)
                rawPos = highPos;
            int i = collection.GetIndex(rawPos);
            if (searchedIndex == i)
                return rawPos;
            // The target is below the value at rawPos, so it can only lie before rawPos. The lower
            // bound comes from GetMaxDistancePosition with the negative gap, clamped at lowPos, in
            // the role rawPos + searchedIndex - i plays in the IIndexedList overload.
            if (searchedIndex < i) {
                // Below the value at the first position: insert at lowPos.
                if (rawPos == lowPos)
                    return -lowPos - 1;
                return BinarySearch(collection, searchedIndex, Math.Max(lowPos, collection.GetMaxDistancePosition(rawPos, searchedIndex - i)), collection.GetSequencePosition(rawPos, -1));
            }
            // The position after highPos, taken from the collection, means the value would follow
            // the last position.
            if (rawPos == highPos)
                return -collection.GetSequencePosition(highPos, 1) - 1;
            // The target is above the value at rawPos, so the search runs from the next sequence
            // position up to the bound GetMaxDistancePosition gives for the positive gap, capped
            // at highPos.
            return BinarySearch(collection, searchedIndex, collection.GetSequencePosition(rawPos, 1), Math.Min(highPos, collection.GetMaxDistancePosition(rawPos, searchedIndex - i)));
        }
        
        //@param searchedIndex index searched
        //@param lowPos lowest searching position.!=HIGHEST_INTEGER
        //@param highPos highest searching position.!=HIGHEST_INTEGER
        //requirement:lowPos<=highPos
        //return lowPos<=index<=highPos+1 if searchedIndex is found else -index-1 so that
        //index:point to where searchedIndex will be if inserted into collection
        //when index is found:collection.GetIndex(index)==searchedIndex
        //
        public static int BinarySearch(IIndexedCollection collection, int searchedIndex, int lowPos, int highPos)
        {
            // Works like the IIndexedList four-argument overload, but moves through positions only
            // with GetSequencePosition (+1 or -1), GetMaxDistancePosition and GetMiddlePosition.
            // It checks lowPos, caps highPos by the gap, checks highPos, raises lowPos by the gap
            // from the other end, then bisects.
            int i = collection.GetIndex(lowPos);
            if (searchedIndex == i)
                return lowPos;
            if (searchedIndex < i)
                return -lowPos - 1;
            // A one-position range whose value is below the target means insertion at the position
            // after it.
            if (lowPos == highPos)
                return -collection.GetSequencePosition(highPos, 1) - 1;
            // Caps the upper end with the bound measured from lowPos by the positive gap.
            highPos = Math.Min(highPos, collection.GetMaxDistancePosition(lowPos, searchedIndex - i));
            i = collection.GetIndex(highPos);
            if (searchedIndex == i)
                return highPos;
            // Even the capped upper position is below the target, so insertion follows it.
            if (searchedIndex > i)
                return -collection.GetSequencePosition(highPos, 1) - 1;
                
            // The value at highPos exceeds the target, so the lower end moves up to the bound
            // measured back from highPos; highPos itself is excluded since it was just checked.
            lowPos = Math.Max(collection.GetSequencePosition(lowPos, 1), collection.GetMaxDistancePosition(highPos, searchedIndex - i));
            highPos = collection.GetSequencePosition(highPos, -1);
            // The bounds crossed, so the target is absent and belongs at lowPos.
            if (highPos < lowPos)
                return -lowPos - 1;
            if (highPos == lowPos) {
                i = collection.GetIndex(highPos);
                if (searchedIndex < i)
                    return -highPos - 1;
                if (searchedIndex == i)
                    return highPos;
                return -collection.GetSequencePosition(highPos, 1) - 1;
            }
            while (true) {
                // Bisects with the collection's own midpoint. midPos equal to lowPos is treated as
                // a range of at most two positions, settled by checking lowPos and then highPos
                // directly.
                int midPos = collection.GetMiddlePosition(lowPos, highPos);
                i = collection.GetIndex(midPos);
                if (midPos == lowPos) {
                    if (searchedIndex == i)
                        return lowPos;
                    if (searchedIndex < i)
                        return -lowPos - 1;
                    if (lowPos < highPos) {
                        i = collection.GetIndex(highPos);
                        if (searchedIndex == i)
                            return highPos;
                        if (searchedIndex < i)
                            return -highPos - 1;
                    }
                    return -collection.GetSequencePosition(highPos, 1) - 1;
                }
                // The target is below the midpoint value: highPos moves to the position before
                // midPos and lowPos rises to the gap bound from midPos.
                if (searchedIndex < i) {
                    highPos = collection.GetSequencePosition(midPos, -1);
                    if (highPos == lowPos) {
                        i = collection.GetIndex(lowPos);
                        if (searchedIndex == i)
                            return lowPos;
                        if (searchedIndex < i)
                            return -lowPos - 1;
                        // lowPos holds a smaller value and the position before midPos is lowPos,
                        // so the target belongs at midPos.
                        return -midPos - 1;
                    }
                    lowPos = Math.Max(lowPos, collection.GetMaxDistancePosition(midPos, searchedIndex - i));
                } else if (searchedIndex > i) {
                    lowPos = collection.GetSequencePosition(midPos, 1);
                    if (highPos == lowPos) {
                        i = collection.GetIndex(lowPos);
                        if (searchedIndex == i)
                            return lowPos;
                        if (searchedIndex > i)
                            return -collection.GetSequencePosition(highPos, 1) - 1;
                        return -lowPos - 1;
                    }
                    highPos = Math.Min(highPos, collection.GetMaxDistancePosition(midPos, searchedIndex - i));
                } else
                    return midPos;
            }
        }
        
        //@param searchedIndex index searched
        //@param rawPos searching in list from rawPos.0<=rawPos<=list.Count - 1
        //return 0<=index<=list.Count - 1 if searchedIndex is found else -1 if searchedIndex<list[0]
        //else -complementIndex-2
        //complementIndex:i.GetIndex(complementIndex)==searchedIndex
        //
        public static int BinarySearch(IIndexedList list, int searchedIndex, int rawPos)
        {
            // An empty list returns -1, meaning insert at 0. Results otherwise follow the
            // -(insertion position) - 1 encoding, so -highPos - 2 means insert after the last
            // element.
            int highPos = list.Count - 1;
            if (highPos < 0)
                return -1;
            // Clamps the guess into [0, Count - 1].
            if (rawPos < 0)
                rawPos = 0;
            else if (rawPos > highPos)
                rawPos = highPos;
            int i = list.GetIndex(rawPos);
            if (searchedIndex == i)
                return rawPos;
            if (searchedIndex < i) {
                if (rawPos == 0)
                    return -1;
                // The target lies before rawPos, at most i - searchedIndex positions back,
                // provided values strictly increase by at least one per position.
                return BinarySearch(list, searchedIndex, Math.Max(0, rawPos + searchedIndex - i), rawPos - 1);
            }
            // Above the last value: insert at Count.
            if (rawPos == highPos)
                return -highPos - 2;
            // The target lies after rawPos, at most searchedIndex - i positions ahead, for the
            // same reason.
            return BinarySearch(list, searchedIndex, rawPos + 1, Math.Min(highPos, rawPos + searchedIndex - i));
        }
        
        //@param searchedIndex index searched
        //@param lowPos lowest searching position.0<=lowPos
        //@param highPos highest searching position.highPos<list.Count
        //
        //return 0<=index<=i.Count - 1 if searchedIndex is found else -1 if searchedIndex<list[0]
        //else -complementIndex-2
        //complementIndex:list.GetIndex(complementIndex)==searchedIndex
        //
        public static int BinarySearch(IIndexedList list, int searchedIndex, int lowPos, int highPos)
        {
            // Requires values that strictly increase by at least one per position, which lets each
            // comparison narrow the range by the value gap as well as by halving. Example: list
            // [3,5,9], search 7 in [1,2]. The value 5 at position 1 caps highPos at min(2, 1 + 2)
            // = 2; 9 at position 2 is too big, so lowPos = max(2, 2 + 7 - 9) = 2 and highPos = 1.
            // The bounds cross, giving -3, meaning insert at position 2.
            int i = list.GetIndex(lowPos);
            if (searchedIndex == i)
                return lowPos;
            if (searchedIndex < i)
                return -lowPos - 1;
            // A one-position range below the target means insertion right after it.
            if (lowPos == highPos)
                return -highPos - 2;
            // From a position holding i, the value searchedIndex is at most searchedIndex - i
            // positions further on.
            highPos = Math.Min(highPos, lowPos + searchedIndex - i);
            i = list.GetIndex(highPos);
            if (searchedIndex == i)
                return highPos;
            // The capped upper end is still below the target, so it belongs right after highPos.
            if (searchedIndex > i)
                return -highPos - 2;
            
            // The value at highPos exceeds the target by i - searchedIndex, so the target is at
            // least that many positions below highPos; lowPos + 1 is kept since lowPos was
            // checked.
            lowPos = Math.Max(lowPos + 1, highPos + searchedIndex - i);
            highPos--;
            if (highPos < lowPos)
                return -lowPos - 1;
            // A single remaining position is checked directly and decides between before it, at
            // it, or after it.
            if (highPos == lowPos) {
                i = list.GetIndex(highPos);
                if (searchedIndex < i)
                    return -highPos - 1;
                if (searchedIndex == i)
                    return highPos;
                return -highPos - 2;
            }
            while (true) {
                // The floor of the midpoint equals lowPos only when the range holds two positions;
                // that case is settled by direct checks.
                int midPos = (lowPos + highPos) >> 1;
                i = list.GetIndex(midPos);
                if (midPos == lowPos) {
                    if (searchedIndex == i)
                        return lowPos;
                    if (searchedIndex < i)
                        return -lowPos - 1;
                    if (lowPos < highPos) {
                        i = list.GetIndex(highPos);
                        if (searchedIndex == i)
                            return highPos;
                        if (searchedIndex < i)
                            return -highPos - 1;
                    }
                    return -highPos - 2;
                }
                // The target is below the midpoint value: search before midPos, raising lowPos by
                // the gap bound measured back from midPos.
                if (searchedIndex < i) {
                    highPos = midPos - 1;
                    if (highPos == lowPos) {
                        i = list.GetIndex(lowPos);
                        if (searchedIndex == i)
                            return lowPos;
                        if (searchedIndex < i)
                            return -lowPos - 1;
                        // lowPos is midPos - 1 and holds a smaller value, so the target's
                        // insertion position is midPos.
                        return -midPos - 1;
                    }
                    lowPos = Math.Max(lowPos, midPos + searchedIndex - i);
                } else if (searchedIndex > i) {
                    // The target is above the midpoint value: search after midPos.
                    lowPos = midPos + 1;
                    if (highPos == lowPos) {
                        i = list.GetIndex(lowPos);
                        if (searchedIndex == i)
                            return lowPos;
                        // Above the last candidate means insertion after highPos.
                        if (searchedIndex > i)
                            return -highPos - 2;
                        return -lowPos - 1;
                    }
                    // Caps highPos by the positive gap from midPos, since the target is at most
                    // searchedIndex - i positions past it.
                    highPos = Math.Min(highPos, midPos + searchedIndex - i);
                } else
                    return midPos;
            }
        }
	}
}
