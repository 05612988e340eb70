/*
 * Splits a total width into equal columns separated by a fixed gap and keeps a cursor over them.
 * Callers move the cursor with NextColumn, first checking HasNextColumn, because moving past the
 * last column throws. ComputeMaxHeight stores the tallest column's eplr value in epld. The
 * structure override applies either epls(1) or eplt to the layout and to every column, depending
 * on the alignment mode.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ColumnLayout : LayoutBase
{
    private List<Column> columns;
    private int columnCount;
    private int columnGap;
    private int columnWidth;
    private int currentIndex;
    public ColumnLayout(int count, int gap, int width)
    {
        epmi(nlm.dowf, true);
        columnCount = count;
        columnGap = gap;
        // The width must be stored before InitColumns runs, because the column width is derived
        // from eplc.
        eplc = width;
        currentIndex = 0;
        InitColumns();
    }

    private void InitColumns()
    {
        columns = new List<Column>(columnCount);
        // For width 300, 3 columns and gap 15: (300 - 2*15) / 3 = 90. Integer division drops any
        // remainder, and a count of 0 divides by zero.
        columnWidth = (eplc - (columnCount - 1) * columnGap) / columnCount;
        for (int i = 0; i < columnCount; i++)
        {
            Column item = new Column(columnWidth);
            columns.Add(item);
        }
    }

    public int GetColumnCount()
    {
        return columnCount;
    }

    public int GetColumnWidth()
    {
        return columnWidth;
    }

    public int GetElementCount()
    {
        return __n66182d4b39c915a07b7914a8();
    }

    public Column GetColumn(int index)
    {
        if (index >= 0 && index < columnCount)
        {
            return columns[index];
        }
        // The message reports the rejected index and the highest valid index, columnCount - 1.
        object[] args = {
            StringTable2.ezih(935703607),
            index,
            StringTable2.ezih(935704018),
            columnCount - 1,
            StringTable2.ezih(935704056)
        };
        throw new ArgumentException(string.Concat(args));
    }

    public Column GetCurrentColumn()
    {
        return GetColumn(currentIndex);
    }

    public int GetCurrentIndex()
    {
        return currentIndex;
    }

    public Column NextColumn()
    {
        if (HasNextColumn())
        {
            currentIndex++;
            return GetColumn(currentIndex);
        }
        throw new InvalidOperationException(StringTable2.ezih(935703950));
    }

    /// <summary>
    /// True while the cursor is before the last column, so with a single column it is never true.
    /// </summary>
    public bool HasNextColumn()
    {
        return currentIndex < columnCount - 1;
    }

    public void ComputeMaxHeight()
    {
        // Starting from int.MinValue lets any real value win. With zero columns, epld ends as
        // int.MinValue.
        int maxHeight = int.MinValue;
        for (int i = 0; i < columnCount; i++)
        {
            maxHeight = Math.Max(maxHeight, GetColumn(i).eplr());
        }
        epld = maxHeight;
    }

    /// <summary>
    /// Sums the burr counts across all columns, skipping null columns or null lists; the layout is
    /// empty only if that total is 0.
    /// </summary>
    public bool IsEmpty()
    {
        int num = 0;
        for (int i = 0; i < GetColumnCount(); i++)
        {
            Column column = GetColumn(i);
            if (column != null && column.burr() != null)
            {
                num += column.burr().Count;
            }
        }
        return num == 0;
    }

    public override void __ncdecdeb0c1c2b72037a21151(IPageStructure structure)
    {
        // Relative alignment applies epls(1) to the layout and to every column. Any other mode
        // applies eplt to all of them.
        if (((AlignmentMode)structure.__n7e266bd40e3a5ec087a528cf().dlgi()) == AlignmentMode.PR_RELATIVE_ALIGN)
        {
            epls(1);
            foreach (Column column in columns)
            {
                column.epls(1);
            }
            return;
        }
        eplt();
        foreach (Column column2 in columns)
        {
            column2.eplt();
        }
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(base.ToString());
        if (columnCount > 1)
        {
            stringBuilder.Append(StringTable2.ezih(935703986)).Append(columnCount);
            stringBuilder.Append(StringTable2.ezih(935703872)).Append(columnWidth);
            stringBuilder.Append(StringTable2.ezih(935703894)).Append(currentIndex);
            stringBuilder.Append('}');
        }
        return stringBuilder.ToString();
    }
}
