/*
 * Collects one text state per cell along a line of cells, then trims or spreads the text so it
 * fits the pixel width measured from the sheet layout. AddEntry builds a ShapeTextState for each
 * cell and may drop earlier empty entries. FitColumns must run after all entries are added: a
 * single cell that overflows borrows the run of empty entries after it, and HideFollowing locks
 * those entries so the loop then treats them as empty. Text that still does not fit is cut by
 * TruncateText to its first wrapped line. When every entry is empty or locked, FitColumns can also
 * shrink fonts to fit the default row height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Aspose.Cells;

internal sealed class CellOverflowFitter : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal List<ShapeTextState> entries;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int baseIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal float defaultRowHeight;

    internal CellOverflowFitter(int index, float rowHeight)
    {
        this.entries = new List<ShapeTextState>();
        this.baseIndex = index;
        this.defaultRowHeight = rowHeight;
    }

    /// <summary>
    /// For a right-aligned state whose Indent is below its ColumnIndex, earlier entries that have
    /// no text and a ColumnIndex at or past Indent are removed before the new state is appended.
    /// The loop runs from the end, so RemoveAt never shifts an index still to be visited. E.g.
    /// Indent 2 and ColumnIndex 5: empty entries at columns 2, 3 and 4 are removed, an empty one at
    /// column 1 stays, and non-empty entries stay wherever they are.
    /// </summary>
    internal void AddEntry(Cells cells, CellPainter painter)
    {
        ShapeTextState state = new ShapeTextState(cells, painter);
        
        if (state.Alignment == TextAlignmentType.Right && state.Indent < state.ColumnIndex)
        {
            for (int i = this.entries.Count - 1; i >= 0; i--)
            {
                ShapeTextState previous = this.entries[i];
                
                if (previous.ColumnIndex >= state.Indent && string.IsNullOrEmpty(previous.Text))
                {
                    this.entries.RemoveAt(i);
                }
            }
        }
        
        this.entries.Add(state);
    }

    /// <summary>
    /// Returns the total pixels of layout positions first through last inclusive, from
    /// ColumnLayout.GetTotalPixels; FitColumns passes ColumnIndex and RowSpan here and treats the
    /// result as the available width.
    /// </summary>
    internal int GetRowSpanHeight(Worksheet sheet, int first, int last)
    {
        return sheet.Cells.ColumnLayout.GetTotalPixels(first, last);
    }

    /// <summary>
    /// Adds the pixel height of each row from firstRow to lastRow inclusive; returns 0 when
    /// firstRow is after lastRow.
    /// </summary>
    internal int SumRowHeights(Worksheet sheet, int firstRow, int lastRow)
    {
        int total = 0;
        
        for (int row = firstRow; row <= lastRow; row++)
        {
            total += sheet.Cells.GetRowHeightPixel(row);
        }
        
        return total;
    }

    internal void FitColumns(SheetLayoutCache layout, PptxWorkbookWriter writer)
    {
        ShapeTextState state;
        int available, index;
        int count = this.entries.Count;
        int adjustIndex;
        ShapeTextState adjustState;
        int emptyCount = 0;
        int textWidth, emptyFollowing;
        Aspose.Cells.Font font;
        int newSize;
        Aspose.Cells.Style newStyle;
        double rowHeight;

        for (index = 0; index < count; index++)
        {
            state = this.entries[index];
            
            // Locked entries were hidden by an earlier HideFollowing call, so they count as empty
            // and are never measured.
            if (string.IsNullOrEmpty(state.Text) || state.IsLocked)
            {
                emptyCount++;
                continue;
            }
            
            textWidth = state.MeasureWidth(layout.workbookView);
            available = this.GetRowSpanHeight(layout.Sheet, state.ColumnIndex, state.ColumnIndex + state.RowSpan - 1);
            
            if (textWidth > available)
            {
                // Single cells may borrow the adjacent empty entries after them and hide those
                // entries.
                if (state.RowSpan == 1 && state.ColumnSpan == 1)
                {
                    // E.g. 150 px of text in a 64 px cell followed by two empty entries: RowSpan
                    // becomes 3, available is recomputed over three positions, and the two entries
                    // are hidden. Truncation happens only if 150 still exceeds the new width.
                    emptyFollowing = this.CountEmptyFollowing(count, index);
                    
                    if (emptyFollowing > 0)
                    {
                        state.RowSpan += emptyFollowing;
                        available = this.GetRowSpanHeight(layout.Sheet, state.ColumnIndex, state.ColumnIndex + state.RowSpan - 1);
                        this.HideFollowing(index, emptyFollowing);
                    }
                    
                    if (textWidth > available)
                    {
                        this.TruncateText(layout, state, available);
                    }
                }
                else
                {
                    if (state.ColumnSpan > 1)
                    {
                        font = state.Style.Font;
                        int lineHeight = FontMetrics.MeasureText(font.Name, (float)font.Size, state.Text, font.GetFontStyle()).Height;
                        // Integer division gives the number of whole lines the rows can hold. Rows
                        // totalling 40 px with a 15 px line give 2, so available doubles; rows
                        // shorter than one line give 0, and the text is truncated to a zero width.
                        int lineCount = this.SumRowHeights(layout.Sheet, state.RowIndex, state.RowIndex + state.ColumnSpan - 1) / lineHeight;
                        available *= lineCount;
                    }
                    
                    if (textWidth > available)
                    {
                        this.TruncateText(layout, state, available);
                    }
                }
            }
        }
        
        // Runs only when every entry was empty or locked, the default row height is under 10, and
        // the save options ask for font adjustment on empty rows.
        if (emptyCount == count && this.defaultRowHeight < 10f && writer.saveOptions.AdjustFontSizeForRowType == Aspose.Cells.Slides.AdjustFontSizeForRowType.EmptyRows)
        {
            rowHeight = this.defaultRowHeight;
            
            for (adjustIndex = 0; adjustIndex < count; adjustIndex++)
            {
                adjustState = this.entries[adjustIndex];
                
                if (adjustState.Style != null && adjustState.Style.Font.DoubleSize > rowHeight + 3.75)
                {
                    // A font is shrunk only when its DoubleSize exceeds the row height plus 3.75.
                    // The new size is the row height minus 3.75, truncated, with a minimum of 1.
                    // E.g. row height 8 gives size 4; row height 3 gives 0, which is raised to 1.
                    newSize = (int)(rowHeight - 3.75);
                    
                    if (newSize <= 0)
                    {
                        newSize = 1;
                    }
                    
                    // The new size is set on a new Style built from the old one, and the entry is
                    // pointed at it, so the Style object the entry held before keeps its font
                    // size.
                    newStyle = new Aspose.Cells.Style(writer.Workbook.Worksheets);
                    newStyle.Copy(adjustState.Style);
                    adjustState.Style = newStyle;
                    newStyle.Font.Size = newSize;
                }
            }
        }
    }

    /// <summary>
    /// For rich text, the runs are re-added to RichTextRuns with measured widths until the running
    /// total passes maxWidth. That run is wrapped to the width left before it and cut to its first
    /// line, and later runs are left out. E.g. maxWidth 100 with runs of 60 and 70: the total
    /// reaches 130, so the second run is wrapped to 100 + 70 - 130 = 40. Plain text keeps only its
    /// first line wrapped to maxWidth using the style's alignment.
    /// </summary>
    private void TruncateText(SheetLayoutCache layout, ShapeTextState state, int maxWidth)
    {
        RichTextRun run;
        int totalWidth, runIndex;
        ArrayList runs;
        int runCount;
        string[] parts;
        
        if (state.Cell.IsRichText())
        {
            totalWidth = 0;
            runs = state.Cell.GetRichTextRuns();
            runCount = runs.Count;
            state.RichTextRuns.Clear();
            
            for (runIndex = 0; runIndex < runCount; runIndex++)
            {
                run = (RichTextRun)runs[runIndex];
                run.Width = layout.workbookView.GetTextWidth(run.Font, run.Text);
                totalWidth += run.Width;
                state.RichTextRuns.Add(run);
                
                if (totalWidth > maxWidth)
                {
                    parts = layout.workbookView.WrapText(run.Font, run.Text, maxWidth + run.Width - totalWidth, TextAlignmentType.Left);
                    run.Text = parts[0];
                    return;
                }
            }
            return;
        }
        
        string[] lines = layout.workbookView.WrapText(state.Style.Font, state.Text, maxWidth, state.Style.HorizontalAlignment);
        state.Text = lines[0];
    }

    /// <summary>
    /// Gives the count entries right after index a blank style, wrapping and a lock. The caller
    /// passes a count from CountEmptyFollowing, so every index stays inside the list.
    /// </summary>
    private void HideFollowing(int index, int count)
    {
        for (; count > 0; count--)
        {
            ShapeTextState following = this.entries[index + count];
            following.Style = BlankStyle.Default;
            following.IsWrapped = true;
            following.IsLocked = true;
        }
    }

    /// <summary>
    /// Counts the adjacent empty entries after index, stopping at the first non-empty entry.
    /// </summary>
    private int CountEmptyFollowing(int count, int index)
    {
        int emptyCount = 0;
        
        for (int i = index + 1; i < count; i++)
        {
            if (string.IsNullOrEmpty(this.entries[i].Text))
            {
                emptyCount++;
            }
            else
            {
                break;
            }
        }
        
        return emptyCount;
    }

    /// <summary>
    /// Drops the list; any later call that touches entries fails with a null reference.
    /// </summary>
    public void Dispose()
    {
        this.entries = null;
    }
}
