/*
 * Lays out a row of paragraph items on the current page held by DocumentState. EvaluateCondition
 * first runs ArrangeLines, which splits single-row lines whose parts are spread apart into one
 * line per part. It then sends each item to LayoutLine, RenderBand or AppendQueue by its type.
 * LayoutLine points the current page at a new group while the shared handler processes text into
 * it, then adjusts vertical offsets of the group's children before restoring the previous page.
 */
#pragma warning disable  1591, 1574, 0067
using System;
using System.Collections.Generic;

/// <summary>
/// Lays out the lines of a paragraph together with the bands and render queues that belong to it.
/// </summary>
internal sealed class ParagraphLayout : PageLayoutBase2
{
    /// <summary>
    /// Shared by every LayoutLine call; it appends its output to whatever DocumentState currently
    /// holds as the page.
    /// </summary>
    private ParagraphLayoutHandler handler;

    /// <summary>
    /// Initializes a new instance of the <see cref="ParagraphLayout"/> class.
    /// </summary>
    /// <param name="state">The page state.</param>
    internal ParagraphLayout(PageState2 state)
        : base(state)
    {
        // The handler gets the same page state as this layout.
        this.handler = new ParagraphLayoutHandler(state);
        this.handler.SetAllowFloat(true);
    }

    /// <summary>
    /// Arranges the lines of the row and lays out every item that is not skipped.
    /// </summary>
    /// <param name="row">The row to lay out.</param>
    /// <param name="skipped">The items to skip.</param>
    /// <returns>Always true.</returns>
    protected override bool EvaluateCondition(LayoutRow row, SortedItems skipped)
    {
        // Runs before the walk, so the loop below sees the row as ArrangeLines left it.
        ArrangeLines(row);
        foreach (GridCursor cursor in row)
        {
            if (skipped.Contains(cursor))
            {
                continue;
            }
            // The three type checks are independent, so an item matching more than one is handled
            // by each matching branch.
            TextLineLayout3 line = cursor.GetCurrent() as TextLineLayout3;
            if (line != null)
            {
                this.LayoutLine(line);
            }
            ShapeSequence band = cursor.GetCurrent() as ShapeSequence;
            if (band != null)
            {
                this.RenderBand(band);
            }
            RenderQueue queue = cursor.GetCurrent() as RenderQueue;
            if (queue != null)
            {
                this.AppendQueue(queue);
            }
        }
        // The result does not depend on what was laid out or skipped.
        return true;
    }

    /// <summary>
    /// Splits single-row lines whose parts lie at least one space width apart into separate lines.
    /// </summary>
    /// <param name="row">The row whose lines are arranged.</param>
    internal static void ArrangeLines(LayoutRow row)
    {
        // Collects the new one-part lines and is merged into the row only after the loop finishes.
        RegionLayout split = new RegionLayout();
        TextMeasurer2 measurer = new TextMeasurer2();
        foreach (GridCursor cursor in row)
        {
            TextLineLayout3 line = cursor.GetCurrent() as TextLineLayout3;
            if (line == null || line.RowCount() != 1)
            {
                continue;
            }
            ScriptedAtom atom = line[0][0] as ScriptedAtom;
            // Only single-row lines whose first element is an atom with several parts and no label
            // are candidates for splitting.
            if (atom == null || atom.GetCount() == 1 || atom.ContainsLabel())
            {
                continue;
            }
            // The cache stores the unscaled width per font; the line's space factor is applied
            // afterwards on every use, so lines with different factors can share one entry.
            float spaceWidth = 0f;
            TextFont font = ((ShapeElement3)atom[0]).GetPathStyle();
            if (TextMeasureContext.GetCurrent().GetMeasureCache().ContainsKey(font))
            {
                spaceWidth = TextMeasureContext.GetCurrent().GetMeasureCache()[font].Value;
            }
            else
            {
                spaceWidth = measurer.MeasureString(StringDecoder2.GetString(1580706615), font).Width;
                TextMeasureContext.GetCurrent().GetMeasureCache()[font] = new KeyValuePair<TextFont, float>(font, spaceWidth);
            }
            spaceWidth *= line.GetSpaceFactor();
            bool separated = false;
            // One gap at least as wide as the scaled space width is enough to split. For example,
            // with space width 4 and factor 1.5, a threshold of 6 means a gap of 6 splits and a
            // gap of 5.9 does not.
            for (int index = 1; index < atom.GetCount(); index++)
            {
                ShapeElement3 previous = (ShapeElement3)atom[index - 1];
                ShapeElement3 current = (ShapeElement3)atom[index];
                if (!(LayoutMath.HorizontalGapBetween(previous, current) < spaceWidth))
                {
                    separated = true;
                    break;
                }
            }
            if (separated)
            {
                // Each part taken from the atom and from its atom collection becomes its own line,
                // and the original line is cleared from the row.
                foreach (GridCursor part in atom)
                {
                    TextLineLayout3 partLine = new TextLineLayout3();
                    partLine.AddElement(part.GetCurrent());
                    split.AddElement(partLine);
                }
                foreach (GridCursor part in atom.ToAtomCollection())
                {
                    TextLineLayout3 partLine = new TextLineLayout3();
                    partLine.AddElement(part.GetCurrent());
                    split.AddElement(partLine);
                }
                cursor.ClearCurrent();
            }
        }
        // Empty groups are pruned before the split lines are added.
        measurer.Dispose();
        row.PruneEmptyGroups();
        row.AddFromGroup(split);
    }

    /// <summary>
    /// Lays out a single text line and applies the vertical corrections of its children.
    /// </summary>
    /// <param name="line">The line to lay out.</param>
    internal void LayoutLine(TextLineLayout3 line)
    {
        // The current page is swapped for a new group so the handler's output lands inside it;
        // every path back out restores the saved page.
        SceneNode previousPage = DocumentState.GetPage();
        ObjectMap style = this.CreateHeaderStyle(line);
        BoundedNodeGroup group = new BoundedNodeGroup(style);
        DocumentState.GetPage().AddChild(group);
        DocumentState.SetPage(group);
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        // Fast path: with no alignment, flow mode and no underline, the whole line is processed in
        // one call instead of element by element.
        if (settings.GetAlignment() == LayoutAlignment.None)
        {
            if (settings.GetMode() == LayoutMode.Flow && !DocumentState.IsUnderline())
            {
                if (!this.handler.Process(line))
                {
                    // A failed Process call aborts the layout with an exception instead of leaving
                    // a partial line.
                    throw new InvalidOperationException(StringDecoder2.GetString(1580670703));
                }
                if (DocumentState.GetPage().GetChildCount() > 0)
                {
                    SceneNode last = DocumentState.GetPage()[DocumentState.GetPage().GetChildCount() - 1];
                    // A ShiftY on the last produced child moves the whole group by that amount and
                    // takes it back out of the style's Y.
                    if (last.GetResource().ContainsKey(StyleKey.ShiftY))
                    {
                        group.OffsetY((float)last.GetResource()[StyleKey.ShiftY]);
                        style[StyleKey.Y] = (float)style[StyleKey.Y] - (float)last.GetResource()[StyleKey.ShiftY];
                    }
                }
                DocumentState.SetPage(previousPage);
                // Here the font size is set to the style height plus the line's bounds Y; the slow
                // path sets it the same way.
                DocumentState.SetFontSize((float)style[StyleKey.Height] + line.GetBounds2().Y);
                return;
            }
        }
        // Two running Y sums start equal: one adds exact spacing and one adds rounded spacing.
        // Only their difference is used below.
        float exactY = (float)group.GetResource()[StyleKey.Y];
        float roundedY = exactY;
        List<ShapeSequence> bands = new List<ShapeSequence>();
        for (int rowIndex = 0; rowIndex < line.RowCount(); rowIndex++)
        {
            PathSegmentList segments = line[rowIndex];
            // With clip-to-bounds and more than one element, the row is flattened into one atom:
            // atoms are expanded into their parts and shape sequences are moved to the band list.
            if (settings.GetClipToBounds() && segments.GetCount() > 1)
            {
                List<PathNode2> elements = new List<PathNode2>();
                for (int index = 0; index < segments.GetCount(); index++)
                {
                    PathNode2 element = segments[index];
                    ShapeElement3 shape = element as ShapeElement3;
                    if (shape != null)
                    {
                        elements.Add(shape);
                    }
                    else
                    {
                        ScriptedAtom atom = element as ScriptedAtom;
                        if (atom == null)
                        {
                            if (element is ShapeSequence)
                            {
                                bands.Add((ShapeSequence)element);
                            }
                            else
                            {
                                elements.Add(element);
                            }
                            continue;
                        }
                        for (int atomIndex = 0; atomIndex < atom.GetCount(); atomIndex++)
                        {
                            elements.Add(atom[atomIndex]);
                        }
                    }
                }
                segments = new PathSegmentList(new List<PathNode2> { new ScriptedAtom(elements) });
            }
            // Each remaining element is processed as a one-element line linked to the original
            // through SetNext; shape sequences are set aside as bands.
            for (int index = 0; index < segments.GetCount(); index++)
            {
                PathNode2 element = segments[index];
                if (element is ShapeSequence)
                {
                    bands.Add((ShapeSequence)element);
                }
                else
                {
                    TextLineLayout3 single = new TextLineLayout3();
                    single.AddElement(element);
                    single.SetNext(line);
                    if (!this.handler.Process(single))
                    {
                        throw new InvalidOperationException(StringDecoder2.GetString(1580670703));
                    }
                }
            }
        }
        if (settings.GetAlignment() == LayoutAlignment.None)
        {
            // When rounded spacing drifts 0.5 or more from the exact sum, that child gets a
            // half-unit correction and the rounded sum moves one unit back. Example: interval 1.4
            // per child gives drifts of -0.4, then -0.8, so child 1 gets CorrectionY 0.5 and the
            // drift becomes 0.2.
            if (DocumentState.GetPage().GetChildCount() > 1)
            {
                for (int childIndex = 0; childIndex < DocumentState.GetPage().GetChildCount(); childIndex++)
                {
                    SceneNode child = DocumentState.GetPage()[childIndex];
                    float interval = child.GetResource().ContainsKey(StyleKey.LineInterval) ? (float)child.GetResource()[StyleKey.LineInterval] : 0f;
                    float margin = child.GetResource().ContainsKey(StyleKey.TopMargin) ? (float)child.GetResource()[StyleKey.TopMargin] : 0f;
                    exactY += interval + margin;
                    roundedY += (float)Math.Round((double)interval) + (float)Math.Round((double)margin);
                    if (Math.Abs(roundedY - exactY) >= 0.5)
                    {
                        child.GetResource()[StyleKey.CorrectionY] = -Math.Sign(roundedY - exactY) * 0.5f;
                        roundedY -= Math.Sign(roundedY - exactY);
                    }
                }
            }
        }
        else
        {
            // A run is treated as raised when its font has a positive ascent and a top bearing
            // under a third of that ascent. This dictionary spans all lines, and Add throws if the
            // same run appears twice.
            Dictionary<HyperlinkRun, float> raisedRuns = new Dictionary<HyperlinkRun, float>();
            for (int childIndex = 0; childIndex < DocumentState.GetPage().GetChildCount(); childIndex++)
            {
                TextLine5 textLine = DocumentState.GetPage()[childIndex] as TextLine5;
                if (textLine != null)
                {
                    float correction = 0f;
                    float minDescent = float.MaxValue;
                    int maxLineGap = 0;
                    bool hasNoLineGap = false;
                    for (int runIndex = 0; runIndex < textLine.GetChildCount(); runIndex++)
                    {
                        HyperlinkRun run = textLine[runIndex] as HyperlinkRun;
                        if (run != null)
                        {
                            TextFont font = run.GetResource().ContainsKey(StyleKey.Font) ? (TextFont)run.GetResource()[StyleKey.Font] : null;
                            if (font != null)
                            {
                                if (font.GetFont().GetAscent() > 0 && font.GetFont().GetTopBearing() < font.GetFont().GetAscent() / 3f)
                                {
                                    maxLineGap = Math.Max(maxLineGap, font.GetFont().GetLineGap());
                                    // The correction is half of the scaled ascent-minus-bearing as
                                    // a fraction of the font size, and the largest value on the
                                    // line wins.
                                    correction = Math.Max(correction, font.GetFont().ScaleToSize(font.GetFont().GetAscent() - font.GetFont().GetTopBearing(), font.GetSize()) / font.GetSize() / 2f);
                                    raisedRuns.Add(run, font.GetDescent() / font.GetSize());
                                }
                                else if (font.GetFont().GetLineGap() == 0)
                                {
                                    hasNoLineGap = true;
                                }
                                minDescent = Math.Min(minDescent, font.GetDescent());
                            }
                        }
                    }
                    // Only when some run on the line was raised do all runs with a font get the
                    // shared correction.
                    if (!correction.Equals(0f))
                    {
                        for (int runIndex = 0; runIndex < textLine.GetChildCount(); runIndex++)
                        {
                            HyperlinkRun run = textLine[runIndex] as HyperlinkRun;
                            if (run != null)
                            {
                                TextFont font = run.GetResource().ContainsKey(StyleKey.Font) ? (TextFont)run.GetResource()[StyleKey.Font] : null;
                                if (font != null)
                                {
                                    run.GetResource()[StyleKey.CorrectionY] = correction;
                                    // Runs that are not raised and whose line gap equals the
                                    // line's largest positive gap also get their descent-to-size
                                    // ratio added.
                                    if (!raisedRuns.ContainsKey(run) && font.GetFont().GetLineGap() == maxLineGap && font.GetFont().GetLineGap() > 0)
                                    {
                                        run.GetResource()[StyleKey.CorrectionY] = (float)run.GetResource()[StyleKey.CorrectionY] + font.GetDescent() / font.GetSize();
                                    }
                                    // If any run had a font with zero line gap, every run gets the
                                    // smallest descent on the line as a line-height correction.
                                    if (hasNoLineGap)
                                    {
                                        run.GetResource()[StyleKey.LineHeightCorrection] = minDescent;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Bands are rendered after the page is restored, so they land on the outer page and not
        // inside the group.
        DocumentState.SetPage(previousPage);
        DocumentState.SetFontSize((float)style[StyleKey.Height] + line.GetBounds2().Y);
        foreach (ShapeSequence band in bands)
        {
            this.RenderBand(band);
        }
    }

    /// <summary>
    /// Wraps the queue so it becomes a single child of the current page.
    /// </summary>
    private void AppendQueue(RenderQueue queue)
    {
        DocumentState.GetPage().AddChild(new CompositeVisitor(queue));
    }
}
