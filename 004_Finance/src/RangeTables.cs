/*
 * Turns styled text runs into index tables and flat segments. BuildRunTable registers each run's
 * style node with a SheetCollection, builds a sorted map from character offset to style index
 * number and packs it into 4-byte entries. MergeRanges splits the text at every run boundary and
 * gives each segment one merged CellStyle, using a default style where no run covers it.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

internal sealed class RangeTables
{
    public RangeTables()
    {
    }

    /// <summary>
    /// Runs without an existing node are skipped. For each other run, its start key takes the
    /// cached node's index, and later keys are adjusted against the run's end, its start plus
    /// GetEndIndex. Example: for text of length 10 and default 0, one run at 2 with GetEndIndex 3
    /// and index 5 gives {2:5, 5:0}.
    /// </summary>
    internal static byte[] BuildRunTable(int defaultIndex, string text, CountedNode[] runs, SheetCollection sheets)
    {
        SortedList sortedList = new SortedList();
        for (int i = 0; i < runs.Length; i++)
        {
            CountedNode run = runs[i];
            if (run.GetExistingNode() != null)
            {
                sheets.AddItem(run.GetExistingNode());
                // A run reaching the end of the text covers everything after its start, so all
                // later keys are dropped.
                if (run.GetStartIndex() + run.GetEndIndex() >= text.Length)
                {
                    sortedList[run.GetStartIndex()] = run.GetCachedNode().GetIndexNumber();
                    int num = sortedList.IndexOfKey(run.GetStartIndex());
                    while (sortedList.Count - 1 > num)
                    {
                        sortedList.RemoveAt(sortedList.Count - 1);
                    }
                }
                else
                {
                    sortedList[run.GetStartIndex()] = run.GetCachedNode().GetIndexNumber();
                    int num = sortedList.IndexOfKey(run.GetStartIndex());
                    // When the start is the last key, an end key with defaultIndex is added, so
                    // text after the run returns to the default.
                    if (num == sortedList.Count - 1)
                    {
                        sortedList[run.GetStartIndex() + run.GetEndIndex()] = defaultIndex;
                    }
                    else
                    {
                        // Walks later keys. A key inside the run is removed when its successor is
                        // also inside or at the end; when the successor lies beyond the end, the
                        // end key gets this run's index and the walk stops. A key exactly at the
                        // end stops the walk, and a key beyond it adds an end key with
                        // defaultIndex.
                        for (int j = num + 1; j < sortedList.Count - 1; j++)
                        {
                            int num2 = (int)sortedList.GetKey(j);
                            if (num2 < run.GetStartIndex() + run.GetEndIndex())
                            {
                                num2 = (int)sortedList.GetKey(j + 1);
                                if (num2 <= run.GetStartIndex() + run.GetEndIndex())
                                {
                                    sortedList.RemoveAt(j);
                                    j--;
                                }
                                else if (num2 > run.GetStartIndex() + run.GetEndIndex())
                                {
                                    sortedList[run.GetStartIndex() + run.GetEndIndex()] = run.GetCachedNode().GetIndexNumber();
                                    break;
                                }
                            }
                            else
                            {
                                if (num2 <= run.GetStartIndex() + run.GetEndIndex())
                                {
                                    break;
                                }
                                sortedList[run.GetStartIndex() + run.GetEndIndex()] = defaultIndex;
                            }
                        }
                    }
                }
            }
        }
        // Each entry is a 16-bit offset followed by a 16-bit index, in BitConverter's machine byte
        // order; the ushort casts keep only 16 bits. The example above packs to 8 bytes.
        byte[] array = new byte[sortedList.Count * 4];
        for (int k = 0; k < sortedList.Count; k++)
        {
            int num3 = (int)sortedList.GetKey(k);
            int num4 = (int)sortedList.GetByIndex(k);
            Array.Copy(BitConverter.GetBytes((ushort)num3), 0, array, 4 * k, 2);
            Array.Copy(BitConverter.GetBytes((ushort)num4), 0, array, 4 * k + 2, 2);
        }
        return array;
    }

    /// <summary>
    /// Example: length 10 with runs [0,6) and [4,10) gives boundaries 0, 4, 6 and 10. The segments
    /// are [0,4) from the first run, [4,6) from the first merged with the second, and [6,10) from
    /// the second.
    /// </summary>
    internal static void MergeRanges(ArrayList runs, int length, CellStyle defaultStyle, bool active)
    {
        ArrayList arrayList = new ArrayList();
        if (!arrayList.Contains(0))
        {
            arrayList.Add(0);
        }
        if (!arrayList.Contains(length))
        {
            arrayList.Add(length);
        }
        for (int i = 0; i < runs.Count; i++)
        {
            CountedNode run = (CountedNode)runs[i];
            if (!arrayList.Contains(run.GetStartIndex()))
            {
                arrayList.Add(run.GetStartIndex());
            }
            if (!arrayList.Contains(run.GetStartIndex() + run.GetEndIndex()))
            {
                arrayList.Add(run.GetStartIndex() + run.GetEndIndex());
            }
        }
        arrayList.Sort();
        Hashtable hashtable = new Hashtable();
        ArrayList arrayList2 = new ArrayList();
        for (int j = 0; j < arrayList.Count - 1; j++)
        {
            int num = (int)arrayList[j];
            int num2 = (int)arrayList[j + 1];
            if (num2 <= num + length)
            {
                CountedNode run = null;
                bool flag = false;
                for (int k = 0; k < runs.Count; k++)
                {
                    run = (CountedNode)runs[k];
                    // The first run covering a segment, in list order, supplies a CopyFrom copy in
                    // a new CountedNode keyed by the segment start. Later covering runs are merged
                    // into it with MergeFrom, so only their changed properties override it.
                    if (num >= run.GetStartIndex() && num2 <= run.GetStartIndex() + run.GetEndIndex())
                    {
                        if (hashtable.Contains(num))
                        {
                            ((CountedNode)hashtable[num]).GetCachedNode().MergeFrom(run.GetCachedNode());
                        }
                        else
                        {
                            CountedNode run2 = new CountedNode(num, num2 - num, run.Source, run.GetActive());
                            run2.GetCachedNode().CopyFrom(run.GetCachedNode());
                            arrayList2.Add(run2);
                            hashtable[num] = run2;
                        }
                        flag = true;
                    }
                }
                // A segment that no run covers gets a node whose cached style is defaultStyle
                // itself, built with its Sheet and the active argument.
                if (!flag)
                {
                    CountedNode run3 = new CountedNode(num, num2 - num, defaultStyle.Sheet, active);
                    run3.SetCachedNode(defaultStyle);
                    arrayList2.Add(run3);
                }
            }
        }
        // The list is refilled in place, so callers holding runs see the segments in offset order.
        runs.Clear();
        runs.AddRange(arrayList2);
    }
}
