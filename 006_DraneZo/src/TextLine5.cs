/*
 * Represents a block of text lines as a scene node whose style lives in an object map of StyleKey
 * entries. The constructor keeps the line gap, line count and first and last row from a layout.
 * TryMerge decides whether another block continues this one as one paragraph by comparing left and
 * right edges within tolerances and vertical offsets against line gaps. On success it rewrites
 * interval and margin entries, takes over the other's last line and count, and moves its children
 * in. The absorbed block is flagged so Render skips it; Layout threads key and resources through
 * the children.
 */
using System;

internal sealed partial class TextLine5 : SceneNode
{
    /// <summary>
    /// Set on a block whose children were moved into another; Render then draws nothing for it.
    /// </summary>
    private bool _merged;
    private float _lineGap;
    private int _lineCount;
    private PathSegmentList _firstLine;
    private PathSegmentList _lastLine;

    internal TextLine5(ObjectMap resources, TextLineLayout3 layout) : base(resources)
    {
        // With no layout all fields stay default, and TryMerge then always returns false because
        // the lines are null.
        if (layout == null)
        {
            return;
        }

        _lineGap = layout.GetLineGap();
        _lineCount = layout.RowCount();
        _firstLine = layout[0];
        _lastLine = layout[layout.RowCount() - 1];
    }

    internal bool TryMerge(TextLine5 other)
    {
        if (_firstLine == null || _lastLine == null || other._firstLine == null || other._lastLine == null)
        {
            return false;
        }

        // Right edges may differ by up to the other block's average character width minus one;
        // e.g. an average width 6 allows 5 units.
        var tolerance = other.GetAverageCharWidth() - 1.0f;
        var success = false;
        // Single-line block: the other must start at or left of this line's left edge, as with a
        // paragraph whose first line is indented.
        if (_lineCount == 1)
        {
            float gap = 0f;
            if (_lastLine.GetBounds2().Left >= other._firstLine.GetBounds2().Left)
            {
                if (other._lineCount == 1)
                {
                    // Both single lines: the other may not extend past this right edge plus
                    // tolerance, and the vertical distance must be within the engine's maximum
                    // paragraph gap.
                    if (_lastLine.GetBounds2().Right + tolerance >= other._firstLine.GetBounds2().Right &&
                        TextMeasureContext.GetCurrent().GetLayoutEngine().GetMaxParagraphGap() >=
                        LayoutMath.VerticalGapBetween(_firstLine, other._firstLine))
                    {
                        var offset = other._firstLine.GetLocation().Y - _lastLine.GetLocation().Y;
                        // The gap is at least the other line's height; e.g. offset 12 and height
                        // 14 give 14.
                        gap = Math.Max(offset, other._firstLine.GetBounds2().Height);
                        success = true;
                    }
                }
                else if (Math.Abs(_lastLine.GetBounds2().Right - other._firstLine.GetBounds2().Right) <= tolerance)
                {
                    gap = other._firstLine.GetLocation().Y - _lastLine.GetLocation().Y;
                    // The other must sit below this line and its own line gap must match the
                    // offset within 1 unit.
                    if (gap > 0.0f && Math.Abs(other._lineGap - gap) <= 1.0f)
                    {
                        success = true;
                    }
                }
            }

            if (success)
            {
                // Current spacing is line interval plus top margin, with a missing entry counting
                // as 0.
                var spacing = (GetResource().ContainsKey(StyleKey.LineInterval) ? (float) GetResource()[StyleKey.LineInterval] : 0.0f) +
                              (GetResource().ContainsKey(StyleKey.TopMargin) ? (float) GetResource()[StyleKey.TopMargin] : 0.0f);
                // Spacing may be at most 2 below the new gap; otherwise the merge fails with
                // nothing yet changed.
                if (spacing - gap >= -2.0f)
                {
                    _lineGap = gap;
                    GetResource()[StyleKey.LineInterval] = _lineGap;
                    if (spacing > gap && GetResource().ContainsKey(StyleKey.FirstLineHeight))
                    {
                        float topMargin = GetResource().ContainsKey(StyleKey.TopMargin) ? (float) GetResource()[StyleKey.TopMargin] : 0.0f;
                        // E.g. interval 10 and top 6 give spacing 16; with gap 14 and first line
                        // height 3 the candidate is 5, which replaces 6 because the top margin
                        // only shrinks.
                        float newTopMargin = spacing - gap + (float) GetResource()[StyleKey.FirstLineHeight];
                        if (newTopMargin < topMargin)
                        {
                            GetResource()[StyleKey.TopMargin] = newTopMargin;
                        }
                    }
                }
                else
                {
                    return false;
                }

                float otherRight;
                // The other's right edge is its single line's right, its RightMargin if set, or
                // else the wider of its first and last lines.
                if (other._lineCount <= 1)
                {
                    otherRight = other._firstLine.GetBounds2().Right;
                }
                else if (!other.GetResource().ContainsKey(StyleKey.RightMargin))
                {
                    otherRight = Math.Max(other._firstLine.GetBounds2().Right, other._lastLine.GetBounds2().Right);
                }
                else
                {
                    otherRight = (float) other.GetResource()[StyleKey.RightMargin];
                }

                GetResource()[StyleKey.RightMargin] = Math.Max(_lastLine.GetBounds2().Right, otherRight);
                if (GetResource().ContainsKey(StyleKey.LeftMargin))
                {
                    // Without a left margin on the other, this block's margin becomes a first-line
                    // indent only; otherwise the indent is the difference, e.g. 30 and 10 give 20,
                    // and LeftMargin takes the other's 10.
                    if (!other.GetResource().ContainsKey(StyleKey.LeftMargin))
                    {
                        GetResource()[StyleKey.FirstLineLeftMargin] = GetResource()[StyleKey.LeftMargin];
                        GetResource().Remove(StyleKey.LeftMargin);
                    }
                    else
                    {
                        GetResource()[StyleKey.FirstLineLeftMargin] = (float) GetResource()[StyleKey.LeftMargin] -
                                                                      (float) other.GetResource()[StyleKey.LeftMargin];
                        GetResource()[StyleKey.LeftMargin] = other.GetResource()[StyleKey.LeftMargin];
                    }
                }
            }
        }
        else
        {
            // Multi-line block: its first line may start at most 2 left of its last line, and the
            // other's first line must start within 2 of this block's last line.
            if (_firstLine.GetBounds2().Left - _lastLine.GetBounds2().Left >= -2.0f &&
                Math.Abs(_lastLine.GetBounds2().Left - other._firstLine.GetBounds2().Left) <= 2.0f)
            {
                if (other._lineCount == 1)
                {
                    // When this block's own lines end at about the same right edge, the other line
                    // need only fit inside it; otherwise it must end where this block's last line
                    // ends.
                    bool aligned = Math.Abs(_firstLine.GetBounds2().Right - _lastLine.GetBounds2().Right) <= tolerance;
                    bool fits = aligned
                        ? Math.Max(_lastLine.GetBounds2().Right, _firstLine.GetBounds2().Right) + tolerance >=
                          other._firstLine.GetBounds2().Right
                        : Math.Abs(_lastLine.GetBounds2().Right - other._firstLine.GetBounds2().Right) <= tolerance;

                    if (fits)
                    {
                        var offset = other._firstLine.GetLocation().Y - _lastLine.GetLocation().Y;
                        // The other line must sit below and follow this block's line gap within 1
                        // unit.
                        if (offset > 0.0f && Math.Abs(_lineGap - offset) <= 1.0f)
                        {
                            if (GetResource().ContainsKey(StyleKey.RightMargin))
                            {
                                GetResource()[StyleKey.RightMargin] = Math.Max((float) GetResource()[StyleKey.RightMargin],
                                    other._firstLine.GetBounds2().Right);
                            }
                            else
                            {
                                GetResource()[StyleKey.RightMargin] = Math.Max(
                                    Math.Max(_firstLine.GetBounds2().Right, _lastLine.GetBounds2().Right),
                                    other._firstLine.GetBounds2().Right);
                            }

                            success = true;
                        }
                    }
                }
                else
                {
                    // Both multi-line: this block's narrower right edge must match the other's
                    // wider one within tolerance, and both blocks' line gaps must agree within 1.
                    float ownRight = Math.Min(_lastLine.GetBounds2().Right, _firstLine.GetBounds2().Right);
                    float otherRight = Math.Max(other._lastLine.GetBounds2().Right, other._firstLine.GetBounds2().Right);
                    if (Math.Abs(ownRight - otherRight) <= tolerance)
                    {
                        var offset = other._firstLine.GetLocation().Y - _lastLine.GetLocation().Y;
                        if (offset > 0.0f && Math.Abs(_lineGap - offset) <= 1.0f &&
                            Math.Abs(_lineGap - other._lineGap) <= 1.0f)
                        {
                            var ownMargin =
                                !GetResource().ContainsKey(StyleKey.RightMargin)
                                    ? Math.Max(
                                        _firstLine.GetBounds2().Right,
                                        _lastLine.GetBounds2().Right)
                                    : (float) GetResource()[StyleKey.RightMargin];
                            var otherMargin = !other.GetResource().ContainsKey(StyleKey.RightMargin)
                                ? Math.Max(
                                    other._firstLine.GetBounds2().Right,
                                    other._lastLine.GetBounds2().Right)
                                : (float) other.GetResource()[StyleKey.RightMargin];
                            GetResource()[StyleKey.RightMargin] = Math.Max(ownMargin, otherMargin);
                            success = true;
                        }
                    }
                }
            }
        }

        if (success)
        {
            // Only the last line and count are taken over; _lineGap keeps the value set above or
            // already held.
            _lastLine = other._lastLine;
            _lineCount += other._lineCount;
            MergeChildren(other);
        }

        return success;
    }

    private void MergeChildren(TextLine5 other)
    {
        // A trailing hyperlink run gets a fixed suffix appended to its target, once, before the
        // other block's runs follow it.
        var link = this[GetChildCount() - 1] as HyperlinkRun;
        if (link != null)
        {
            if (!link.GetTarget().EndsWith(StringDecoder2.GetString(1580706615)))
            {
                link.SetTarget(link.GetTarget() + StringDecoder2.GetString(1580706615));
            }
        }

        foreach (SceneNode child in other)
        {
            AddChild(child);
        }

        // The absorbed block is flagged rather than removed, so its own Render returns early.
        other._merged = true;
    }

    internal override void Render(IGraphicsOps graphics)
    {
        if (_merged)
        {
            return;
        }

        // The block's style is emitted as a rectangle before its children, and the path is closed
        // after them.
        graphics.AppendRectWithStyle(GetResource());
        foreach (SceneNode child in this)
        {
            child.Render(graphics);
        }

        graphics.ClosePath();
    }

    internal override void Layout(ref ElementKey key, ref ObjectMap resources)
    {
        foreach (SceneNode child in this)
        {
            // Key and resources pass by reference, so a change one child makes is seen by the
            // next; both are nulled for the caller afterwards.
            child.Layout(ref key, ref resources);
        }

        key = null;
        resources = null;
    }
}
