/*
 * Reopens a chain of rendered children as an edit target over a new node list, and can strip its
 * outer corners of markers, padding and fonts. Open clones the chain through CloneWith, may cut
 * the link to the previous item, then calls ResetCorners. ResetCorners swaps in a cloned script
 * before ClearCorner rewrites the animation, filter and row group for one corner. Pairs and
 * PairWithList turn a Locator into locator/item pairs, and GetBounds caches a start/end pair drawn
 * from the first and last children.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class NodeChain : TreeBase, IEditTarget, IRenderStyle, IDisposable
{
    /// <summary>
    /// Cache for GetBounds; null until the first call, and nothing in this code sets it back to
    /// null, so later edits to the children are not reflected in it.
    /// </summary>
    private Tuple<string, string> bounds;

    public override ItemKind GetSizing() => ItemKind.Chain;

    /// <summary>
    /// Keeps both ends, so ResetCorners receives false for both flags and leaves the clone's
    /// corners untouched.
    /// </summary>
    public IEditTarget Open(TreeBase.NodeList nodes)
    {
        return Open(nodes, true, true);
    }

    /// <summary>
    /// Keeps the last end; with keepFirst false the clone loses its previous link and its top-left
    /// corner.
    /// </summary>
    public IEditTarget Open(TreeBase.NodeList nodes, bool keepFirst)
    {
        return Open(nodes, keepFirst, true);
    }

    /// <summary>
    /// Works on the clone, not on this instance. The flags are inverted for ResetCorners: dropping
    /// the first end clears TopLeft and dropping the last end clears BottomRight. For example,
    /// keepFirst true and keepLast false gives ResetCorners(false, true).
    /// </summary>
    public IEditTarget Open(TreeBase.NodeList nodes, bool keepFirst, bool keepLast)
    {
        // The cast result is used without a null check, so CloneWith must return an IEditTarget
        // here.
        IEditTarget target = CloneWith(nodes) as IEditTarget;
        if (!keepFirst)
            target.SetPrevious(null);
        target.ResetCorners(!keepFirst, !keepLast);
        return target;
    }

    /// <summary>
    /// Only TopLeft and BottomRight are reached from here; TopRight and BottomLeft are handled by
    /// ClearCorner but not requested in this method.
    /// </summary>
    public virtual void ResetCorners(bool first, bool last)
    {
        // The script is replaced by its clone before any corner is cleared, because ClearCorner
        // sets a new row group on whatever script GetScript returns. When neither flag is set, the
        // script is left as it is.
        if (first || last)
            this.SetScript(this.GetScript().Clone());
        if (first)
            this.ClearCorner(UpdateKind.TopLeft);
        if (!last)
            return;
        this.ClearCorner(UpdateKind.BottomRight);
    }

    /// <summary>
    /// Each yielded pair holds a locator and the child of GetSpacing at that locator's index. With
    /// no locator or no parts, every child index is produced. A single part is yielded as is. A
    /// non-single part expands to a range starting at its own index, of length Count minus that
    /// index; the part itself stands for its own index and fresh locators stand for the rest. For
    /// example, five children and a non-single part at index 2 give the part for 2 and new locators
    /// for 3 and 4.
    /// </summary>
    public IEnumerable<Tuple<Locator, IRenderStyle>> Pairs(Locator locator)
    {
        return (locator == null || !locator.GetParts().Any()
            ? Enumerable.Select(Sequences.Range(this.GetSpacing().Count), index => new Locator(index))
            : locator.GetParts().SelectMany(part => !part.IsSingle()
                ? Enumerable.Select(Sequences.Range(part.GetIndex(), this.GetSpacing().Count - part.GetIndex()), index =>
                {
                    if (part.GetIndex() == index)
                        return part;
                    return new Locator(index);
                })
                : new Locator[] {
                    part
                })).Select(item => Tuple.Create(item, this.GetSpacing()[item.GetIndex()]));
    }

    /// <summary>
    /// Same expansion as Pairs but over any list, so it needs no instance; an index at or past
    /// items.Count throws from the list indexer.
    /// </summary>
    public static IEnumerable<Tuple<Locator, T>> PairWithList<T>(Locator locator, List<T> items)
    {
        return (locator == null || !locator.GetParts().Any()
            ? Enumerable.Select(Sequences.Range(items.Count), index => new Locator(index))
            : locator.GetParts().SelectMany(part => !part.IsSingle()
                ? Enumerable.Select(Sequences.Range(part.GetIndex(), items.Count - part.GetIndex()), index =>
                {
                    if (part.GetIndex() == index)
                        return part;
                    return new Locator(index);
                })
                : new Locator[] {
                    part
                })).Select(item => Tuple.Create(item, items[item.GetIndex()]));
    }

    /// <summary>
    /// The base bounds are the fallback; the first child's start and the last child's end win when
    /// they are non-null, and the result is cached in bounds. With one child, that child supplies
    /// both ends.
    /// </summary>
    public override Tuple<string, string> GetBounds()
    {
        if (this.bounds == null)
        {
            Tuple<string, string> own = base.GetBounds();
            string start = own.Item1;
            string end = own.Item2;
            if (this.GetSpacing().Count > 0)
            {
                IRenderStyle first = this.GetSpacing()[0];
                IRenderStyle last = this.GetSpacing()[this.GetSpacing().Count - 1];
                // Null-coalescing keeps the base value when a child reports no start; the same
                // holds for the end on the next line.
                start = first.GetBounds().Item1 ?? start;
                end = last.GetBounds().Item2 ?? end;
            }
            this.bounds = new Tuple<string, string>(start, end);
        }
        return this.bounds;
    }

    /// <summary>
    /// A hidden chain must hold an IShapeDocument child and returns the first one found in order;
    /// if none is present, an ArgumentException is thrown. A visible chain returns null without
    /// looking at its children.
    /// </summary>
    public IShapeDocument Resources()
    {
        if (this.GetHidden())
        {
            foreach (IRenderStyle child in this.GetSpacing())
            {
                if (child is IShapeDocument document)
                    return document;
            }
            throw new ArgumentException(StringTable2.GetString(936547086));
        }
        return null;
    }

    /// <summary>
    /// Each handled corner gets the same treatment. The three animation markers for that corner are
    /// set to None and the padding on its two adjacent sides is set to zero. Both lines of the row
    /// group and the corner font are marked None, and the cell style's two adjacent sides are
    /// zeroed. Other kinds fall to the default and change nothing.
    /// </summary>
    public void ClearCorner(UpdateKind kind)
    {
        Worksheet script;
        RowGroup rows;
        RowGroup current;
        LineInfo line;
        CellStyle style;
        FontSpec font;
        switch (kind)
        {
            case UpdateKind.TopLeft:
                // ColumnSet and TableOptions2 are built from the current values with only the
                // corner fields overridden, then set back.
                this.SetAnimation(new ColumnSet(this.GetAnimation())
                {
                    FirstTopLeft = Marker2.None,
                    SecondTopLeft = Marker2.None,
                    ThirdTopLeft = Marker2.None
                });
                this.SetFilter(new TableOptions2(this.GetFilter())
                {
                    PaddingLeft = Dimension.Zero,
                    PaddingTop = Dimension.Zero
                });
                script = this.GetScript();
                // A new RowGroup is assembled from the current one and assigned to the script only
                // at the end, so the script keeps its old row group until every part is ready.
                rows = new RowGroup(this.GetScript().GetRowGroup());
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetFirstLine());
                line.SetTopLeftMarker(Marker2.None);
                rows.SetFirstLine(line);
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetSecondLine());
                line.SetTopLeftMarker(Marker2.None);
                rows.SetSecondLine(line);
                current = this.GetScript().GetRowGroup();
                style = new CellStyle(current.GetCellStyle());
                current = this.GetScript().GetRowGroup();
                font = new FontSpec(current.GetCellStyle().GetTopLeftFont());
                font.SetMarker(Marker2.None);
                style.SetTopLeftFont(font);
                style.SetLeft(Dimension.Zero);
                style.SetTop(Dimension.Zero);
                rows.SetCellStyle(style);
                script.SetRowGroup(rows);
                break;
            // Same steps as TopLeft, with the top and right sides zeroed.
            case UpdateKind.TopRight:
                this.SetAnimation(new ColumnSet(this.GetAnimation())
                {
                    FirstTopRight = Marker2.None,
                    SecondTopRight = Marker2.None,
                    ThirdTopRight = Marker2.None
                });
                this.SetFilter(new TableOptions2(this.GetFilter())
                {
                    PaddingTop = Dimension.Zero,
                    PaddingRight = Dimension.Zero
                });
                script = this.GetScript();
                rows = new RowGroup(this.GetScript().GetRowGroup());
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetFirstLine());
                line.SetTopRightMarker(Marker2.None);
                rows.SetFirstLine(line);
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetSecondLine());
                line.SetTopRightMarker(Marker2.None);
                rows.SetSecondLine(line);
                current = this.GetScript().GetRowGroup();
                style = new CellStyle(current.GetCellStyle());
                current = this.GetScript().GetRowGroup();
                font = new FontSpec(current.GetCellStyle().GetTopRightFont());
                font.SetMarker(Marker2.None);
                style.SetTopRightFont(font);
                style.SetTop(Dimension.Zero);
                style.SetRight(Dimension.Zero);
                rows.SetCellStyle(style);
                script.SetRowGroup(rows);
                break;
            // This is the corner ResetCorners clears when the last end is dropped; the bottom and
            // right sides are zeroed.
            case UpdateKind.BottomRight:
                this.SetAnimation(new ColumnSet(this.GetAnimation())
                {
                    FirstBottomRight = Marker2.None,
                    SecondBottomRight = Marker2.None,
                    ThirdBottomRight = Marker2.None
                });
                this.SetFilter(new TableOptions2(this.GetFilter())
                {
                    PaddingBottom = Dimension.Zero,
                    PaddingRight = Dimension.Zero
                });
                script = this.GetScript();
                rows = new RowGroup(this.GetScript().GetRowGroup());
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetFirstLine());
                line.SetBottomRightMarker(Marker2.None);
                rows.SetFirstLine(line);
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetSecondLine());
                line.SetBottomRightMarker(Marker2.None);
                rows.SetSecondLine(line);
                current = this.GetScript().GetRowGroup();
                style = new CellStyle(current.GetCellStyle());
                current = this.GetScript().GetRowGroup();
                font = new FontSpec(current.GetCellStyle().GetBottomRightFont());
                font.SetMarker(Marker2.None);
                style.SetBottomRightFont(font);
                style.SetBottom(Dimension.Zero);
                style.SetRight(Dimension.Zero);
                rows.SetCellStyle(style);
                script.SetRowGroup(rows);
                break;
            // Left and bottom are the sides zeroed here, matching the bottom-left corner.
            case UpdateKind.BottomLeft:
                this.SetAnimation(new ColumnSet(this.GetAnimation())
                {
                    FirstBottomLeft = Marker2.None,
                    SecondBottomLeft = Marker2.None,
                    ThirdBottomLeft = Marker2.None
                });
                this.SetFilter(new TableOptions2(this.GetFilter())
                {
                    PaddingLeft = Dimension.Zero,
                    PaddingBottom = Dimension.Zero
                });
                script = this.GetScript();
                rows = new RowGroup(this.GetScript().GetRowGroup());
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetFirstLine());
                line.SetBottomLeftMarker(Marker2.None);
                rows.SetFirstLine(line);
                current = this.GetScript().GetRowGroup();
                line = new LineInfo(current.GetSecondLine());
                line.SetBottomLeftMarker(Marker2.None);
                rows.SetSecondLine(line);
                current = this.GetScript().GetRowGroup();
                style = new CellStyle(current.GetCellStyle());
                current = this.GetScript().GetRowGroup();
                font = new FontSpec(current.GetCellStyle().GetBottomLeftFont());
                font.SetMarker(Marker2.None);
                style.SetBottomLeftFont(font);
                style.SetLeft(Dimension.Zero);
                style.SetBottom(Dimension.Zero);
                rows.SetCellStyle(style);
                script.SetRowGroup(rows);
                break;
            default:
                break;
        }
    }
}
