/*
 * Sorts cache item values and returns their positions, the index arguments given to Add, in sorted
 * order. Add routes each value into a per-type list: numbers (ints and DateTimes converted to
 * doubles), strings, errors, true, false and nulls. The number, string and error lists are kept
 * ordered by insertion as values arrive. ToSortedArrayList concatenates the lists in a group order
 * set by IsAscend, and Reset empties them so the instance can be reused with the same flags.
 */
using Aspose.Cells;
using System;
using System.Collections;

namespace Aspose.Cells.Pivot
{
    internal class PivotCacheSortList
    {
        /// <summary>
        /// numberList exists from here on because the number Add uses it without a null check;
        /// stringList is created up front only when isData is false, and otherwise lazily by the
        /// string Add.
        /// </summary>
        internal PivotCacheSortList(bool isData, bool isAscend)
        {
            this.numberList = new ArrayList();
            this.IsData = isData;
            this.IsAscend = isAscend;
            if (!isData)
            {
                this.stringList = new ArrayList();
            }
        }
        /// <summary>
        /// When true, nulls form their own group; when false, they sort as the number 0.
        /// </summary>
        internal bool IsData;
        /// <summary>
        /// Sets the group order in ToSortedArrayList and how equal numbers are placed.
        /// </summary>
        internal bool IsAscend;
        private ArrayList stringList;
        private ArrayList numberList;
        private ArrayList trueList;
        private ArrayList falseList;
        private ArrayList nullList;
        /// <summary>
        /// Number of Add(object, ...) calls since construction or Reset; it sizes the array
        /// ToSortedArrayList returns.
        /// </summary>
        private int count;

        /// <summary>
        /// Every call raises count, whatever the value's type.
        /// </summary>
        internal void Add(object value, int index, bool isNullItem)
        {
            count++;
            if (value == null)
            {
                // Nulls get their own list only when IsData is true.
                if (this.IsData)
                {
                    if (this.nullList == null)
                    {
                        this.nullList = new ArrayList();
                    }
                    this.nullList.Add(index);
                    return;
                }
                else
                {
                    // With IsData false a null sorts as the number 0, carrying the caller's
                    // isNullItem flag.
                    value = 0d;
                }
            }
            
            // Error values are routed before the type-code switch so they always land in the error
            // group.
            if (value is ErrorType)
            {
                this.Add((ErrorType)value, index);
                return;
            }
            // Int32 is widened to double and DateTime becomes a serial number through
            // CellsHelper.GetDoubleFromDateTime, so both sort with the other numbers.
            switch (System.Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.String:
                    this.Add((string)value, index);
                    break;
                case TypeCode.Boolean:
                    this.Add((bool)value, index);
                    break;
                case TypeCode.Int32:
                    this.Add((double)((int)value), index, isNullItem);
                    break;
                case TypeCode.Double:
                    this.Add((double)value, index, isNullItem);
                    break;
                case TypeCode.DateTime:
                    DateTime dt = (DateTime)value;
                    this.Add(CellsHelper.GetDoubleFromDateTime(dt, false), index, isNullItem);
                    break;
                case TypeCode.Decimal:
                    break;
            }
        }

        /// <summary>
        /// One boxed entry of numberList: the sort key, the caller's position, and the isNullItem
        /// flag that only matters for ties in descending mode.
        /// </summary>
        private struct CacheSortNumberValue
        {
            internal double Value;
            internal int Index;
            internal bool isNullItem;
        }

        /// <summary>
        /// Insertion sort that keeps numberList ascending: the value goes before the first larger
        /// entry, or at the end. In ascending mode a tie is passed over, so equal values keep
        /// arrival order. Example: adding 3, 1, 3 with indexes 0, 1, 2 gives [1(1), 3(0), 3(2)].
        /// </summary>
        private void Add(double doubleValue, int index, bool isNullItem)
        {
            CacheSortNumberValue tmp;
            tmp.Value = doubleValue;
            tmp.Index = index;
            tmp.isNullItem = isNullItem;
            bool added = false;
            for (int i = 0; i < this.numberList.Count; i++)
            {
                CacheSortNumberValue cvalue = (CacheSortNumberValue)this.numberList[i];
                if (doubleValue < cvalue.Value)
                {
                    this.numberList.Insert(i, tmp);
                    added = true;
                    break;
                }
                else if (doubleValue == cvalue.Value && !this.IsAscend)
                {
                    // Descending tie: the new value goes before the existing equal entry, which
                    // the reverse read in ToSortedArrayList turns into arrival order; if that
                    // entry has isNullItem set, the new value goes after it instead and so comes
                    // out ahead of it.
                    if (cvalue.isNullItem)
                    {
                        i++;
                    }
                    this.numberList.Insert(i, tmp);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                this.numberList.Add(tmp);
            }
        }

        /// <summary>
        /// Created on the first error value and dropped by Reset.
        /// </summary>
        ArrayList errorList = null;

        private struct CacheSortErrorValue
        {
            internal ErrorType Value;
            internal int Index;
        }

        /// <summary>
        /// Inserted before the first entry that EnumHelper.CompareErrorType ranks above it, so
        /// equal errors keep arrival order.
        /// </summary>
        private void Add(ErrorType errorType, int index)
        {
            if (this.errorList == null)
            {
                this.errorList = new ArrayList();
            }
            CacheSortErrorValue tmp;
            tmp.Value = errorType;
            tmp.Index = index;
            bool added = false;
            for (int i = 0; i < this.errorList.Count; i++)
            {
                CacheSortErrorValue cvalue = (CacheSortErrorValue)this.errorList[i];
                if (EnumHelper.CompareErrorType(errorType, cvalue.Value) < 0)
                {
                    this.errorList.Insert(i, tmp);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                this.errorList.Add(tmp);
            }
        }

        private struct CacheSortStringValue
        {
            internal string Value;
            internal int Index;
        }
        /// <summary>
        /// Same insertion scheme as errors, ordered by string.Compare with its default
        /// culture-sensitive comparison; the list is recreated here if Reset dropped it.
        /// </summary>
        private void Add(string stringValue, int index)
        {
            if (this.stringList == null)
            {
                this.stringList = new ArrayList();
            }
            CacheSortStringValue tmp;
            tmp.Value = stringValue;
            tmp.Index = index;
            bool added = false;
            for (int i = 0; i < this.stringList.Count; i++)
            {
                CacheSortStringValue cvalue = (CacheSortStringValue)this.stringList[i];
                if (string.Compare(stringValue, cvalue.Value) == -1)
                {
                    this.stringList.Insert(i, tmp);
                    added = true;
                    break;
                }
            }
            if (!added)
            {
                this.stringList.Add(tmp);
            }
        }

        /// <summary>
        /// Booleans need no ordering within a value, so each index is appended to the true or false
        /// list in arrival order.
        /// </summary>
        private void Add(bool boolValue, int index)
        {
            if (boolValue)
            {
                if (this.trueList == null)
                {
                    this.trueList = new ArrayList();
                }
                this.trueList.Add(index);
            }
            else
            {
                if (this.falseList == null)
                {
                    this.falseList = new ArrayList();
                }
                this.falseList.Add(index);
            }
        }

        /// <summary>
        /// numberList is cleared rather than dropped because the number Add uses it without a null
        /// check; the other lists are recreated on demand. IsData and IsAscend stay as set.
        /// </summary>
        internal void Reset()
        {
            this.stringList = null;
            this.numberList.Clear();
            this.falseList = null;
            this.trueList = null;
            this.nullList = null;
            this.errorList = null;
            this.count = 0;
        }
        
        /// <summary>
        /// Concatenates the groups into an array of count positions. Ascending order is numbers,
        /// strings, false, true, errors, nulls; descending reverses that group order and reads the
        /// sorted lists backwards, while the true, false and null lists keep arrival order. Example
        /// with IsData true, adding 3, "b", true, 1, null at indexes 0 to 4: ascending gives [3, 0,
        /// 1, 2, 4], descending [4, 2, 1, 0, 3].
        /// </summary>
        internal int[] ToSortedArrayList()
        {
            int[] arrayIndex = new int[this.count];
            int index = 0;
            if (!this.IsAscend)
            {
                if (this.nullList != null)
                {
                    for (int i = 0; i < this.nullList.Count; i++)
                    {
                        arrayIndex[index++] = (int)this.nullList[i];
                    }
                }
                if (this.errorList != null)
                {
                    // Read backwards so the highest-ranked error comes first.
                    for (int i = this.errorList.Count - 1; i >= 0; i--)
                    {
                        CacheSortErrorValue cvalue = (CacheSortErrorValue)this.errorList[i];
                        arrayIndex[index++] = cvalue.Index;
                    }
                }
                if (this.trueList != null)
                {
                    for (int i = 0; i < this.trueList.Count; i++)
                    {
                        arrayIndex[index++] = (int)this.trueList[i];
                    }
                }
                if (this.falseList != null)
                {
                    for (int i = 0; i < this.falseList.Count; i++)
                    {
                        arrayIndex[index++] = (int)this.falseList[i];
                    }
                }
                if (this.stringList != null)
                {
                    for (int i = this.stringList.Count - 1; i >= 0; i--)
                    {
                        CacheSortStringValue str = (CacheSortStringValue)this.stringList[i];
                        arrayIndex[index++] = str.Index;
                    }
                }
                //double
                if (this.numberList != null)
                {
                    // Read backwards so the highest number comes first; Add(double) placed ties so
                    // that this reverse read keeps them in arrival order.
                    for (int i = this.numberList.Count - 1; i >= 0; i--)
                    {
                        CacheSortNumberValue cvalue = (CacheSortNumberValue)this.numberList[i];
                        arrayIndex[index++] = cvalue.Index;
                    }
                }
            }
            else
            {                
                if (this.numberList != null)
                {
                    for (int i = 0; i < this.numberList.Count; i++)
                    {
                        CacheSortNumberValue cvalue = (CacheSortNumberValue)this.numberList[i];
                        arrayIndex[index++] = cvalue.Index;
                    }
                }
                if (this.stringList != null)
                {
                    for (int i = 0; i < this.stringList.Count; i++)
                    {
                        CacheSortStringValue str = (CacheSortStringValue)this.stringList[i];
                        arrayIndex[index++] = str.Index;
                    }
                }
                if (this.falseList != null)
                {
                    for (int i = 0; i < this.falseList.Count; i++)
                    {
                        arrayIndex[index++] = (int)this.falseList[i];
                    }
                }
                if (this.trueList != null)
                {
                    for (int i = 0; i < this.trueList.Count; i++)
                    {
                        arrayIndex[index++] = (int)this.trueList[i];
                    }
                }
                if (this.errorList != null)
                {
                    for (int i = 0; i < this.errorList.Count; i++)
                    {
                        CacheSortErrorValue cvalue = (CacheSortErrorValue)this.errorList[i];
                        arrayIndex[index++] = cvalue.Index;
                    }
                }
                // Nulls close the ascending order and open the descending one.
                if (this.nullList != null)
                {
                    for (int i = 0; i < this.nullList.Count; i++)
                    {
                        arrayIndex[index++] = (int)this.nullList[i];
                    }
                }
            }            

            return arrayIndex;
        }
    }
}
