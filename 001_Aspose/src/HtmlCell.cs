/*
 * Holds one worksheet cell, or the cell that starts a merged or overflowing span, while a row
 * writer turns a sheet into HTML table cells, and works out what that cell should emit. The
 * constructor takes the row writer, the cell and its position. Prepare then resolves the style,
 * conditional formatting, merged area, display text, data bar and icon images, content width,
 * hyperlinks and shapes, in that order, because later steps read what earlier ones set.
 * ComputeSpans runs afterwards with the cell's index in the row's cell list (Row.afvm), and
 * through ApplyOverflow it may split text into neighbouring cells or mark neighbours as spanned.
 * CanMergeCell, GetStyleIndex and the height helpers are read while the cell is written, and
 * several steps take items from shared per-row lists (merged areas, hyperlinks, shapes) by
 * removing the items they claim.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Rendering;

/// <summary>
/// Implements IDisposable only to drop the Shapes list; Dispose releases nothing else.
/// </summary>
internal sealed class HtmlCell : System.IDisposable
{
    /// <summary>
    /// Worksheet cell behind this HTML cell; null for positions with no stored cell, where
    /// ComputeContentWidth returns early and ApplyMergedArea may trim a merged area instead of
    /// removing it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Cell AnchorCell;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int RowIndex;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ColumnIndex;
    /// <summary>
    /// Counted afresh on each ComputeSpans call: the columns in the span whose width is zero.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int HiddenColumnCount;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Style CellStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Hyperlink Hyperlink;
    /// <summary>
    /// Merged area covering this cell, taken from the row's pending list in ApplyMergedArea; null
    /// when the cell is not merged.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CellAreaHolder MergedArea;
    /// <summary>
    /// Set by ApplyConditionalStyle when the formatting state's bfea flag is false; CanMergeWith
    /// then compares Style objects instead of StyleIndex values, and a custom-styled cell merges
    /// only with another custom-styled cell.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasCustomStyle;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsMarked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasIconSet;
    /// <summary>
    /// Width left for the formatted value in FormatToWidth, after the indent and, for
    /// number-formatted cells, one digit width are taken off.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal float TextWidth;
    /// <summary>
    /// True when FormatToWidth replaced the value with '#' marks because it did not fit.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsTruncated;
    /// <summary>
    /// SplitStart and SplitLength mark the run of padding characters that FormatToWidth found
    /// inside the fitted text; SplitStart stays -1 when none was found.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int SplitLength;
    /// <summary>
    /// Kept only when data bars are not rendered as images; in image mode the bar becomes a
    /// ShapeAnchor in Shapes instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DataBarRenderer DataBar;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IconSetVisual IconSet;
    /// <summary>
    /// ShapeAnchor items drawn in this cell: shapes claimed from the row by MoveShapes, plus data
    /// bar and icon images added by AddVisualShape.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList Shapes;
    /// <summary>
    /// Border written on the right edge in place of the style's own. ApplyMergedArea sets it for
    /// merged cells, and CanMergeWith and IsStyleMergeable set it during merge checks.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Border RightBorderOverride;
    /// <summary>
    /// Border written on the bottom edge in place of the style's own; a LineStyle of None here
    /// removes a bottom border that the merged area's style would draw.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Border BottomBorderOverride;
    /// <summary>
    /// Row writer that owns this cell. It supplies the exporter (afvp), the Row object (afvn), the
    /// row's cell list (afvm) and the shared lists of merged areas, hyperlinks and shapes that this
    /// class takes items from.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal CellWriterBase Row;
    /// <summary>
    /// Taken from Context.bryx in the constructor; the entry is removed there, so at most one cell
    /// gets it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NamedRangeAnchor;
    /// <summary>
    /// The three Suppress flags are read only by GetStyleIndex, when its first argument is true, to
    /// drop those sides from a derived style.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool SuppressTopBorder;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool SuppressLeftBorder;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool SuppressRightBorder;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string FormulaText;
    /// <summary>
    /// Text of the value as the cell formats it. Whether it is empty decides HasDisplayText, which
    /// overflow and merging use to tell whether a neighbour is free.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string DisplayText;
    /// <summary>
    /// Text actually emitted. It starts as the display text or its width-fitted form, and
    /// ApplyOverflow may shorten it when part of the text moves into OverflowLeft or OverflowRight.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string WrappedText;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string OverflowLeft;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string OverflowRight;
    /// <summary>
    /// Width of the text as measured by ComputeContentWidth (the widest line, or the sum of the
    /// rich text runs); it stays zero for non-string values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int MaxContentWidth;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int BorderWidth;
    /// <summary>
    /// Looked up by cell name in SavedSheetState in the constructor; when it is set, HasLinkOrImage
    /// reports true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string ImageKey;
    /// <summary>
    /// Width of the columns the cell spans, from GetColumnRangeWidth in ComputeValue; zero marks
    /// hidden columns, which matters when hidden columns are removed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int VisibleWidth;
    /// <summary>
    /// Indent width from IndentWidth for the cell's style; it is subtracted from VisibleWidth
    /// before values are fitted.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int DefaultTextWidth;
    /// <summary>
    /// A1-style name, built on first use by GetCellName and cached.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string cellName;
    /// <summary>
    /// Last column of the span given to the constructor, or -1 when none was given; ApplyMergedArea
    /// compares it with a merged area's end column.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int LastColumn;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal AutoFilter ColumnFilter;
    /// <summary>
    /// Set by ApplyHyperlinks when a hyperlink covers a cell whose font is not underlined.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasHyperlinkUnderline;
    /// <summary>
    /// True when neither the data bar nor the icon set shows the value; AddVisualShape then places
    /// the icon by the cell's horizontal alignment.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool UsesDataBarAlignment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsDataBarRendered;
    /// <summary>
    /// Runs of a rich text value. ComputeContentWidth stores each run's width in buya, and
    /// SplitRichText moves the runs past the split point into OverflowRuns.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList RichTextRuns;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList OverflowRuns;
    /// <summary>
    /// Offset computed for overflowing centred text; ApplyOverflow sets it first and later reduces
    /// it by the free width on the left.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int CenterOffset;
    /// <summary>
    /// Set on later cells that CrossHideRight overflow covers; ComputeSpans then returns true for
    /// them without running ApplyOverflow.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsSpanned;
    /// <summary>
    /// Set by ApplyOverflow when overflowing text gets no neighbouring cells to spread into;
    /// NeedsWidthClip then reports true.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool HasFreeSpace;
    /// <summary>
    /// Defaults to one column. The constructor's last column or a merged area replaces it, and it
    /// is trimmed when a merged area continues past this cell.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int ColumnSpan = 1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int RowSpan = 1;
    /// <summary>
    /// Spans left after ComputeSpans removes hidden rows and, when hidden columns are removed,
    /// hidden columns.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int VisibleRowSpan = 1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int VisibleColumnSpan = 1;
    /// <summary>
    /// -1 means no style index yet; Prepare then calls ResolveDefaultStyle.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int StyleIndex = -1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int SplitStart = -1;
    /// <summary>
    /// -1 until GetRowHeight or GetAvailableHeight fills it. Whichever of the two runs first
    /// decides the stored value, because both return it unchanged afterwards.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double cachedHeight = -1;
    /// <summary>
    /// Set by ComputeValue; until then it is IsNull, which makes ApplyOverflow and
    /// ComputeContentWidth return early.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal CellValueType ValueType = CellValueType.IsNull;
    /// <summary>
    /// Binds the cell to its row writer and position, and looks up the style for index o in the
    /// style table. For example, i 2 and v 4 give a ColumnSpan of 3, while v of -1 keeps the
    /// default span of one. Named range anchors are keyed by the sheet name, the column and the
    /// row, joined by a StringTable separator.
    /// </summary>
    internal HtmlCell(CellWriterBase c, Cell e, int g, int i, int o, int v)
    {
        this.Row = c;
        this.AnchorCell = e;
        this.RowIndex = g;
        this.ColumnIndex = i;
        Worksheet x = c.afvp.GetWorksheet();
        this.CellStyle = c.afvp.Context.brzv.yan(o);
        this.StyleIndex = o;
        // The anchor lookup is skipped when the anchor table is empty.
        if (c.afvp.Context.bryx.Count > 0)
        {
            string y = x.Name + StringTable.xjd(-301351107) + i.ToString() + StringTable.xjd(-301351107) + g.ToString();
            this.NamedRangeAnchor = (string)c.afvp.Context.bryx[y];
            c.afvp.Context.bryx.Remove(y);
        }

        if (c.afvp.SavedSheetState != null)
        {
            this.ImageKey = (string)c.afvp.SavedSheetState[this.GetCellName()];
        }

        this.LastColumn = v;
        if (v != -1)
        {
            this.ColumnSpan = v - i + 1;
        }

        this.ValueType = CellValueType.IsNull;
    }

    /// <summary>
    /// Marker stored in CanMergeCell's cache by CanMergeWith for a mergeable pair with no right
    /// border to carry over; it is compared by reference and never written.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Border EmptyBorder = new Border(null);
    /// <summary>
    /// True for the cell that emits a merged area, as decided by atzw on the cell's own position;
    /// the other cells of the area answer false, and ComputeSpans and IsHiddenFromExport leave them
    /// out.
    /// </summary>
    internal bool IsInMergedArea()
    {
        return this.MergedArea != null && this.MergedArea.atzw(this.RowIndex, this.ColumnIndex);
    }

    internal bool HasMergedArea()
    {
        return this.MergedArea != null;
    }

    /// <summary>
    /// A cell is left out when it lies in a merged area but does not emit it, or when hidden
    /// columns are removed and its span has zero width.
    /// </summary>
    internal bool IsHiddenFromExport()
    {
        if (this.MergedArea != null && !this.MergedArea.atzw(this.RowIndex, this.ColumnIndex))
        {
            return true;
        }
        else if (this.Row.afvp.Context.brzr.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove && this.VisibleWidth == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The anchor counts only when the export option for named range anchors is on.
    /// </summary>
    internal bool HasNamedRange()
    {
        return this.NamedRangeAnchor != null && this.Row.afvp.Context.brzr.ExportNamedRangeAnchors;
    }

    /// <summary>
    /// Starts from the full spans on each call and then removes hidden columns and rows. Returns
    /// false when the cell should not be written: a part of a merged area that does not emit it,
    /// or, in Remove mode, a span with no visible column or no visible row. c is the cell's index
    /// in Row.afvm and is passed on to ApplyOverflow.
    /// </summary>
    internal bool ComputeSpans(int c)
    {
        this.VisibleRowSpan = this.RowSpan;
        this.VisibleColumnSpan = this.ColumnSpan;
        if (this.MergedArea != null && !this.MergedArea.atzw(this.RowIndex, this.ColumnIndex))
        {
            return false;
        }

        SheetHtmlExporter e = this.Row.afvp;
        this.HiddenColumnCount = 0;
        int g;
        // For example, a ColumnSpan of 3 with a zero-width middle column gives a HiddenColumnCount
        // of 1; in Remove mode VisibleColumnSpan then becomes 2.
        for (g = 0; g < this.ColumnSpan; g++)
        {
            if (e.GetWorksheet().Cells.cbmh.qja(this.ColumnIndex + g) == 0D)
            {
                this.HiddenColumnCount++;
            }
        }

        if (e.Context.brzr.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
        {
            this.VisibleColumnSpan -= this.HiddenColumnCount;
            if (this.VisibleColumnSpan <= 0)
            {
                return false;
            }

            // An unmerged cell whose own column gives zero from qjb is also dropped, even when the
            // span still has visible columns.
            if (this.AnchorCell != null && !this.AnchorCell.IsMerged && e.GetWorksheet().Cells.cbmh.qjb(this.AnchorCell.Column) == 0)
            {
                return false;
            }
        }

        // A hidden current row counts as one lost row before the following rows are checked.
        int i = 0;
        if (this.Row.afvn != null && this.Row.afvn.IsHidden)
        {
            i = 1;
        }

        if (this.RowSpan - i > 0)
        {
            // Starts at 1 because row 0 of the span is the current row, already counted above. For
            // example, a RowSpan of 3 on a visible row whose second row has zero height gives a
            // VisibleRowSpan of 2.
            for (int o = 1; o < this.RowSpan; o++)
            {
                if (e.GetWorksheet().Cells.Rows.chon.aida(this.RowIndex + o) == 0D)
                {
                    i++;
                }
            }
        }

        this.VisibleRowSpan -= i;
        // When hidden rows are kept, a span reduced to zero or less is still written.
        if (this.VisibleRowSpan <= 0 && e.Context.brzr.HiddenRowDisplayType == HtmlHiddenRowDisplayType.Remove)
        {
            return false;
        }

        // Cells already covered by an earlier cell's overflow do not split their own text.
        if (this.IsSpanned)
        {
            return true;
        }

        this.ApplyOverflow(c);
        return true;
    }

    internal bool HasDisplayText()
    {
        return !string.IsNullOrEmpty(this.DisplayText);
    }

    /// <summary>
    /// Blank means nothing at all to write: no text, formula, merged area, shapes, named anchor or
    /// hyperlink. CanMergeCell and ApplyOverflow use this to decide which neighbours text can run
    /// into.
    /// </summary>
    internal bool IsBlank()
    {
        return string.IsNullOrEmpty(this.DisplayText) && string.IsNullOrEmpty(this.FormulaText) && this.MergedArea == null && this.Shapes == null && this.NamedRangeAnchor == null && this.Hyperlink == null;
    }

    /// <summary>
    /// True once ApplyOverflow has moved text or rich text runs out of this cell.
    /// </summary>
    internal bool HasOverflowContent()
    {
        return this.OverflowLeft != null || this.OverflowRight != null || this.OverflowRuns != null;
    }

    internal string GetCellName()
    {
        if (this.cellName == null)
        {
            this.cellName = CellsHelper.CellIndexToName(this.RowIndex, this.ColumnIndex);
        }

        return this.cellName;
    }

    /// <summary>
    /// Needs a Row object with an explicit positive height below 10 that is not height-matched.
    /// </summary>
    internal bool IsTinyRow()
    {
        return this.Row.afvn != null && this.Row.afvn.Height > 0D && !this.Row.afvn.IsHeightMatched && this.Row.afvn.Height < 10D;
    }

    internal bool IsRightAlignedText()
    {
        return this.CellStyle != null && this.CellStyle.HorizontalAlignment == TextAlignmentType.Right && this.AnchorCell != null && this.ValueType == CellValueType.IsString;
    }

    /// <summary>
    /// Only the first entry of Row.afvj is checked; the cell takes that filter when its column lies
    /// inside the filter's column range.
    /// </summary>
    private void FindColumnFilter()
    {
        if (this.Row.afvj != null)
        {
            AutoFilter c = (AutoFilter)this.Row.afvj[0];
            if (this.ColumnIndex >= c.cbgr.StartColumn && this.ColumnIndex <= c.cbgr.EndColumn)
            {
                this.ColumnFilter = c;
            }
        }
    }

    /// <summary>
    /// Called when no style index was given. The row's style wins when the row has one; otherwise
    /// the column's style is used, unless its index is -1 or 15, in which case the cell keeps the
    /// style it had.
    /// </summary>
    private void ResolveDefaultStyle()
    {
        Row c = this.Row.afvn;
        if (c != null && c.choc() != -1)
        {
            this.StyleIndex = c.choc();
            this.CellStyle = c.choi();
        }
        else
        {
            int e = this.Row.afvp.GetWorksheet().Cells.cbmi.aguj(this.ColumnIndex);
            if (e != -1 && e != 15)
            {
                this.StyleIndex = e;
                this.CellStyle = this.Row.afvp.Context.brzv.yan(e);
            }
        }
    }

    /// <summary>
    /// Returns null at once when the sheet reports neither cjbi nor cjaa. Otherwise it places a
    /// formatting state at the cell, lets Cell.cbjy compute the final style into it, and replaces
    /// CellStyle with that style. AddConditionalVisuals reads the bar and icon renderers from the
    /// returned table.
    /// </summary>
    private System.Collections.Hashtable ApplyConditionalStyle()
    {
        Worksheet c = this.Row.afvp.GetWorksheet();
        if (!c.cjbi() && !c.cjaa())
        {
            return null;
        }

        CellFormatState3 e = new CellFormatState3(c.Cells);
        if (this.AnchorCell != null)
        {
            e.PositionAtCell(this.AnchorCell);
        }
        else
        {
            // Without a cell object, the position is built from the Row object when there is one,
            // and from the bare row index otherwise.
            Row g = this.Row.afvn;
            if (g != null)
            {
                e.PositionOnRow(g.chnu);
            }
            else
            {
                e.PositionRow(this.RowIndex);
            }

            e.PositionColumn(this.ColumnIndex);
        }

        Cell.cbjy(e, StyleModifyFlag.None, StyleModifyFlag.All, -1);
        this.CellStyle = e.Style;
        if (!e.bfea)
        {
            this.HasCustomStyle = true;
        }

        return e.bfec;
    }

    /// <summary>
    /// For each side where chyq reports false, copies the cell's border into style e, using slots
    /// 3, 4, 5 and 0 of e.Borders.cbii for left, right, top and bottom. Copies nothing for a cell
    /// that has a worksheet cell but neither shapes nor a data bar.
    /// </summary>
    internal static void CopyBorders(HtmlCell c, Style e)
    {
        if (c.AnchorCell != null)
        {
            if (c.Shapes == null || c.Shapes.Count == 0)
            {
                if (c.DataBar == null)
                {
                    return;
                }
            }
        }

        Style g = c.CellStyle;
        bool x = g.chyq(BorderType.LeftBorder);
        bool i = g.chyq(BorderType.RightBorder);
        bool o = g.chyq(BorderType.TopBorder);
        bool v = g.chyq(BorderType.BottomBorder);
        if (!x)
        {
            e.Borders.cbii[3].cbif(g.Borders[BorderType.LeftBorder]);
            e.Borders.cbii[3] = g.Borders[BorderType.LeftBorder];
        }

        if (!i)
        {
            e.Borders.cbii[4].cbif(g.Borders[BorderType.RightBorder]);
            e.Borders.cbii[4] = g.Borders[BorderType.RightBorder];
        }

        if (!o)
        {
            e.Borders.cbii[5].cbif(g.Borders[BorderType.TopBorder]);
            e.Borders.cbii[5] = g.Borders[BorderType.TopBorder];
        }

        if (!v)
        {
            e.Borders.cbii[0].cbif(g.Borders[BorderType.BottomBorder]);
            e.Borders.cbii[0] = g.Borders[BorderType.BottomBorder];
        }
    }

    /// <summary>
    /// Lays out data bar and icon images over a rectangle that is as wide as the cell, starts 1
    /// pixel down and is the content height in pixels less 2. For example, a content height of 15
    /// points gives 15 × 4 / 3 − 2 = 18 pixels.
    /// </summary>
    private void AddConditionalVisuals(Hashtable c)
    {
        this.IsDataBarRendered = true;
        RectangleF e = new RectangleF(0f, 1f, (float)this.VisibleWidth, (float)(this.GetContentHeight() * 4 / 3 - 2));
        BarRendererBase g = (BarRendererBase)c[StringTable.xjd(-301368278)];
        bool i = false;
        if (g != null)
        {
            i = i | g.ShouldShowValue();
            // In image mode DataBar stays null, so the bar is written only as an image shape.
            this.DataBar = this.Row.afvp.Context.brzr.DataBarRenderMode == DataBarRenderMode.Image ? null : g as DataBarRenderer;
            this.AddVisualShape(e, g, -2);
        }

        // The two renderers are looked up under different StringTable keys, and either may be
        // missing.
        g = (BarRendererBase)c[StringTable.xjd(-301368123)];
        if (g != null)
        {
            this.HasIconSet = true;
            this.IconSet = g as IconSetVisual;
            i = i | g.ShouldShowValue();
            this.AddVisualShape(e, g, -1);
        }

        // Assigned only after both AddVisualShape calls, so those calls read the value held before
        // this line.
        this.UsesDataBarAlignment = !i;
    }

    /// <summary>
    /// Renders one visual to an image, or reuses a cached icon image, and adds a fixed-position
    /// ShapeAnchor for it to Shapes. The size array starts at 21 by 21; SaveVisualImage overwrites
    /// it with the rendered size, and for icons it is then set from the font size. Adds nothing
    /// when no image name or data was produced, which is the case for every data bar outside image
    /// mode.
    /// </summary>
    private void AddVisualShape(RectangleF c, BarRendererBase e, int g)
    {
        int i = 0;
        ExportContext6 by = this.Row.afvp.Context;
        string o = null;
        int[] x = new int[] { 21, 21 };
        IconSetVisual bv = e as IconSetVisual;
        DataBarRenderer y = e as DataBarRenderer;
        int @as, @in;
        if (bv != null)
        {
            // Icon images are cached in Context.bryu by CSS class plus a suffix, so cells sharing
            // an icon class render it only once.
            string ca = CssValueFormatter.GetIconSetCssClass(bv) + StringTable.xjd(-301357779);
            o = (string)by.bryu[ca];
            if (o == null)
            {
                o = this.SaveVisualImage(bv, c, ca, x);
                if (o != null)
                {
                    by.bryu.Add(ca, o);
                }
            }

            // Icons are sized from the font size, with a floor of 8, and scaled to an integer at
            // the current DPI.
            double @do = this.CellStyle.Font.DoubleSize;
            if (@do < 8)
            {
                @do = 8;
            }

            int @if = UnitConverter3.PointsScaleToInt(@do, UnitConverter3.GetDpi());
            x[0] = @if;
            x[1] = @if;
        }
        else if (y != null)
        {
            // Data bar image names are built from the sheet index, row and column through
            // Cell.cbjy, so each cell gets its own image name.
            string add = StringTable.xjd(-301254229) + Cell.cbjy(this.Row.afvp.GetWorksheet().Index, this.RowIndex, this.ColumnIndex).ToString() + StringTable.xjd(-301357779);
            if (by.brzr.DataBarRenderMode == DataBarRenderMode.Image)
            {
                o = this.SaveVisualImage(y, c, add, x);
            }
        }

        if (string.IsNullOrEmpty(o))
        {
            return;
        }

        @as = x[0];
        @in = x[1];
        int id = 0;
        if (bv != null)
        {
            // Icons are centred vertically: a content height of 20 pixels with a 16-pixel icon
            // gives a top offset of 2.
            id = (int)((this.GetContentHeight() * 4 / 3 - @in) / 2);
            // Horizontal placement follows the cell's alignment only when UsesDataBarAlignment
            // holds; otherwise the icon stays at the left edge.
            if (this.UsesDataBarAlignment)
            {
                if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Center)
                {
                    i += (int)((c.Width - @as) / 2f);
                }
                else if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Right)
                {
                    // A right-aligned icon sits 3 pixels in from the right edge.
                    i += (int)(c.Width - @as) - 3;
                }
            }
        }
        else
        {
            // With a negative minimum the bar starts at the axis, at left = |min| × width / (max −
            // min). For example, max 30, min −10 and width 80 give 10 × 80 / 40 = 20.
            ArrayList fc = this.ComputeDataBarAxis(y);
            if (fc != null)
            {
                int @is = (int)fc[0];
                int on = (int)fc[1];
                int @or = @is - on;
                if (@or > 0)
                {
                    i = (int)(System.Math.Abs(on) * c.Width / @or);
                }
            }

            // Right-to-left bars are pushed against the right edge; with context direction, a
            // negative cell value shifts the bar left by its own width.
            if (y.DataBarSettings.Direction == TextDirectionType.RightToLeft)
            {
                i = this.VisibleWidth - @as;
            }
            else if (y.DataBarSettings.Direction == TextDirectionType.Context && this.AnchorCell.cbju.bwal() < 0d)
            {
                i -= @as;
            }
        }

        ShapeAnchor v = new ShapeAnchor(g, o);
        v.SetRow(this.RowIndex);
        v.SetColumn(this.ColumnIndex);
        v.SetLeft(i);
        v.SetTop(id);
        v.SetHeight(@in);
        v.SetWidth(@as);
        v.IsFixedPosition = true;
        if (this.Shapes == null)
        {
            this.Shapes = new ArrayList();
        }

        this.Shapes.Add(v);
    }

    /// <summary>
    /// Collects the maximum and minimum over every area of the data bar's rule into AxisBounds
    /// through Cells.cbmz. Returns [maximum, minimum] only when the minimum is negative and the
    /// axis position is not None; otherwise it returns null and bars start at the left edge.
    /// </summary>
    internal ArrayList ComputeDataBarAxis(DataBarRenderer c)
    {
        AxisBounds e = new AxisBounds();
        CellAreaList i = c.DataBarSettings.cdbe.cfgp.cfhz;
        int o = i.bzle();
        Cells v = c.DataBarSettings.cdbe.cfgp.cfic.Cells;
        int g;
        for (g = 0; g < o; g++)
        {
            v.cbmz(i[g], e, false, false);
        }

        if (e.Minimum < 0 && c.DataBarSettings.AxisPosition != DataBarAxisPosition.None)
        {
            return new ArrayList() { e.Maximum, e.Minimum };
        }

        return null;
    }

    /// <summary>
    /// RenderImage returns the stream followed by the width and height, and both sizes are written
    /// back into i. The result is the Base64 text of the image or the name the stream provider
    /// assigned, and null when nothing was rendered.
    /// </summary>
    private string SaveVisualImage(BarRendererBase c, RectangleF e, string g, int[] i)
    {
        ArrayList o = c.RenderImage(e);
        if (o == null)
        {
            return null;
        }

        MemoryStream v = (MemoryStream)o[0];
        if (v == null)
        {
            return null;
        }

        i[0] = (int)o[1];
        i[1] = (int)o[2];
        v.Seek(0L, SeekOrigin.Begin);
        ExportContext6 x = this.Row.afvp.Context;
        if (x.brzr.ExportImagesAsBase64)
        {
            g = System.Convert.ToBase64String(v.ToArray(), 0, (int)v.Length);
        }
        else
        {
            // Outside Base64 mode the image goes through the export's stream provider: the stream
            // is opened under a name built from g by bsae, the name actually used is read back as
            // the result, and then the bytes are written and the stream is closed.
            StreamProviderOptions y = new StreamProviderOptions();
            y.chxs = true;
            y.chxo = x.bsae(g);
            x.brzs.InitStream(y);
            g = x.bsae(y);
            y.chxq.Write(v.ToArray(), 0, (int)v.Length);
            x.brzs.CloseStream(y);
        }

        return g;
    }

    /// <summary>
    /// Runs the per-cell steps in a fixed order. The style comes first because conditional
    /// formatting and width fitting read it. The merged area comes before ComputeValue because the
    /// span sets VisibleWidth and the value comes from the area's top-left cell. The value comes
    /// before the visuals and content width, which need VisibleWidth and WrappedText, and
    /// hyperlinks and shapes come last, once ColumnSpan is final. Each list-based step runs only
    /// when the row writer holds that list.
    /// </summary>
    internal void Prepare()
    {
        if (this.StyleIndex == -1)
        {
            this.ResolveDefaultStyle();
        }

        Hashtable c = this.ApplyConditionalStyle();
        if (this.Row.afvf != null)
        {
            this.ApplyMergedArea();
        }

        this.ComputeValue();
        if (c != null && c.Count > 0)
        {
            this.AddConditionalVisuals(c);
        }

        this.FindColumnFilter();
        this.ComputeContentWidth();
        if (this.Row.afvg != null)
        {
            this.ApplyHyperlinks();
        }

        if (this.Row.afvi != null)
        {
            this.MoveShapes();
        }
    }

    internal void LayoutPass(int c)
    {
    }

    /// <summary>
    /// Sets VisibleWidth and the indent width, then reads the value from the anchor cell or, for a
    /// merged area, from the area's top-left cell. A formula's text is recorded when ExportFormula
    /// is set, and the formula's result kind replaces the cell's kind. Rich value text, when
    /// present, wins over everything else and is taken as a string.
    /// </summary>
    private void ComputeValue()
    {
        this.VisibleWidth = this.Row.afvp.GetColumnRangeWidth(this.ColumnIndex, this.ColumnIndex + this.ColumnSpan - 1);
        this.DefaultTextWidth = this.Row.afvr.IndentWidth(this.CellStyle);
        Cell c = this.AnchorCell;
        if (this.MergedArea != null && this.MergedArea.atzv != null)
        {
            c = this.Row.afvp.GetWorksheet().Cells.CheckCell(this.MergedArea.atzv.atzu.StartRow, this.MergedArea.atzv.atzu.StartColumn);
        }

        // With no cell, the text stays null and ValueType stays IsNull.
        if (c == null)
        {
            return;
        }

        ValueKind5 g = c.cbju.bwad;
        string e;
        if (g == (ValueKind5)5)
        {
            if (this.Row.afvp.Context.brzr.ExportFormula)
            {
                this.FormulaText = c.Formula;
            }

            g = ((FormulaCell)c.cbju.bwae).avcz;
        }

        CellRichValue o = c.GetRichValue();
        string i;
        if (o != null)
        {
            i = o.xtt(StringTable.xjd(-301254236));
            if (i != null)
            {
                this.ValueType = CellValueType.IsString;
                this.DisplayText = i;
                this.WrappedText = i;
                return;
            }
        }

        // Kind 0 ends here as IsNull, with no text.
        if ((int)g == 0)
        {
            this.ValueType = CellValueType.IsNull;
            return;
        }

        switch (g)
        {

            // Kinds 1 and 6 become numbers whose text is then fitted to the column width by
            // FormatToWidth.
            case (ValueKind5)1:
            case (ValueKind5)6:
                this.ValueType = CellValueType.IsNumeric;
                this.DisplayText = c.cbju.bwag(true, c.cbjv.cbnq().cjet().Settings);
                this.WrappedText = this.FormatToWidth(c);
                return;
            case (ValueKind5)2:
                this.ValueType = CellValueType.IsBool;
                HtmlCell x = this;
                HtmlCell y = this;
                string @as;
                e = @as = c.BoolValue ? StringTable.xjd(-301351961) : StringTable.xjd(-301351972);
                y.DisplayText = @as;
                x.WrappedText = e;
                return;
            // Errors first get a StringTable text, then the cell's own error text when Value is
            // not null.
            case (ValueKind5)3:
                this.ValueType = CellValueType.IsError;
                HtmlCell bv = this;
                this.DisplayText = e = StringTable.xjd(-301395481);
                bv.WrappedText = e;
                if (c.Value != null)
                {
                    HtmlCell @do = this;
                    this.DisplayText = e = c.cbju.bwao();
                    @do.WrappedText = e;
                    return;
                }

                break;
            // Other kinds take their type and text from the cell; rich text keeps its runs and is
            // not width-fitted.
            default:
                this.ValueType = c.cbkh();
                string v = c.cbkg();
                this.DisplayText = v;
                if (c.IsRichText())
                {
                    this.RichTextRuns = c.cblg();
                    this.WrappedText = v;
                    return;
                }

                this.WrappedText = this.FormatToWidth(c);
                break;
        }
    }

    /// <summary>
    /// Fits a formatted value into the cell. The available width is VisibleWidth minus the indent,
    /// and one digit width is also held back when the style has a number format. When no width is
    /// left, the cell's plain text is returned unchanged.
    /// </summary>
    private string FormatToWidth(Cell c)
    {
        string e = null;
        int x = this.VisibleWidth - this.DefaultTextWidth;
        TextWidthEstimator y;
        bool @do = this.CellStyle.Number != 0 || !string.IsNullOrEmpty(this.CellStyle.Custom);
        float v = x;
        if (@do)
        {
            v = x - this.Row.afvr.DigitWidth(this.CellStyle.Font);
        }

        this.TextWidth = v;
        CellRecord4 id;
        ConvertedValue g;
        if (v > 0)
        {
            FormatContext fc = this.Row.afvp.Context.bsar();
            y = (TextWidthEstimator)fc.ahdt();
            y.SetColumnWidth(v);
            y.SetStyleIndex(this.StyleIndex);
            id = c.cbju.bwag(false);
            g = Cell.cbjy(id, fc, this.CellStyle, c.cbjv);
            // When the formatted value reports repeat positions and shrink-to-fit is off, the last
            // position where brtt holds is filled with as many copies of brtl(o) as the estimator
            // allows for the width.
            if (g != null && g.brts() > 0 && g.brtm() && !this.CellStyle.ShrinkToFit)
            {
                for (int o = g.brts() - 1; o > -1; o--)
                {
                    if (g.brtt(o))
                    {
                        string @as = g.brti(0, true);
                        int i = y.EstimateCharCount(@as, g.brtl(o));
                        string @in;
                        e = g.brti(i, true);
                        // With SpaceMode 0 the estimator's count is used as it is; otherwise the
                        // count is lowered one step at a time until the text fits within x.
                        if (this.Row.afvp.Context.brzr.SpaceMode == 0)
                        {
                            break;
                        }

                        while (i > 0 && this.Row.afvr.StyleTextWidth(this.CellStyle, e) > x)
                        {
                            i--;
                            e = g.brti(i, true);
                        }

                        int @is;
                        // If the zero-copy text ends the result and everything before it is
                        // whitespace, that prefix is the padding: SplitStart becomes 0 and
                        // SplitLength becomes its length.
                        if ((@is = e.IndexOf(@as)) > 0 && @is + @as.Length == e.Length)
                        {
                            @in = e.Substring(0, @is);
                            if (@in.Trim() == string.Empty)
                            {
                                this.SplitStart = 0;
                                this.SplitLength = @in.Length;
                            }
                        }
                        else if (i > 0)
                        {
                            // Otherwise, when the repeated characters are whitespace, their
                            // position is searched for from brtr() onwards and recorded.
                            string on = new string(g.brtl(o), i);
                            if (on.Trim().Length == 0)
                            {
                                int or = e.IndexOf(on, g.brtr());
                                if (or > 0)
                                {
                                    this.SplitStart = or;
                                    this.SplitLength = i;
                                }
                            }
                        }

                        break;
                    }
                }
            }

            // When no repeat position was used, Cell.cbjy formats the value for the column width.
            if (e == null)
            {
                e = Cell.cbjy(g, y, this.CellStyle, false);
            }

            // A number-formatted result that is still wider than x becomes '#' marks, unless
            // shrink-to-fit, either option check, or a kind-4 value with brtr() at -1 rules this
            // out. For example, v 50 with a '#' width of 7 gives 50 / 7.5, so 6 marks.
            if (@do && !this.CellStyle.ShrinkToFit && !this.Row.afvp.Context.brzr.FormatDataIgnoreColumnWidth && !this.Row.afvp.Context.brzr.cfpa() && (id.bwad != (ValueKind5)4 || g.brtr() > -1) && this.Row.afvr.StyleTextWidth(this.CellStyle, e) > x)
            {
                float add = this.Row.afvr.CharWidth(this.CellStyle.chzd(), '#', true) + 0.5f;
                int count = (int)(v / add);
                StringBuilder by = new StringBuilder(count + 1);
                int k;
                for (k = 0; k < count; k++)
                {
                    by.Append('#');
                }

                e = by.ToString();
                this.IsTruncated = true;
            }
        }
        else
        {
            e = c.cbkg();
        }

        return e;
    }

    internal void ValidateValue()
    {
        switch (this.ValueType)
        {

            case CellValueType.IsNull:
            case CellValueType.IsNumeric:
            case CellValueType.IsDateTime:
            case CellValueType.IsBool:
                return;
        }
    }

    /// <summary>
    /// Puts a carriage return after every character except the last, so "abc" becomes "a\rb\rc". An
    /// empty string gives an empty result, and c must not be null.
    /// </summary>
    internal string WrapWithCarriageReturns(string c)
    {
        StringBuilder e = new StringBuilder(50);
        for (int g = 0; g < c.Length; g++)
        {
            if (g == c.Length - 1)
            {
                e.Append(c[g]);
            }
            else
            {
                e.Append(c[g]).Append('\r');
            }
        }

        return e.ToString();
    }

    internal void ClearState()
    {
    }

    /// <summary>
    /// Decides how a string wider than its cell spills into neighbouring cells of Row.afvm, where c
    /// is this cell's index. Only visible, unrotated, unwrapped string cells whose MaxContentWidth
    /// is at least VisibleWidth get past the early returns. e collects the width the text may use,
    /// and y and o collect the free width to the left and right of centred text.
    /// </summary>
    internal void ApplyOverflow(int c)
    {
        if (this.ValueType != CellValueType.IsString)
        {
            return;
        }

        int x = this.CellStyle.RotationAngle;
        // Rotations of ±90 and any other non-zero angle return here; only 0 goes on.
        switch (x)
        {
            case 90:
            case -90:
                return;
            case 0:
                break;
            default:
                return;
        }

        if (this.VisibleWidth == 0)
        {
            return;
        }

        if (this.CellStyle.IsTextWrapped)
        {
            return;
        }

        if (this.Row.afvp.Context.brzr.cfpa())
        {
            return;
        }

        if (this.VisibleWidth > this.MaxContentWidth)
        {
            return;
        }

        int y, bv, @do;
        HtmlCell id;
        TextAlignmentType @if = this.CellStyle.HorizontalAlignment;
        HtmlCell @in, @is;
        // Centred text not in the last column gets a starting offset when the cell before it has
        // no text; the c > 1 test leaves the first two cells without one. For example, text 200
        // wide in a 100-wide cell gives (200 − 100) / 2 − 10 = 40.
        if (@if != TextAlignmentType.Right)
        {
            if (@if == TextAlignmentType.Center && this.ColumnIndex != this.Row.afvp.GetLastColumn() && this.CellStyle.RotationAngle == 0)
            {
                @in = c > 1 ? this.Row.afvm[c - 1] : null;
                if (@in != null && !@in.HasDisplayText())
                {
                    this.CenterOffset = (this.MaxContentWidth - this.VisibleWidth) / 2 - 10;
                }
            }
        }
        else
        {
            // Right-aligned text needs a free cell on its left; when there is none, or the cell is
            // first in the row, it stays clipped and HasFreeSpace is set.
            @is = c > 0 ? this.Row.afvm[c - 1] : null;
            if (@is == null || @is.HasDisplayText())
            {
                this.HasFreeSpace = true;
                return;
            }
        }

        int e = this.VisibleWidth;
        y = 0;
        int o = 0;
        bool g = false;
        switch (this.Row.afvp.Context.brzr.HtmlCrossStringType)
        {

            // In Cross mode the cell returns here without any split.
            case HtmlCrossType.Cross:
                return;
            // CrossHideRight marks the following cells as spanned until their widths cover the
            // text. It drops zero-width cells from the row list when hidden columns are removed,
            // stepping the index back after each removal, and returns without splitting.
            case HtmlCrossType.CrossHideRight:
                int @as;
                for (@as = this.VisibleWidth, bv = c + 1; bv < this.Row.afvm.Count; bv++)
                {
                    id = (HtmlCell)this.Row.afvm[bv];
                    if (id.VisibleWidth == 0 && this.Row.afvp.Context.brzr.HiddenColDisplayType == HtmlHiddenColDisplayType.Remove)
                    {
                        this.Row.afvm.RemoveAt(bv--);
                    }
                    else
                    {
                        id.IsSpanned = true;
                        @as += id.VisibleWidth;
                        if (@as >= this.MaxContentWidth)
                        {
                            break;
                        }
                    }
                }

                return;
            case HtmlCrossType.Default:
            case HtmlCrossType.MSExport:
                // Right-aligned text widens leftwards over cells with no text, capped at
                // MaxContentWidth.
                if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Right)
                {
                    for (@do = c - 1; @do >= 0; @do--)
                    {
                        HtmlCell on = (HtmlCell)this.Row.afvm[@do];
                        if (on.HasDisplayText())
                        {
                            break;
                        }

                        e += on.VisibleWidth;
                        if (e >= this.MaxContentWidth)
                        {
                            e = this.MaxContentWidth;
                            break;
                        }
                    }

                    g = true;
                    this.HasFreeSpace = false;
                }
                else if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Center)
                {
                    // Centred text measures the free width on both sides, each empty cell adding
                    // its width plus 1; reaching the end of the row on the right sets o to -1.
                    for (bv = c - 1; bv >= 0; bv--)
                    {
                        HtmlCell @or = (HtmlCell)this.Row.afvm[bv];
                        if (@or.HasDisplayText())
                        {
                            break;
                        }

                        y += @or.VisibleWidth + 1;
                    }

                    int add;
                    for (add = c + 1; add < this.Row.afvm.Count; add++)
                    {
                        HtmlCell @and = (HtmlCell)this.Row.afvm[add];
                        if (@and.HasDisplayText())
                        {
                            break;
                        }

                        o += @and.VisibleWidth + 1;
                        if (add == this.Row.afvm.Count - 1)
                        {
                            g = true;
                            this.HasFreeSpace = false;
                            o = -1;
                        }
                    }

                    if (o > 0 && !g)
                    {
                        g = true;
                        this.HasFreeSpace = false;
                    }

                    // For example, an offset of 40 with 31 pixels free on the left, and half the
                    // excess at 50, gives 40 − 31 = 9.
                    this.CenterOffset -= System.Math.Min(y, (this.MaxContentWidth - this.VisibleWidth) / 2);
                }
                else
                {
                    // Left or general text widens rightwards over blank cells and returns as soon
                    // as the gathered width covers the text, since nothing then needs splitting.
                    if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Left || this.CellStyle.HorizontalAlignment == TextAlignmentType.General)
                    {
                        for (int cs = c + 1; cs < this.Row.afvm.Count; cs++)
                        {
                            HtmlCell ex = (HtmlCell)this.Row.afvm[cs];
                            if (!ex.IsBlank())
                            {
                                break;
                            }

                            e += ex.VisibleWidth;
                            if (e >= this.MaxContentWidth)
                            {
                                return;
                            }

                            if (!g)
                            {
                                g = true;
                                this.HasFreeSpace = false;
                            }
                        }
                    }

                    // When the next cell is the last one in the row and it is blank, the text is
                    // treated as fitting, and the check below returns.
                    if (c + 1 == this.Row.afvm.Count - 1 && ((HtmlCell)this.Row.afvm[c + 1]).IsBlank())
                    {
                        e = this.MaxContentWidth;
                    }
                }

                break;
            case HtmlCrossType.FitToCell:
                break;
        }

        // Enough room was gathered, so no split is needed.
        if (e >= this.MaxContentWidth)
        {
            return;
        }

        // No neighbour was claimed, so the cell records free space for NeedsWidthClip.
        if (!g)
        {
            this.HasFreeSpace = true;
        }

        TextWidthCalculator cfs = this.Row.afvr;
        // Rich text is split run by run instead of as one string.
        if (this.RichTextRuns != null)
        {
            this.SplitRichText(e);
            return;
        }
        else
        {
            // Left or general text with no extra room keeps its text whole unless WrappedText
            // contains the StringTable text.
            if ((this.CellStyle.HorizontalAlignment == TextAlignmentType.Left || this.CellStyle.HorizontalAlignment == TextAlignmentType.General) && e == this.VisibleWidth && !this.WrappedText.Contains(StringTable.xjd(-301373166)))
            {
                return;
            }

            if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Center)
            {
                // A centred split gives the left overflow, the kept middle and the right overflow;
                // the width passed is e + 1.
                string[] ca = cfs.SplitTextCentered(this.CellStyle.chzd(), this.WrappedText, e + 1, y, o);
                if (ca != null)
                {
                    this.OverflowLeft = ca[0];
                    this.WrappedText = ca[1];
                    this.OverflowRight = ca[2];
                    return;
                }
            }
            else
            {
                // Other alignments split in two: right-aligned text overflows to the left, and all
                // other text to the right.
                string[] parts = cfs.SplitTextToWidth(this.CellStyle.chzd(), this.WrappedText, e + 1, this.CellStyle.HorizontalAlignment);
                if (parts != null)
                {
                    this.WrappedText = parts[0];
                    if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Right)
                    {
                        this.OverflowLeft = parts[1];
                        return;
                    }
                    else
                    {
                        this.OverflowRight = parts[1];
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when the text has no neighbours to spread into, or when the cell is narrower than one
    /// '1' character in its font; false whenever cfpa is set.
    /// </summary>
    internal bool NeedsWidthClip()
    {
        if (this.Row.afvp.Context.brzr.cfpa())
        {
            return false;
        }

        return this.HasFreeSpace || this.VisibleWidth < this.Row.afvp.Context.bsak().CharWidth(this.CellStyle.chzd(), '1', true);
    }

    /// <summary>
    /// Finds the run where the running sum of widths passes c and splits it: the text that fits
    /// stays, and the rest goes to a new run with the same font in OverflowRuns, followed by every
    /// later run. For example, runs 40, 30 and 50 wide with c at 60 split the second run at 20 and
    /// move the third.
    /// </summary>
    private void SplitRichText(int c)
    {
        TextWidthCalculator bv = this.Row.afvr;
        int i = 0;
        int e;
        for (e = 0; e < this.RichTextRuns.Count; e++)
        {
            RichTextRun g = (RichTextRun)this.RichTextRuns[e];
            i += g.buya;
            if (i > c)
            {
                int x;
                RichTextRun v;
                string[] o;
                string y, @as;
                this.OverflowRuns = new ArrayList();
                // x is the width left after the earlier runs, and it is passed as the split
                // width. When no width is left, x is 0, so the whole run moves to the overflow
                // instead of being split.
                if ((x = c - (i - g.buya)) > 0)
                {
                    o = bv.SplitTextToWidth(this.CellStyle.chzd(), g.buxy, x, this.CellStyle.HorizontalAlignment);
                    y = g.buxy;
                    @as = null;
                    if (o != null)
                    {
                        y = o[0];
                        @as = o[1];
                    }

                    g.buxy = y;
                    v = new RichTextRun();
                    v.buxy = @as;
                    v.buxz = g.buxz;
                    this.OverflowRuns.Add(v);
                    // The kept part stays at its index, so moving the later runs starts one past
                    // it.
                    e++;
                }
                else
                {
                    this.OverflowRuns.Add(g);
                    // The whole run moves out, and the loop below carries on from the same index,
                    // which now holds the next run.
                    this.RichTextRuns.RemoveAt(e);
                }

                while (e < this.RichTextRuns.Count)
                {
                    RichTextRun on = (RichTextRun)this.RichTextRuns[e];
                    this.OverflowRuns.Add(on);
                    this.RichTextRuns.RemoveAt(e);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Measures only string values of cells that have a worksheet cell, and only when shrink-to-fit
    /// and cfpa are off. Rich text sums its run widths and stores each run's width in buya for
    /// SplitRichText; multi-line text takes its widest line, and single-line text its full width.
    /// </summary>
    private void ComputeContentWidth()
    {
        if (this.AnchorCell == null)
        {
            return;
        }

        if (this.ValueType != CellValueType.IsString)
        {
            return;
        }

        if (this.CellStyle.ShrinkToFit)
        {
            return;
        }

        if (this.Row.afvp.Context.brzr.cfpa())
        {
            return;
        }

        TextWidthCalculator i = this.Row.afvr;
        if (this.AnchorCell.IsRichText())
        {
            ArrayList o = this.AnchorCell.cblg();
            int c;
            for (c = 0; c < o.Count; c++)
            {
                RichTextRun e = (RichTextRun)o[c];
                e.buya = i.BoldFontTextWidth(e.buxz, e.buxy);
                this.MaxContentWidth += e.buya;
            }

            return;
        }

        int g;
        if (!string.IsNullOrEmpty(this.WrappedText))
        {
            if (this.WrappedText.IndexOf('\n') != -1)
            {
                string[] v = this.WrappedText.Split('\n');
                for (g = 0; g < v.Length; g++)
                {
                    int x = i.StyleTextWidth(this.CellStyle, v[g]);
                    if (x > this.MaxContentWidth)
                    {
                        this.MaxContentWidth = x;
                    }
                }

                return;
            }
            else
            {
                this.MaxContentWidth = i.StyleTextWidth(this.CellStyle, this.WrappedText);
            }
        }
    }

    /// <summary>
    /// Walks the row's pending merged areas, which the early break requires to be in start-column
    /// order. It drops areas that end before this column and takes the first area covering it. For
    /// the emitting cell it sets both spans and works out the right and bottom borders from the
    /// area's outer cells. Afterwards the area is removed from the list or, for a position with no
    /// cell that ends before the area does, trimmed to start after this cell.
    /// </summary>
    private void ApplyMergedArea()
    {
        List<CellAreaHolder> bv = this.Row.afvf;
        for (int g = 0; g < bv.Count; g++)
        {
            CellAreaHolder fc = bv[g];
            CellArea c = fc.atzu;
            if (this.ColumnIndex < c.StartColumn)
            {
                break;
            }
            else if (this.ColumnIndex > c.EndColumn)
            {
                bv.RemoveAt(g--);
            }
            else
            {
                this.MergedArea = fc;
                this.ColumnSpan = c.EndColumn - c.StartColumn + 1;
                if (this.IsInMergedArea())
                {
                    this.RowSpan = c.EndRow - c.StartRow + 1;
                    this.ColumnSpan = c.EndColumn - c.StartColumn + 1;
                    int id;
                    // MergeForcely shortens the row span by the rows CountEmptyRows reports and
                    // skips past them; for example, a 4-row area where 2 empty rows are reported
                    // ends with a RowSpan of 2.
                    if (this.Row.afvp.Context.brzr.MergeEmptyTdType == MergeEmptyTdType.MergeForcely)
                    {
                        for (int v = c.StartRow; v <= c.EndRow; v++)
                        {
                            id = this.Row.afvp.CountEmptyRows(v, c.EndRow);
                            if (id > 0)
                            {
                                this.RowSpan -= id;
                                v = v + id - 1;
                            }
                        }
                    }

                    bool on = false;
                    // A multi-row, multi-column area whose style has a visible bottom border is
                    // flagged, so that border can be removed when the bottom edge turns out not to
                    // match across the area.
                    if (this.RowSpan > 1 && this.ColumnSpan > 1)
                    {
                        Border @or = this.CellStyle.chyu() == null ? null : this.CellStyle.Borders[BorderType.BottomBorder];
                        if (@or != null && @or.LineStyle != CellBorderType.None)
                        {
                            on = true;
                        }
                    }

                    Worksheet @do = this.Row.afvp.GetWorksheet();
                    Cells @if = @do.Cells;
                    Border i = null;
                    int x = this.Row.afvu;
                    int o;
                    // The right border is kept only if every row of the area's last column has a
                    // visible right border; the first one found is used, and any row without one
                    // clears it.
                    for (o = c.StartRow; o <= c.EndRow; o++)
                    {
                        Style by;
                        if (o == this.RowIndex && c.EndColumn == this.ColumnIndex)
                        {
                            by = this.CellStyle;
                        }
                        else
                        {
                            Row @add = o == this.RowIndex ? this.Row.afvn : this.Row.afwb(x, o);
                            if (o != this.RowIndex && @add != null && x != -1)
                            {
                                x++;
                            }

                            by = @if.GetCellDisplayStyle(o, c.EndColumn, BorderType.None);
                        }

                        if (HasVisibleBorder(by, BorderType.RightBorder))
                        {
                            if (i == null)
                            {
                                i = by.Borders[BorderType.RightBorder];
                            }
                        }
                        else
                        {
                            i = null;
                            break;
                        }
                    }

                    if (c.EndRow != c.StartRow)
                    {
                        this.Row.afwb(x, c.EndRow);
                    }

                    Border e = null;
                    bool @and = true;
                    int ex;
                    Row ca = null;
                    // The bottom edge is scanned from the last column leftwards; hidden bottom
                    // rows are stepped over upwards, no further than RowIndex.
                    for (ex = c.EndColumn; ex >= c.StartColumn; ex--)
                    {
                        Style cs = null;
                        if (ex == this.ColumnIndex && c.EndRow == this.RowIndex)
                        {
                            cs = this.CellStyle;
                        }
                        else
                        {
                            int cx = c.EndRow;
                            double cy = @do.Cells.Rows.chon.aida(cx);
                            while (cy == 0 && cx-- > this.RowIndex)
                            {
                                cy = @do.Cells.Rows.chon.aida(cx);
                            }

                            cs = @if.GetCellDisplayStyle(cx, ex, BorderType.None);
                        }

                        if (HasVisibleBorder(cs, BorderType.BottomBorder))
                        {
                            if (e == null)
                            {
                                e = cs.Borders[BorderType.BottomBorder];
                            }
                        }
                        else
                        {
                            // Before any bottom border has been found, the first column without
                            // one ends the scan. After that, a gap is accepted only when the cell
                            // below the area has a visible top border, and the row below is
                            // fetched only once.
                            if (e == null)
                            {
                                break;
                            }

                            if (@and)
                            {
                                ca = this.Row.afwb(x, c.EndRow + 1);
                                @and = false;
                            }

                            if (!HasVisibleBorder(@if.cbmz(ca, c.EndRow + 1, ex, false), BorderType.TopBorder))
                            {
                                break;
                            }
                        }
                    }

                    // Overrides are written only when the border found differs from the cell's
                    // own, compared first by reference and then with Equals.
                    if (i != null && i.LineStyle != CellBorderType.None)
                    {
                        Border @in = this.CellStyle.chyu() == null ? null : this.CellStyle.Borders[BorderType.RightBorder];
                        if (@in == null || (object)@in != (object)i && !@in.Equals(i))
                        {
                            this.RightBorderOverride = new Border(this.Row.afvp.Context.bryv.Borders, BorderType.RightBorder);
                            this.RightBorderOverride.cbie(i);
                        }
                    }

                    // A bottom edge that does not match across the area removes the style's bottom
                    // border through a None override.
                    if (on && e == null)
                    {
                        this.BottomBorderOverride = new Border(this.Row.afvp.Context.bryv.Borders, BorderType.BottomBorder);
                        this.BottomBorderOverride.LineStyle = CellBorderType.None;
                    }
                    else if (e != null && e.LineStyle != CellBorderType.None)
                    {
                        Border @is = this.CellStyle.chyu() == null ? null : this.CellStyle.Borders[BorderType.BottomBorder];
                        if (@is == null || (object)@is != (object)e && !@is.Equals(e))
                        {
                            this.BottomBorderOverride = new Border(this.Row.afvp.Context.bryv.Borders, BorderType.BottomBorder);
                            this.BottomBorderOverride.cbie(e);
                        }
                    }
                }

                // For example, a cell at column 2 with no worksheet cell and a LastColumn of 3, in
                // an area ending at column 5, moves the area's start to column 3 and its
                // ColumnSpan from 4 to 1.
                if (this.AnchorCell == null && this.LastColumn < c.EndColumn)
                {
                    fc.atzu.StartColumn = this.ColumnIndex + 1;
                    this.ColumnSpan -= c.EndColumn - this.ColumnIndex;
                }
                else
                {
                    bv.RemoveAt(g--);
                }

                break;
            }
        }
    }

    /// <summary>
    /// False when the style has no border collection, when the border's line is None, or when its
    /// RGB part is all ones, so a white border counts as invisible.
    /// </summary>
    private static bool HasVisibleBorder(Style c, BorderType e)
    {
        BorderCollection g = c.chyu();
        if (g == null)
        {
            return false;
        }

        Border i = g[e];
        if (i.LineStyle == CellBorderType.None || (i.Color.ToArgb() & 16777215) == 16777215)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the index of a derived style when borders or rotation need changing, and StyleIndex
    /// otherwise. With e set, every border becomes None and white; with c set, only the suppressed
    /// sides are cleared. Indices -1 and 15 are returned as they are.
    /// </summary>
    internal int GetStyleIndex(bool c, bool e)
    {
        if (this.StyleIndex == -1 || this.StyleIndex == 15)
        {
            return this.StyleIndex;
        }

        WorksheetCollection i = this.Row.afvp.GetWorksheet().cixw;
        Style g = null;
        if (e && this.CellStyle.HasBorders)
        {
            g = new Style(i);
            g.chyq(this.CellStyle, null);
            g.Borders.SetStyle(CellBorderType.None);
            g.Borders.SetColor(Color.White);
        }
        else if (c && this.CellStyle.HasBorders)
        {
            g = new Style(i);
            g.chyq(this.CellStyle, null);
            if (this.SuppressTopBorder)
            {
                g.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
            }

            if (this.SuppressLeftBorder)
            {
                g.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.None;
            }

            if (this.SuppressRightBorder)
            {
                g.Borders[BorderType.RightBorder].LineStyle = CellBorderType.None;
            }
        }

        // Text rotated 90 and wrapped gets bottom vertical alignment, with a bottom alignment
        // turned into left and a top alignment into right horizontally.
        if (this.CellStyle.RotationAngle == 90 && this.CellStyle.IsTextWrapped)
        {
            if (g == null)
            {
                g = new Style(i);
                g.chyq(this.CellStyle, null);
            }

            if (this.CellStyle.VerticalAlignment == TextAlignmentType.Bottom)
            {
                g.HorizontalAlignment = TextAlignmentType.Left;
            }
            else if (this.CellStyle.VerticalAlignment == TextAlignmentType.Top)
            {
                g.HorizontalAlignment = TextAlignmentType.Right;
            }

            g.VerticalAlignment = TextAlignmentType.Bottom;
        }

        if (g != null)
        {
            int o;
            StyleTable x = this.Row.afvp.Context.brzv;
            // The derived style is registered in the style table, and the returned index is
            // flagged in bryz when it falls inside that set.
            o = x.yan(g);
            FlagSet2 v = this.Row.afvp.Context.bryz;
            if (v != null && o < v.ajsv())
            {
                v[o] = true;
            }

            return o;
        }

        return this.StyleIndex;
    }

    /// <summary>
    /// Claims each pending shape whose column lies within this cell's span and removes it from the
    /// row's list, so each shape is attached to one cell only; the index steps back after each
    /// removal.
    /// </summary>
    internal void MoveShapes()
    {
        ArrayList c = this.Row.afvi;
        for (int e = 0; e < c.Count; e++)
        {
            ShapeAnchor g = (ShapeAnchor)c[e];
            if (g.GetColumn() >= this.ColumnIndex && g.GetColumn() < this.ColumnIndex + this.ColumnSpan)
            {
                if (this.Shapes == null)
                {
                    this.Shapes = new ArrayList();
                }

                this.Shapes.Add(g);
                c.RemoveAt(e--);
            }
        }
    }

    /// <summary>
    /// Relies on the links being ordered by start column. Links ending before this column are
    /// dropped from the list, the scan stops at the first link starting after it, and the last
    /// covering link wins.
    /// </summary>
    internal void ApplyHyperlinks()
    {
        ArrayList c = this.Row.afvg;
        for (int e = 0; e < c.Count; e++)
        {
            Hyperlink g = (Hyperlink)c[e];
            CellArea i = g.Area;
            if (this.ColumnIndex < i.StartColumn)
            {
                break;
            }
            else if (this.ColumnIndex > i.EndColumn)
            {
                c.RemoveAt(e--);
            }
            else
            {
                this.Hyperlink = g;
            }
        }

        if (this.Hyperlink != null && this.CellStyle != null && this.CellStyle.chzd() != null && this.CellStyle.Font.Underline == FontUnderlineType.None)
        {
            this.HasHyperlinkUnderline = true;
        }
    }

    /// <summary>
    /// e is true when two blank cells are being merged. A cell with a custom style merges only with
    /// another custom-styled cell, through direct style comparison. Two cells with the same style
    /// index outside blank mode need only plain alignment. Other pairs are decided by
    /// IsStyleMergeable and cached in Context.bryy under both indices and e; only successful
    /// results are stored, with EmptyBorder standing for no right border.
    /// </summary>
    private bool CanMergeWith(HtmlCell c, bool e)
    {
        if (this.HasCustomStyle)
        {
            if (!c.HasCustomStyle)
            {
                return false;
            }

            return this.IsStyleMergeable(c.CellStyle, e);
        }

        if (this.StyleIndex == c.StyleIndex && !e)
        {
            return this.IsPlainAlignment();
        }
        else
        {
            string g = this.StyleIndex.ToString() + StringTable.xjd(-301353922) + c.StyleIndex.ToString() + StringTable.xjd(-301353922) + e.ToString();
            Hashtable i = this.Row.afvp.Context.bryy;
            Border o = i[g] as Border;
            // On a cache hit the stored right border is restored. The pair is still refused when c
            // is custom-styled, when a carried right border meets a neighbour without one, or when
            // the cell to the left of c has a visible right border.
            if (o != null)
            {
                if ((object)o != (object)EmptyBorder)
                {
                    this.RightBorderOverride = this.CloneBorder(o, BorderType.RightBorder);
                }

                if (c.HasCustomStyle)
                {
                    return false;
                }

                if (this.RightBorderOverride != null)
                {
                    if (!c.CellStyle.HasBorders || c.CellStyle.Borders[BorderType.RightBorder].LineStyle == CellBorderType.None)
                    {
                        return false;
                    }
                }

                if (this.Row.afvn != null)
                {
                    Style v = this.Row.afvn.chns[this.RowIndex, c.ColumnIndex - 1].cbkn();
                    if (v.HasBorders && v.Borders[BorderType.RightBorder].LineStyle != CellBorderType.None)
                    {
                        return false;
                    }
                }

                return true;
            }
            else
            {
                if (this.IsStyleMergeable(c.CellStyle, e))
                {
                    i[g] = this.RightBorderOverride == null ? EmptyBorder : this.RightBorderOverride;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Shrink-to-fit, justified or rotated text, or wrapped text without CenterAcross, keeps a cell
    /// from merging.
    /// </summary>
    private bool IsPlainAlignment()
    {
        if (this.CellStyle.ShrinkToFit)
        {
            return false;
        }

        if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Justify)
        {
            return false;
        }

        if (this.CellStyle.IsTextWrapped && this.CellStyle.HorizontalAlignment != TextAlignmentType.CenterAcross)
        {
            return false;
        }

        if (this.CellStyle.RotationAngle != 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Outside blank mode the same alignment rules as IsPlainAlignment apply first. Blank mode also
    /// needs compatible borders and no right border already carried. Alignment must match in both
    /// modes, and shading too unless the style is custom; on success, the right border the checker
    /// chooses is cloned into RightBorderOverride.
    /// </summary>
    private bool IsStyleMergeable(Style c, bool e)
    {
        if (!e)
        {
            if (this.CellStyle.ShrinkToFit)
            {
                return false;
            }

            if (this.CellStyle.HorizontalAlignment == TextAlignmentType.Justify)
            {
                return false;
            }

            if (this.CellStyle.IsTextWrapped && this.CellStyle.HorizontalAlignment != TextAlignmentType.CenterAcross)
            {
                return false;
            }

            if (this.CellStyle.RotationAngle != 0)
            {
                return false;
            }
        }

        StyleMergeChecker g = new StyleMergeChecker(this.Row.afvp.Context.bsan(), this.CellStyle, c);
        g.useBaseBorders = this.Row.afwb(this.RowIndex, this.ColumnIndex, false) != null;
        if (e)
        {
            if (this.RightBorderOverride != null)
            {
                return false;
            }

            if (!g.IsBorderCompatible())
            {
                return false;
            }
        }

        if (!g.IsAlignmentCompatible())
        {
            return false;
        }

        if (!this.HasCustomStyle && !g.IsShadingCompatible())
        {
            return false;
        }

        this.RightBorderOverride = this.CloneBorder(g.GetRightBorderForStyle(), BorderType.RightBorder);
        return true;
    }

    /// <summary>
    /// Builds a new Border for side e in the context's border collection and fills it from c
    /// through cbie; a null c gives null.
    /// </summary>
    private Border CloneBorder(Border c, BorderType e)
    {
        if (c == null)
        {
            return null;
        }

        Border g = new Border(this.Row.afvp.Context.bryv.Borders, e);
        g.cbie(c);
        return g;
    }

    /// <summary>
    /// Decides whether this cell and the next cell c can share one HTML cell. Numbers, dates and
    /// booleans never merge. Hidden cells merge only with hidden cells, and visible cells do not
    /// merge with hidden ones, with merged areas, when MergeEmptyTdType is None, or in MSExport
    /// mode. Two blank cells merge when grid lines are off, when both or neither have zero width,
    /// and when CanMergeWith agrees in blank mode; text merges into a blank neighbour only when it
    /// is at least as wide as its cell or uses CenterAcross, and the styles agree.
    /// </summary>
    internal bool CanMergeCell(HtmlCell c)
    {
        switch (this.ValueType)
        {

            case CellValueType.IsNumeric:
            case CellValueType.IsDateTime:
            case CellValueType.IsBool:
                return false;
            case CellValueType.IsNull:
            case CellValueType.IsString:
            case CellValueType.IsError:
                break;
        }

        if (this.IsHiddenFromExport())
        {
            // A hidden cell is still kept apart when c belongs to a merged area starting on an
            // earlier row and a pending cell on that row already spans both columns.
            if (!this.HasMergedArea() && c.HasMergedArea() && c.MergedArea.atzu.StartRow < this.RowIndex)
            {
                for (int g = this.Row.afvp.PendingItems.Count - 1; g >= 0; g--)
                {
                    HtmlCell i = (HtmlCell)this.Row.afvp.PendingItems[g];
                    if (i.RowIndex == c.MergedArea.atzu.StartRow && i.ColumnIndex <= this.ColumnIndex && i.ColumnIndex + i.ColumnSpan >= c.ColumnIndex)
                    {
                        return false;
                    }
                }
            }

            return c.IsHiddenFromExport();
        }
        else if (c.IsHiddenFromExport())
        {
            return false;
        }
        else if (this.HasMergedArea() || c.HasMergedArea())
        {
            return false;
        }
        else if (this.Row.afvp.Context.brzr.MergeEmptyTdType == MergeEmptyTdType.None)
        {
            return false;
        }
        else if (this.Row.afvp.Context.brzr.HtmlCrossStringType == HtmlCrossType.MSExport)
        {
            return false;
        }

        if (this.IsBlank())
        {
            if (!c.IsBlank())
            {
                return false;
            }

            if (this.Row.afvp.Context.brzr.ExportGridLines)
            {
                return false;
            }
            else if ((this.VisibleWidth == 0) ^ (c.VisibleWidth == 0))
            {
                return false;
            }
            else if (this.CanMergeWith(c, true))
            {
                return true;
            }
        }
        else if (!c.IsBlank())
        {
            return false;
        }

        // A zero-width cell does not take in a visible one.
        if (this.VisibleWidth == 0 && c.VisibleWidth != 0)
        {
            return false;
        }

        switch (this.Row.afvp.Context.brzr.HtmlCrossStringType)
        {
            case HtmlCrossType.FitToCell:
                return false;
            case HtmlCrossType.MSExport:
                return false;
            case HtmlCrossType.Default:
            default:
                if (this.VisibleWidth > this.MaxContentWidth && this.CellStyle.HorizontalAlignment != TextAlignmentType.CenterAcross)
                {
                    return false;
                }
                else if (this.ValueType != CellValueType.IsString)
                {
                    return false;
                }
                else if (!this.CanMergeWith(c, false))
                {
                    return false;
                }

                return true;
        }
    }

    /// <summary>
    /// The first column, cells with shapes and cells spanning several rows each get their own HTML
    /// cell.
    /// </summary>
    internal bool NeedsOwnCell()
    {
        if (this.ColumnIndex == 0 || this.Shapes != null || this.RowSpan > 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Empty means no style at all, or chza() not above zero together with an empty chzg() text.
    /// </summary>
    internal bool IsEmptyStyle()
    {
        if (this.CellStyle == null)
        {
            return true;
        }

        string c = this.CellStyle.chzg();
        if (this.CellStyle.chza() <= 0)
        {
            if (c == null || c.Length == 0)
            {
                return true;
            }
        }

        return false;
    }

    internal bool HasLinkOrImage()
    {
        if (this.Hyperlink != null || this.HasNamedRange() || this.ImageKey != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Height in points over the rows spanned, one less when the cell has a worksheet cell and its
    /// top or bottom borders have weight. It shares cachedHeight with GetAvailableHeight.
    /// </summary>
    internal double GetRowHeight()
    {
        if (this.cachedHeight < 0)
        {
            this.cachedHeight = this.GetRowHeightPoints();
            if (this.AnchorCell != null && this.GetVerticalBorderWidth() > 0)
            {
                this.cachedHeight--;
            }
        }

        return this.cachedHeight;
    }

    /// <summary>
    /// Subtracts the converted top and bottom border weight when cfoy is off, the cell has a
    /// worksheet cell and c is true. Later calls return the cached value unchanged, whatever c is.
    /// </summary>
    internal double GetAvailableHeight(bool c)
    {
        if (this.cachedHeight < 0)
        {
            this.cachedHeight = this.GetRowHeightPoints();
            if (!this.Row.afvp.Context.brzr.cfoy() && this.AnchorCell != null & c)
            {
                int e = this.GetVerticalBorderWidth();
                this.cachedHeight -= CssValueFormatter.ConvertToPoints(96, e);
            }
        }

        return this.cachedHeight;
    }

    internal double GetContentHeight()
    {
        return this.GetAvailableHeight(true);
    }

    /// <summary>
    /// Row.afvk is the first row and RowSpan sets the last; for example, afvk 4 with a RowSpan of 3
    /// measures rows 4 to 6 through aicz.
    /// </summary>
    internal int GetRowHeightPixels()
    {
        int c = this.Row.afvk + this.RowSpan - 1;
        return this.Row.afvp.GetWorksheet().Cells.Rows.chon.aicz(this.Row.afvk, c);
    }

    internal bool HasShapes()
    {
        return this.Shapes != null && this.Shapes.Count > 0;
    }

    /// <summary>
    /// A merged cell names its range from its own cell to the bottom-right corner: row 0, column 0
    /// with 3-by-3 spans gives A1, then a StringTable separator, then C3.
    /// </summary>
    internal string GetRangeName()
    {
        if (this.HasMergedArea())
        {
            string c = CellsHelper.CellIndexToName(this.RowIndex + this.RowSpan - 1, this.ColumnIndex + this.ColumnSpan - 1);
            return this.GetCellName() + StringTable.xjd(-301351153) + c;
        }

        return this.GetCellName();
    }

    private double GetRowHeightPoints()
    {
        int c = this.Row.afvk + this.RowSpan - 1;
        return DrawingUtils.PixelsToPoints(this.Row.afvp.GetWorksheet().Cells.Rows.chon.aicz(this.Row.afvk, c));
    }

    /// <summary>
    /// Sums the CSS weights of the top and bottom line styles.
    /// </summary>
    private int GetVerticalBorderWidth()
    {
        BorderCollection g = this.CellStyle.Borders;
        CellBorderType c = g[BorderType.TopBorder].LineStyle;
        CellBorderType e = g[BorderType.BottomBorder].LineStyle;
        return CssValueFormatter.GetBorderWeight(c) + CssValueFormatter.GetBorderWeight(e);
    }

    /// <summary>
    /// True only when the style is struck out but at least one rich text run is not.
    /// </summary>
    internal bool HasStrikeoutRuns()
    {
        if (this.RichTextRuns == null || !this.CellStyle.Font.IsStrikeout)
        {
            return false;
        }

        int c;
        for (c = 0; c < this.RichTextRuns.Count; c++)
        {
            if (!((RichTextRun)this.RichTextRuns[c]).buxz.IsStrikeout)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Drops the reference to Shapes; nothing else is released.
    /// </summary>
    public void Dispose()
    {
        this.Shapes = null;
    }

    /// <summary>
    /// Receives the maximum and minimum that Cells.cbmz finds while ComputeDataBarAxis scans the
    /// data bar's areas.
    /// </summary>
    sealed class AxisBounds : IMatcher
    {
        internal int Maximum;
        internal int Minimum;
        readonly CellRecord4 record = new CellRecord4();
        public AxisBounds()
        {
        }
    }
}
