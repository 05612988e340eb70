/*
 * Captures what is needed to draw one cell's text: size and colour from a CellPainter, position
 * and spans from its WorksheetCellModel, and alignment and runs from the cell's style and content.
 * A cell whose rich value holds image bytes adds a DrawingItem to the band builder's Entries and
 * leaves the text alone. BuildLines then turns the captured runs into a list of lines for layout.
 * The copy constructor takes every field except Style and Indent, and it shares the RichTextRuns
 * list instead of cloning it.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
internal sealed class CellFormatSnapshot : IDisposable
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Aspose.Cells.Style Style;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TextAlignmentType HorizontalAlignment;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal TextAlignmentType VerticalAlignment;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Color TextColor;
    /// <summary>
    /// Holds RichTextRun objects; it stays null when the model has no source cell, and BuildLines
    /// then yields one empty line.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ArrayList RichTextRuns;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal float Indent;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal float Height;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal float Width;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int FirstRow;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int FirstColumn;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int VisibleSpan;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int RowSpan;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool IsSkipped;
    internal CellFormatSnapshot()
    {
    }

    internal CellFormatSnapshot(CellFormatSnapshot c)
    {
        this.Width = c.Width;
        this.Height = c.Height;
        // This copies the reference, so both snapshots see the same list and the same run objects.
        this.RichTextRuns = c.RichTextRuns;
        this.HorizontalAlignment = c.HorizontalAlignment;
        this.VerticalAlignment = c.VerticalAlignment;
        this.TextColor = c.TextColor;
        this.FirstRow = c.FirstRow;
        this.RowSpan = c.RowSpan;
        this.FirstColumn = c.FirstColumn;
        this.VisibleSpan = c.VisibleSpan;
        this.IsSkipped = c.IsSkipped;
    }

    internal CellFormatSnapshot(CellPainter c, SheetBandBuilder e)
    {
        this.Width = c.bimp;
        WorksheetCellModel g = c.binm;
        // The runs start as the source cell's own runs and may be replaced below by the rich
        // value's text.
        if (g.SourceCell() != null)
        {
            this.RichTextRuns = g.SourceCell().cblg();
            if (g.SourceCell().GetRichValue() is CellRichValue o)
            {
                {
                    byte[] y = o.Image;
                    // Image bytes go to a DrawingItem sized to the first column's pixel width and
                    // the first row's pixel height, and RichTextRuns keeps the source cell's runs.
                    if (y != null)
                    {
                        DrawingItem i = new DrawingItem(null, c);
                        i.bzhm = y;
                        i.bzhg = g.SourceCell().cbjv.GetColumnWidthPixel(g.FirstColumn());
                        i.bzhh = g.SourceCell().cbjv.GetRowHeightPixel(g.FirstRow());
                        e.Entries.Add(i);
                    }
                    else
                    {
                        // A non-null string from the rich value replaces the runs with one run
                        // holding that text, using the cell style's font when a style exists.
                        string @as = o.xtt(StringTable.xjd(-301254236));
                        if (@as != null)
                        {
                            this.RichTextRuns = new ArrayList();
                            RichTextRun v = new RichTextRun();
                            v.buxy = @as;
                            if (g.CellStyle() != null)
                            {
                                v.buxz = g.CellStyle().Font;
                            }

                            this.RichTextRuns.Add(v);
                        }
                    }
                }
            }
        }

        this.Height = c.bimo;
        this.Style = g.CellStyle();
        // From here on the model must supply a non-null style, because its alignments are read
        // directly.
        this.HorizontalAlignment = g.CellStyle().HorizontalAlignment;
        // General alignment is resolved from the value type: numbers and dates go right, booleans
        // go center, and text and other types stay General.
        if (this.HorizontalAlignment == TextAlignmentType.General && g != null)
        {
            switch (g.ValueType())
            {
                case CellValueType.IsNumeric:
                case CellValueType.IsDateTime:
                    this.HorizontalAlignment = TextAlignmentType.Right;
                    break;
                case CellValueType.IsBool:
                    this.HorizontalAlignment = TextAlignmentType.Center;
                    break;
            }
        }

        this.VerticalAlignment = g.CellStyle().VerticalAlignment;
        this.TextColor = c.bimt;
        this.FirstRow = g.FirstRow();
        this.RowSpan = g.RowSpan();
        this.FirstColumn = g.FirstColumn();
        this.VisibleSpan = g.VisibleSpan();
        this.IsSkipped = false;
    }

    public void Dispose() { }

    /// <summary>
    /// Always returns at least one line, which may be empty. Runs whose text contains the marker
    /// string are split on '\n' into new runs that keep the original font, and other runs are added
    /// as they are.
    /// </summary>
    internal List<List<RichTextRun>> BuildLines()
    {
        List<RichTextRun> e;
        int g;
        List<List<RichTextRun>> i = new List<List<RichTextRun>>();
        e = new List<RichTextRun>();
        i.Add(e);
        if (this.RichTextRuns != null)
        {
            foreach (RichTextRun c in this.RichTextRuns)
            {
                if (c.buxy.IndexOf(StringTable.xjd(-301373166)) != -1)
                {
                    string[] v = c.buxy.Split(new char[] { '\n' });
                    for (g = 0; g < v.Length; g++)
                    {
                        RichTextRun x;
                        string y = v[g];
                        // Empty pieces add no run but still end a line, so "ab\n\ncd" gives the
                        // lines [ab], [], [cd].
                        if (!string.IsNullOrEmpty(y))
                        {
                            x = new RichTextRun();
                            x.buxy = y;
                            x.buxz = c.buxz;
                            e.Add(x);
                        }

                        // No new line is started after the last piece, so the next run continues
                        // the current line.
                        if (g != v.Length - 1)
                        {
                            e = new List<RichTextRun>();
                            i.Add(e);
                        }
                    }
                }
                else
                {
                    // When the snapshot has a style whose Font is a different object, a run with
                    // its own font calls cetl with the style font, and a run without one takes the
                    // style font. The run object itself is changed, so the stored RichTextRuns see
                    // the change.
                    if (this.Style != null && (object)this.Style.Font != (object)c.buxz)
                    {
                        if (c.buxz != null)
                        {
                            c.buxz.cetl(this.Style.Font, (CopyOptions)null);
                        }
                        else
                        {
                            c.buxz = this.Style.Font;
                        }
                    }

                    e.Add(c);
                }
            }
        }

        return i;
    }
}
