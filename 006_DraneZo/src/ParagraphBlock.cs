/*
 * Decides whether the following paragraph continues this one by comparing the left and right edges
 * and the vertical spacing of their end lines. When it does, the combined geometry is recorded in
 * the property set from dxvy() and the follower's children are moved in. The absorbed block is
 * flagged through isMerged, so its WriteTo emits nothing and the surviving block writes every line
 * between AppendPath and Fill. TryMergeWith therefore has to run before WriteTo for a merge to
 * show in the output.
 */
using System.Drawing;

internal sealed partial class ParagraphBlock : ContentNode
{
    /// <summary>
    /// Set on a block whose lines another block has taken; such a block writes nothing.
    /// </summary>
    private bool isMerged;
    private float lineSpacing;
    private int lineCount;
    private TextLineGroup firstLine;
    private TextLineGroup lastLine;

    internal ParagraphBlock(AttributeSet container, ShapeGroup firstParagraph) : base(container)
    {

        if (firstParagraph != null)
        {
            // Only the two end lines are kept, and the merge tests look at nothing in between.
            lineSpacing = firstParagraph.chen();
            lineCount = firstParagraph.eaat();
            firstLine = firstParagraph[0];
            lastLine = firstParagraph[firstParagraph.eaat() - 1];
        }
    }


    internal bool TryMergeWith(ParagraphBlock next)
    {
        if (firstLine == null || lastLine == null || next.firstLine == null || next.lastLine == null)
        {
            return false;
        }

        float spacing;
        bool canMerge = false;
        // Tolerance for edge comparisons, one less than next.bstm(). For example, a bstm() of 6
        // lets right edges differ by up to 5.
        var LineMaximumSpacing = next.bstm() - 1f;
        // A single-line block merges only if its line starts at or to the right of the next
        // block's first line, as an indented first line would.
        if (lineCount == 1)
        {
            if (lastLine.GetBounds2().Left >= next.firstLine.GetBounds2().Left)
            {
                spacing = 0.0F;
                if (next.lineCount != 1)
                {
                    // Both right edges must agree within the tolerance, and the gap between
                    // reference points must be positive and within 1 of next.lineSpacing. For
                    // example, Y values of 100 and 114.5 give 14.5, which is accepted for a
                    // lineSpacing of 14.
                    if (System.Math.Abs(lastLine.GetBounds2().Right - next.firstLine.GetBounds2().Right) <= LineMaximumSpacing)
                    {
                        PointF defnext = next.firstLine.__n06b793584f3feab7cd190933();
                        spacing = defnext.Y - lastLine.__n06b793584f3feab7cd190933().Y;
                        if (spacing > 0 && System.Math.Abs(next.lineSpacing - spacing) <= 1f)
                        {
                            canMerge = true;
                        }
                    }
                }
                else
                {
                    var lastRight = lastLine.GetBounds2().Right;
                    var nextFirstRight = next.firstLine.GetBounds2().Right;
                    // With two single lines, the next line may not reach more than the tolerance
                    // past this one, and the AppContext threshold must be at least their vertical
                    // gap. Spacing is then the larger of the Y gap and the next line's height.
                    if (lastRight + LineMaximumSpacing >= nextFirstRight && AppContext.epxd().epwz().dkog() >= TextBlockGeometry.VerticalGap((LayoutItem3)firstLine, (LayoutItem3)next.firstLine))
                    {
                        PointF defnextFirst = next.firstLine.__n06b793584f3feab7cd190933();
                        var firstDiff = defnextFirst.Y - lastLine.__n06b793584f3feab7cd190933().Y;
                        RectangleF defnextFirstBounds = next.firstLine.GetBounds2();
                        spacing = System.Math.Max(firstDiff, defnextFirstBounds.Height);
                        canMerge = true;
                    }
                }

                if (canMerge)
                {
                    // This is the current line interval plus the top margin, counting any key that
                    // dtcd rejects as 0. If spacing is more than 2 above this sum, the merge is
                    // aborted before anything changes.
                    var defHeight = (dxvy().dtcd(PropertyKey.LineInterval) ? (float)dxvy()[PropertyKey.LineInterval] : 0.0F) + (dxvy().dtcd(PropertyKey.TopMargin) ? (float)dxvy()[PropertyKey.TopMargin] : 0.0F);
                    if (defHeight - spacing >= -2f)
                    {
                        lineSpacing = spacing;
                        dxvy()[PropertyKey.LineInterval] = this.lineSpacing;
                        if (defHeight > spacing && dxvy().dtcd(PropertyKey.FirstLineHeight))
                        {
                            var oldMargin = dxvy().dtcd(PropertyKey.TopMargin) ? (float)dxvy()[PropertyKey.TopMargin] : 0.0F;
                            // The top margin can only shrink. For example, interval 10 and margin
                            // 6 give 16; with spacing 14 and FirstLineHeight 3, the new margin is
                            // 5, which replaces 6.
                            var newMargin = defHeight - spacing + (float)dxvy()[PropertyKey.FirstLineHeight];
                            if (newMargin < oldMargin)
                            {
                                dxvy()[PropertyKey.TopMargin] = newMargin;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                    // The right margin covers the widest right edge of both blocks, and uses the
                    // next block's stored RightMargin when that block has several lines.
                    dxvy()[PropertyKey.RightMargin] = System.Math.Max(lastLine.GetBounds2().Right, next.lineCount > 1
                                                                                             ? (next.dxvy().dtcd(PropertyKey.RightMargin)
                                                                                                    ? (float)next.dxvy()[PropertyKey.RightMargin]
                                                                                                    : System.Math.Max(next.firstLine.GetBounds2().Right, next.lastLine.GetBounds2().Right))
                                                                                             : next.firstLine.GetBounds2().Right);
                    if (dxvy().dtcd(PropertyKey.LeftMargin))
                    {
                        // left indent
                        if (!next.dxvy().dtcd(PropertyKey.LeftMargin))
                        {
                            // If the next block has no left margin, this block's margin becomes
                            // the first-line indent and dtci is applied to LeftMargin.
                            dxvy()[PropertyKey.FirstLineLeftMargin] = dxvy()[PropertyKey.LeftMargin];
                            dxvy().dtci(PropertyKey.LeftMargin);
                        }
                        else
                        {
                            // Otherwise the first-line indent is the difference between the two
                            // margins. For example, 30 and 20 give an indent of 10, and the body
                            // margin takes the next block's 20.
                            var leftDiff = (float)dxvy()[PropertyKey.LeftMargin] - (float)next.dxvy()[PropertyKey.LeftMargin];
                            dxvy()[PropertyKey.FirstLineLeftMargin] = leftDiff;
                            dxvy()[PropertyKey.LeftMargin] = next.dxvy()[PropertyKey.LeftMargin];
                        }
                    }
                }
            }
        }
        else
        {
            // A multi-line block needs its first line no more than 2 left of its last line, and
            // its last line within 2 of the next block's first line.
            if (firstLine.GetBounds2().Left - lastLine.GetBounds2().Left >= -2f && System.Math.Abs(lastLine.GetBounds2().Left - next.firstLine.GetBounds2().Left) <= 2)
            {
                if (next.lineCount == 1)
                {
                    // If this block's own lines end together, the next line must not end more than
                    // the tolerance past their wider edge. Otherwise the next line's right edge
                    // must be within the tolerance of the last line's right edge.
                    var rightsAligned = System.Math.Abs(firstLine.GetBounds2().Right - lastLine.GetBounds2().Right) <= LineMaximumSpacing;
                    if (rightsAligned
                            ? System.Math.Max(lastLine.GetBounds2().Right, firstLine.GetBounds2().Right) + LineMaximumSpacing >= next.firstLine.GetBounds2().Right
                            : System.Math.Abs(lastLine.GetBounds2().Right - next.firstLine.GetBounds2().Right) <= LineMaximumSpacing)
                    {
                        PointF defnextFirst = next.firstLine.__n06b793584f3feab7cd190933();
                        var nextdiff = defnextFirst.Y - lastLine.__n06b793584f3feab7cd190933().Y;
                        if (nextdiff > 0 && System.Math.Abs(lineSpacing - nextdiff) <= 1f)
                        {
                            if (dxvy().dtcd(PropertyKey.RightMargin))
                            {
                                dxvy()[PropertyKey.RightMargin] = System.Math.Max((float)dxvy()[PropertyKey.RightMargin], next.firstLine.GetBounds2().Right);
                            }
                            else
                            {
                                dxvy()[PropertyKey.RightMargin] = System.Math.Max(System.Math.Max(firstLine.GetBounds2().Right, lastLine.GetBounds2().Right),
                                                                                   next.firstLine.GetBounds2().Right);
                            }
                            canMerge = true;
                        }
                    }
                }
                else
                {
                    // For two multi-line blocks, the narrower right edge here and the wider one
                    // there must be within the tolerance. The Y gap must also match both line
                    // spacings within 1.
                    if (System.Math.Abs(System.Math.Min(lastLine.GetBounds2().Right, firstLine.GetBounds2().Right) - System.Math.Max(next.lastLine.GetBounds2().Right, next.firstLine.GetBounds2().Right)) <= LineMaximumSpacing)
                    {
                        PointF defnextFirst = next.firstLine.__n06b793584f3feab7cd190933();
                        var firstdiff = defnextFirst.Y - lastLine.__n06b793584f3feab7cd190933().Y;
                        if (firstdiff > 0 && System.Math.Abs(lineSpacing - firstdiff) <= 1f && System.Math.Abs(lineSpacing - next.lineSpacing) <= 1)
                        {
                            var defright = System.Math.Max(dxvy().dtcd(PropertyKey.RightMargin) ? (float)dxvy()[PropertyKey.RightMargin] : System.Math.Max(firstLine.GetBounds2().Right, lastLine.GetBounds2().Right),
                                                           next.dxvy().dtcd(PropertyKey.RightMargin)
                                                               ? (float)next.dxvy()[PropertyKey.RightMargin]
                                                               : System.Math.Max(next.firstLine.GetBounds2().Right, next.lastLine.GetBounds2().Right));
                            dxvy()[PropertyKey.RightMargin] = defright;
                            canMerge = true;
                        }
                    }
                }
            }
        }

        // lineSpacing keeps this block's value in every branch except the single-line one, which
        // set it above.
        if (canMerge)
        {
            lastLine = next.lastLine;
            lineCount += next.lineCount;
            AppendParagraph(next);
        }

        return canMerge;
    }


    private void AppendParagraph(ParagraphBlock next)
    {
        gna mychunk = this[dxvx() - 1] as gna;
        if (mychunk != null)
        {
            // Makes sure the last gna child's btie() text ends with the StringTable5 string before
            // more lines are added.
            if (!mychunk.btie().EndsWith(StringTable5.Lookup(-844756260)))
            {
                mychunk.btif(mychunk.btie() + StringTable5.Lookup(-844756260));
            }
        }
        foreach (ContentNode line in next)
        {
            // Passes each child of next to __n0e5adb02bc38ca699b6bf8d1.
            __n0e5adb02bc38ca699b6bf8d1(line);
        }
        next.isMerged = true;
    }

    internal override void WriteTo(IPathWriter writer)
    {
        if (isMerged) return;
        writer.AppendPath(dxvy());
        foreach (ContentNode child in this)
        {
            child.WriteTo(writer);
        }
        writer.Fill();
    }

    internal override void ReleaseChildren(ref ActionReader nextFirst, ref AttributeSet nextContainer)
    {
        foreach (ContentNode child in this)
        {
            child.ReleaseChildren(ref nextFirst, ref nextContainer);
        }
        // After forwarding to every child, both references are cleared, so the caller always gets
        // null back.
        nextFirst = null;
        nextContainer = null;
    }
}
