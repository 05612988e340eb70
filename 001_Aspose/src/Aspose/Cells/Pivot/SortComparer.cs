/*
 * Orders pivot item values of mixed types through the non-generic IComparer. Strings are ordered
 * by the ranks in a lookup table when the table has entries, and otherwise by the workbook's
 * globalization compare. Numbers of type double, long and int compare with each other by value,
 * and DateTimes compare with each other. Across types, ascending order puts numbers first, then
 * strings, then DateTimes, with null last. Descending order reverses each of these results.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Aspose.Cells.Date;
using Aspose.Cells.Rendering;
using Aspose.Cells.Tables;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Utility;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering.Editors;
using Aspose.Cells.Text;
using Aspose.Cells.BinaryRecord.Pivot;
using Aspose.Cells.BinaryRecord;
using Aspose.Cells.Rendering.Editors.Renders;
using Aspose.Cells.Interop;
using Aspose.Cells.Conditionalformatting;
using Aspose.Cells.Properties;
using Aspose.Cells.Serialization;
using Aspose.Cells.Conditionalformatting.Rules;
using Aspose.Cells.PercentageCalc;
using Aspose.Cells.Tables.AutoFilter;
using Aspose.Cells.Progress;

namespace Aspose.Cells.Pivot
{
    internal class SortComparer : IComparer
    {
        private bool m_ascending;
        private Hashtable m_table;
        private WorkbookSettings settings;

        /// <summary>
        /// table maps a string to an int rank. Hashtable's indexer gives null for a missing key,
        /// and Compare relies on that.
        /// </summary>
        internal SortComparer(bool ascending, Hashtable table, WorkbookSettings settings)
        {
            m_ascending = ascending;
            m_table = table;
            this.settings = settings;
        }

        /// <summary>
        /// Converts by formatting the number as text and parsing it back with
        /// OpenXMLUtil.ParseDouble, not by a cast. The int overload below does the same.
        /// </summary>
        private double ConvertToDouble(long i)
        {
            return OpenXMLUtil.ParseDouble(Aspose.Cells.Internal.Porting.PalFormatter.LongToStr(i));
        }
        private double ConvertToDouble(int i)
        {
            return  OpenXMLUtil.ParseDouble(OpenXMLUtil.CvtToString(i));
        }

        public int Compare(object x, object y)
        {
            if (x is string)
            {
                if (y is string)
                {
                    // With a non-empty table, ranked strings go before unranked ones in ascending
                    // order. Two unranked strings fall back to string.CompareTo, which uses the
                    // current culture. For example, with {"b":0, "a":1}, ascending Compare("b",
                    // "a") compares 0 with 1 and gives -1, so "b" sorts first.
                    if (m_table.Count != 0)
                    {
                        object a1 = m_table[x];
                        object b1 = m_table[y];
                        if (a1 != null && b1 != null)
                        {
                            // The table values are unboxed as int, so any other value type throws
                            // InvalidCastException.
                            return m_ascending ? ((int)a1).CompareTo((int)b1) : ((int)b1).CompareTo((int)a1);
                        }
                        else if (a1 != null && b1 == null)
                        {
                            return m_ascending ? -1 : 1;
                        }
                        else if (a1 == null && b1 != null)
                            return m_ascending ? 1 : -1;
                        else return m_ascending ? ((string)x).CompareTo((string)y) : ((string)y).CompareTo((string)x);
                    }
                    else
                    {
                        if (m_ascending) return this.settings.GlobalizationSettings.Compare((string)x, (string)y, true);
                        return this.settings.GlobalizationSettings.Compare((string)y, (string)x, true);
                    }
                }
                // Numbers of any of the three types sort before strings in ascending order.
                if (y is double) return m_ascending ? 1 : -1;
                if (y is int || y is long) return m_ascending ? 1 : -1;
                if (y is DateTime)
                {
                    return m_ascending ? -1 : 1;
                }
                if (y == null)
                {
                    return m_ascending ? -1 : 1;
                }
            }
            else if (x is double)
            {
                if (y is string)
                {
                    return m_ascending ? -1 : 1;
                }
                // An int or long on the right is turned into a double before comparing. For
                // example, 2.5 against int 3 compares 2.5 with 3.0 and gives -1 in ascending
                // order.
                if (y is double || y is int || y is long)
                {
                    if (y is double)
                    {
                        return m_ascending ? ((double)x).CompareTo((double)y) : ((double)y).CompareTo((double)x);
                    }
                    else if (y is int)
                    {
                        return m_ascending ? ((double)x).CompareTo(ConvertToDouble((int)y)) : ConvertToDouble((int)y).CompareTo((double)x);
                    }
                    else 
                    {
                        return m_ascending ? ((double)x).CompareTo(ConvertToDouble((long)y)) : ConvertToDouble((long)y).CompareTo((double)x);
                    }
                }
                if (y is DateTime)
                {
                    return m_ascending ? -1 : 1;
                }
                if (y == null)
                {
                    return m_ascending ? -1 : 1;
                }
            }
            else if (x is long)
            {
                if (y is string)
                {
                    return m_ascending ? -1 : 1;
                }
                if (y is double)
                {
                    // A long on the left is compared through its double form, whatever the type on
                    // the right.
                    return m_ascending ? ConvertToDouble((long)x).CompareTo((double)y) : ((double)y).CompareTo(ConvertToDouble((long)x));
                }
                if (y is long)
                {
                    return m_ascending ? ConvertToDouble((long)x).CompareTo(ConvertToDouble((long)y)) : ConvertToDouble((long)y).CompareTo(ConvertToDouble((long)x));
                }
                if (y is int)
                {
                    return m_ascending ? ConvertToDouble((long)x).CompareTo(ConvertToDouble((int)y)) : ConvertToDouble((int)y).CompareTo(ConvertToDouble((long)x));
                }
                if (y is DateTime)
                {
                    return m_ascending ? -1 : 1;
                }
                if (y == null)
                {
                    return m_ascending ? -1 : 1;
                }
            }
            else if (x is int)
            {
                if (y is string)
                {
                    return m_ascending ? -1 : 1;
                }
                if (y is double)
                {
                    return m_ascending ? ConvertToDouble((int)x).CompareTo((double)y) : ((double)y).CompareTo(ConvertToDouble((int)x));
                }
                if (y is long)
                {
                    return m_ascending ? ConvertToDouble((int)x).CompareTo(ConvertToDouble((long)y)) : ConvertToDouble((long)y).CompareTo(ConvertToDouble((int)x));
                }
                if (y is int)
                {
                    // Only int against int compares the raw values without converting them.
                    return m_ascending ? ((int)x).CompareTo((int)y) : ((int)y).CompareTo((int)x);
                }
                if (y is DateTime)
                {
                    return m_ascending ? -1 : 1;
                }
                if (y == null)
                {
                    return m_ascending ? -1 : 1;
                }
            }
            else if (x is DateTime)
            {
                // DateTime sorts after strings and every number type in ascending order.
                if (y is string) return m_ascending ? 1 : -1;
                if (y is double) return m_ascending ? 1 : -1;
                if (y is long) return m_ascending ? 1 : -1;
                if (y is int) return m_ascending ? 1 : -1;
                if (y is DateTime)
                {
                    return m_ascending ? ((DateTime)x).CompareTo((DateTime)y) : ((DateTime)y).CompareTo((DateTime)x);
                }
                if (y == null)
                {
                    return m_ascending ? -1 : 1;
                }
            }
            else if (x == null) return y == null ? 0 : (m_ascending ? 1 : -1);
            // This is reached when x has any other type, or when a handled x meets an unhandled y.
            // The result is 1 in ascending order, so such an x sorts after y. The null branch
            // above returns 0 only when both values are null.
            return m_ascending ? 1 : -1;
        }
    }
    }
