/*
 * Lays out rows stacked top to bottom inside a container and sizes cells from column widths taken
 * from a DrawingElement parent. The visible cells of each row are laid out first to find the row
 * height, and then each cell gets the width of the columns its span covers. A second pass walks
 * cell positions across all rows and sets each cell's size and its x offset within its row. If
 * every span is 0 or 1, each position takes the widest span-1 width found there and the container
 * width grows by their sum. Otherwise cells keep their span widths and the container width becomes
 * the widest row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class RowLayout2 : LayoutContainer2
{
    /// <summary>
    /// Stays null when the parent is not a DrawingElement, and every span width then comes out as
    /// -1.
    /// </summary>
    private float[] _columnWidths;

    public RowLayout2(IColorProfileHolder parent) : base(parent)
    {
        //Get the parent's column widths, if the parent is a drawing element
        if (parent is DrawingElement)
        {
            _columnWidths = ((DrawingElement)parent).GetWidths();
        }
    }

    /// <summary>
    /// Retrive value according to span count from column widths array
    /// </summary>
    /// <param name="index">Starting index</param>
    /// <param name="count">Spans or number of values to retrive</param>
    private float GetWidthFromSpanAndReduceIndex(ref int index, int count)
    {
        // Returns -1 when there are no widths or index is past the end. For example, widths
        // {10,20,30} with index 1 and count 5 sum 20+30=50, stop at the array end and leave index
        // at 3.
        if (_columnWidths == null || _columnWidths.Length - 1 < index)
        {
            return -1;
        }

        float width = 0f;
        if (count == -1)
        {
            count = _columnWidths.Length - index;
        }
        while (index < _columnWidths.Length && count-- > 0)
        {
            width = width + _columnWidths[index];
            index++;
        }
        return width;
    }

    internal override void ApplyLayout()
    {
        IColorProfileHolder gu;
        LayoutContainer2 gucp;
        LayoutContainer2 parent;
        List<LayoutContainer2> _rowsInformation = new List<LayoutContainer2>();
        List<List<CellSlot>> _cellInformation = new List<List<CellSlot>>();
        List<float> _actualHeight = new List<float>();
        int maxcellsInRow = 0;
        float rowWidthDelta = 0f;

        bool equalWidh = false;

        if (spacing != null)
        {
            accumulatedHeight += spacing.GetTopMargin();
        }

        foreach (LayoutBox9 item in children)
        {
            gu = item.GetElement() as IColorProfileHolder;
            // The first child that is not a row element returns early; rows before it are already
            // stacked, but the column pass does not run.
            if (gu == null || gu.GetColorProfile() != LayoutFlow.Row)
            {
                return;
            }

            parent = item as LayoutContainer2;
            if (parent == null || parent.GetElementKind() != LayoutFlow.Row)
            {
                throw new ArgumentException();
            }

            float rowHeight = 0f;

            #region Adjust layout for internal cells
            foreach (LayoutBox9 child in parent.children)
            {
                if (!child.IsHidden())
                {
                    gucp = child as LayoutContainer2;
                    if (gucp != null)
                    {
                        // Nested containers are laid out first so that their accumulatedHeight is
                        // current here.
                        gucp.ApplyLayout();
                        rowHeight = Math.Max(gucp.accumulatedHeight, rowHeight);
                    }
                    else
                    {
                        rowHeight = Math.Max(child.GetEffectiveSize().Height, rowHeight);
                    }
                }
            }
            #endregion

            _actualHeight.Add(rowHeight);
            List<CellSlot> rowInformation = new List<CellSlot>();
            {
                int index = 0;
                float _rowWidth = 0f;
                #region Adjust cell width

                foreach (LayoutBox9 child in parent.children)
                {
                    if (!child.IsHidden())
                    {
                        CellSlot col = new CellSlot();
                        col.Span = child.GetElement().GetGlyphIndex();
                        // Any span other than 0 or 1 switches the whole table to span-based widths
                        // for the column pass.
                        if (!equalWidh && col.Span != 0 && col.Span != 1)
                        {
                            equalWidh = true;
                        }

                        //Retrieve width according to span
                        col.Width = GetWidthFromSpanAndReduceIndex(ref index,
                             col.Span == 0 ? 1 : col.Span);
                        // A span of 0 counts as one column, and index moves past the columns used
                        // so the next cell starts after them.
                        _rowWidth += col.Width;

                        // The index counts all children, hidden ones included, so the column pass
                        // can find the cell again.
                        col.Index = parent.children.IndexOf(child);
                        rowInformation.Add(col);
                    }
                }
                rowWidthDelta = Math.Max(rowWidthDelta, _rowWidth);
                parent.accumulatedHeight = rowHeight;
                parent.accumulatedWidth = _rowWidth;

                parent.SetPosition(new System.Drawing.PointF(0f, accumulatedHeight));
                accumulatedHeight += rowHeight;
                _rowsInformation.Add(parent);
                _cellInformation.Add(rowInformation);
                maxcellsInRow = Math.Max(maxcellsInRow, rowInformation.Count);
                #endregion
            }
        }

        if (_rowsInformation.Count == 0)
        {
            return; //Empty Table
        }
        if (equalWidh)
        {
            accumulatedWidth = rowWidthDelta;
        }

        #region Adjust column widths

        // Holds one running x offset per row. The loop variable named row below walks cell
        // positions, not rows.
        float[] widths = new float[_cellInformation.Count];
        {
            for (int row = 0; row < maxcellsInRow; row++)
            {
                float newCellWidth = 0f;

                //Identify max cell width
                if (!equalWidh)
                {
                    foreach (List<CellSlot> cols in _cellInformation)
                    {
                        if (cols.Count > 0 && row < cols.Count)
                        {
                            CellSlot col = cols[row];
                            if (col.Span == 1)
                            {
                                // Only span-1 cells decide the width. For example, 40 and 55 at
                                // the same position give 55 to that position in every row.
                                newCellWidth = Math.Max(col.Width, newCellWidth);
                            }
                        }
                    }
                    accumulatedWidth += newCellWidth;
                }
                //loop through all rows
                for (int i = 0; i < _cellInformation.Count; i++)
                {
                    List<CellSlot> cols = _cellInformation[i];
                    if (cols.Count > 0 && row < cols.Count)
                    {
                        CellSlot col = cols[row];
                        LayoutBox9 cell = _rowsInformation[i].children[col.Index];

                        if (!equalWidh)
                        {
                            // col is a copy of the struct, so this changes only the size set
                            // below, not the stored slot.
                            col.Width = newCellWidth;
                        }

                        cell.SetSize(new SizeF(col.Width, _actualHeight[i]));
                        cell.GetElement().SetSize(cell.GetEffectiveSize());
                        // Each cell sits at the summed widths of the earlier cells in its row.
                        cell.SetPosition(new PointF(widths[i], 0f));
                        widths[i] += col.Width;
                    }
                }
            }
        }

        #endregion

        AccumulateMargins();
    }

    private struct CellSlot
    {
        internal int Span;
        internal float Width;
        internal int Index;
    }
}
