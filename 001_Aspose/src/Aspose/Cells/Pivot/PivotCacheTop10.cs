/*
 * Picks the positions whose values fall within a limit counted from one end of the value order,
 * taking values one at a time. Add keeps one ascending list of distinct values, numbers before
 * error values, each with the positions that carry it. After each stored value, RemoveEnd may drop
 * one item from the end chosen by IsAscend. GetTop10 returns the surviving positions as Hashtable
 * keys.
 */
using Aspose.Cells;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.Pivot
{
    /// <summary>
    /// Represents a list of top10 items of pivot table cache field.
    /// </summary>
    internal class PivotCacheTop10
    {
        private bool IsAscend;
        private List<PivotCacheTop10Item> list;
        /// <summary>
        /// Target number of positions to keep; ties can leave more.
        /// </summary>
        private int FilterItemsCount;
        /// <summary>
        /// Number of positions currently held across all items.
        /// </summary>
        private int ActualCount;

        internal PivotCacheTop10(bool isAscend, int count)
        {
            IsAscend = isAscend;
            list = new List<PivotCacheTop10Item>();
            FilterItemsCount = count;
        }

        /// <summary>
        /// Null and empty strings count as 0, doubles and ints are numbers, and error values go to
        /// the error part. Non-empty strings and any other type are ignored: they are neither
        /// stored nor counted.
        /// </summary>
        internal void Add(object value, int index)
        {
            if (value == null)
            {
                Add(0.0, index);
            }
            else if (value is double)
            {
                double d = (double)value;
                Add(d, index);
            }
            else if (value is int)
            {
                double d = (int)value;
                Add(d, index);
            }
            else if (value is ErrorType)
            {
                Add((ErrorType)value, index);
            }
            else if (value is string)
            {
                if (((string)value).Length == 0)
                {
                    Add(0.0, index);
                }
            }
        }

        /// <summary>
        /// Numbers stay ascending and always ahead of error items: the value goes before the first
        /// error item or the first larger number, joins an item with an equal value, or is
        /// appended.
        /// </summary>
        private void Add(double doubleValue, int index)
        {
            bool added = false;
            for (int i = 0; i < list.Count; i++)
            {
                PivotCacheTop10Item item = list[i];
                if (item.Value is ErrorType)
                {
                    PivotCacheTop10Item itemt = new PivotCacheTop10Item();
                    itemt.Value = doubleValue;
                    itemt.Indexes.Add(index);
                    list.Insert(i, itemt);
                    added = true;
                    break;
                }
                double cvalue = (double)item.Value;
                if (cvalue == doubleValue)
                {
                    item.Indexes.Add(index);
                    added = true;
                    break;
                }
                else if (doubleValue < cvalue)
                {
                    PivotCacheTop10Item itemt = new PivotCacheTop10Item();
                    itemt.Value = doubleValue;
                    itemt.Indexes.Add(index);
                    list.Insert(i, itemt);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                PivotCacheTop10Item itemt = new PivotCacheTop10Item();
                itemt.Value = doubleValue;
                itemt.Indexes.Add(index);
                list.Add(itemt);
            }
            RemoveEnd();
        }

        /// <summary>
        /// Runs after every stored value. Once ActualCount passes FilterItemsCount, it considers
        /// the first item (lowest value) when IsAscend and the last otherwise, and drops it only if
        /// the positions left would still reach the limit, so ties are never split. Example, limit
        /// 2 ascending: adding 5, 3, 3 keeps all three; adding 7 then drops the 3 item, leaving the
        /// positions of 5 and 7.
        /// </summary>
        private void RemoveEnd()
        {
            ActualCount++;
            if (ActualCount > FilterItemsCount)
            {
                PivotCacheTop10Item item = null;
                if (IsAscend)
                {
                    item = list[0];
                }
                else
                {
                    item = list[list.Count - 1];
                }
                if (ActualCount - item.Indexes.Count >= FilterItemsCount)
                {
                    if (IsAscend)
                    {
                        list.RemoveAt(0);
                    }
                    else
                    {
                        list.RemoveAt(list.Count - 1);
                    }
                    ActualCount -= item.Indexes.Count;
                }
            }
        }
        
        /// <summary>
        /// Skips number items, then joins an error item of equal rank from
        /// EnumHelper.GetErrorTypeRank or goes before the first higher rank; otherwise it is
        /// appended, so errors sort after all numbers.
        /// </summary>
        private void Add(ErrorType errorType, int index)
        {
            bool added = false;
            int ret = EnumHelper.GetErrorTypeRank(errorType);
            for (int i = 0; i < list.Count; i++)
            {
                PivotCacheTop10Item item = list[i];
                if (item.Value is ErrorType)
                {
                    int rank = EnumHelper.GetErrorTypeRank((ErrorType)item.Value);
                    if (ret == rank)
                    {
                        item.Indexes.Add(index);
                        added = true;
                        break;
                    }
                    else if (ret < rank)
                    {
                        PivotCacheTop10Item itemt = new PivotCacheTop10Item();
                        itemt.Value = errorType;
                        itemt.Indexes.Add(index);
                        list.Insert(i, itemt);
                        added = true;
                        break;
                    }
                }
            }
            if (!added)
            {
                PivotCacheTop10Item itemt = new PivotCacheTop10Item();
                itemt.Value = errorType;
                itemt.Indexes.Add(index);
                list.Add(itemt);
            }
            RemoveEnd();
        }

        /// <summary>
        /// Flattens the surviving items into a Hashtable keyed by position with value true;
        /// Hashtable.Add throws if the same position was added twice.
        /// </summary>
        internal Hashtable GetTop10()
        {
            Hashtable ht = new Hashtable();
            for (int i = 0; i < list.Count; i++)
            {
                PivotCacheTop10Item item = list[i];
                for (int j = 0; j < item.Indexes.Count; j++)
                {
                    ht.Add(item.Indexes[j], true);
                }
            }
            return ht;
        }
    }

    /// <summary>
    /// One distinct value and every position passed to Add with it.
    /// </summary>
    internal class PivotCacheTop10Item
    {
        internal object Value;
        internal System.Collections.ArrayList Indexes = new System.Collections.ArrayList();
    }
}
