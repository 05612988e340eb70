/*
 * Lays out text runs as child blocks along one direction, then shifts them all together to meet
 * the alignment settings. Each AddRun appends runs and calls Relayout over every run. Relayout
 * clears the children, creates one block per run in order, places each block with AdvanceBefore
 * and AdvanceAfter, and ends with AlignRuns. When the box size is not empty, ComputeSpacing
 * spreads the runs to fill the box and scales the blocks on the cross axis; otherwise the gap
 * after each run is its font size.
 */
using System;
using System.Drawing;

internal sealed class TextLineLayout : StyledElement3
{
    private SizeF boxSize;

    private Direction5 direction;

    private TextAlignment5 horizontalAlign;

    private VerticalAlignment2 verticalAlign;

    private float horizontalSpacing;

    private float verticalSpacing;

    private RunCollection runs = new RunCollection();

    public Direction5 GetAlignment()
    {
        return direction;
    }

    public void SetAlignment(Direction5 value)
    {
        direction = value;
    }

    public TextAlignment5 GetHorizontalAlign()
    {
        return horizontalAlign;
    }

    public void SetHorizontalAlign(TextAlignment5 value)
    {
        horizontalAlign = value;
    }

    public VerticalAlignment2 GetVerticalAlign()
    {
        return verticalAlign;
    }

    public void SetVerticalAlign(VerticalAlignment2 value)
    {
        verticalAlign = value;
    }

    public float GetHorizontalSpacing()
    {
        return horizontalSpacing;
    }

    public void SetHorizontalSpacing(float value)
    {
        horizontalSpacing = value;
    }

    public float GetVerticalSpacing()
    {
        return verticalSpacing;
    }

    public void SetVerticalSpacing(float value)
    {
        verticalSpacing = value;
    }

    public TextLineLayout(SizeF size)
    {
        boxSize = size;
    }

    public void AddRun(string text, TextFont font, ColorValue9 color, float size)
    {
        runs.AddRuns(TextRun4.SplitIntoRuns(text, font, color, size));
        Relayout();
    }

    private bool HasFixedSize()
    {
        // SizeF.IsEmpty is true only when width and height are both zero, so a box with just one
        // zero dimension still counts as fixed.
        return !boxSize.IsEmpty;
    }

    private void Relayout()
    {
        // With no runs the existing children are left as they are.
        if (runs.Count == 0)
        {
            return;
        }
        ClearChildren();
        float x = 0f;
        float y = 0f;
        float spacing = 1f;
        float scaleX = 1f;
        float scaleY = 1f;
        if (HasFixedSize())
        {
            ComputeSpacing(out spacing, out scaleX, out scaleY);
        }
        foreach (TextRun4 item in GetRuns())
        {
            TextBlock2 block = item.ToLayoutItem();
            AddChild(block);
            if (!HasFixedSize())
            {
                // Without a fixed box, the gap comes from each run's own font size, so runs of
                // mixed sizes get uneven gaps.
                spacing = item.GetFontSize();
            }
            AdvanceBefore(item, ref x, ref y, spacing);
            block.SetAnnotation(new TransformMatrix4());
            block.GetTree().Translate(x, y);
            if (HasFixedSize())
            {
                block.GetTree().Scale(scaleX, scaleY);
            }
            AdvanceAfter(item, ref x, ref y, spacing);
        }
        AlignRuns();
    }

    private void AlignRuns()
    {
        RectangleF bounds = RectangleF.Empty;
        for (int i = 0; i < GetChildCount(); i++)
        {
            // Relayout adds one block per run in run order, so child i pairs with run i.
            TextBlock2 block = this[i] as TextBlock2;
            TextRun4 run = runs[i];
            PointF anchor = block.GetAnchorPoint();
            float x = anchor.X + block.GetTree().GetOffsetX();
            PointF secondAnchor = block.GetAnchorPoint();
            float y = secondAnchor.Y + block.GetTree().GetOffsetY();
            SizeF size = run.MeasureSize();
            // Each run's rectangle starts at the block's anchor plus its translation. It is as
            // wide as the measured run and as tall as the absolute vertical offset, and bounds is
            // the union of all of them.
            RectangleF rectangle = new RectangleF(x, y, size.Width, Math.Abs(block.GetVerticalOffset()));
            bounds = (bounds.IsEmpty ? rectangle : RectangleF.Union(bounds, rectangle));
        }
        float offsetX = 0f;
        float offsetY = 0f;
        switch (GetHorizontalAlign())
        {
        case TextAlignment5.NormalHorizontal:
            break;
        case TextAlignment5.ContinuousHorizontal:
            // Continuous alignment shifts left by the width times horizontalSpacing; a box 200
            // wide with a factor of 0.5 moves every block 100 to the left.
            if (HasFixedSize())
            {
                offsetX = (0f - boxSize.Width) * horizontalSpacing;
            }
            else
            {
                offsetX = (0f - runs.GetTotalWidth()) * horizontalSpacing;
            }
            break;
        case TextAlignment5.Right:
            // Right puts the right edge of bounds at 0; for bounds at X 5 with width 40 the offset
            // is −45.
            offsetX = (0f - bounds.Width) - bounds.X;
            break;
        case TextAlignment5.Left:
            offsetX = 0f - bounds.X;
            break;
        case TextAlignment5.Centre:
            // Centre puts the midpoint at 0; the same bounds give −25.
            offsetX = 0f - bounds.Width / 2f - bounds.X;
            break;
        }
        switch (GetVerticalAlign())
        {
        case VerticalAlignment2.NormalVertical:
            break;
        case VerticalAlignment2.ContinuousVertical:
            // Unlike the horizontal case, this offset is positive: the height times the vertical
            // spacing factor.
            if (HasFixedSize())
            {
                offsetY = boxSize.Height * GetVerticalSpacing();
            }
            else
            {
                offsetY = runs.GetTotalHeight() * GetVerticalSpacing();
            }
            break;
        case VerticalAlignment2.Base:
            // Base and Bottom both move the edge at Y + Height to 0, while Cap and Top move Y to
            // 0.
            offsetY = (0f - bounds.Height) - bounds.Y;
            break;
        case VerticalAlignment2.Bottom:
            offsetY = (0f - bounds.Height) - bounds.Y;
            break;
        case VerticalAlignment2.Cap:
            offsetY = 0f - bounds.Y;
            break;
        case VerticalAlignment2.Half:
            offsetY = 0f - bounds.Height / 2f - bounds.Y;
            break;
        case VerticalAlignment2.Top:
            offsetY = 0f - bounds.Y;
            break;
        }
        // One offset applies to all blocks, so alignment moves the whole layout without changing
        // the gaps between runs.
        for (int j = 0; j < GetChildCount(); j++)
        {
            ((TextBlock2)this[j]).GetTree().Translate(offsetX, offsetY);
        }
    }

    private RunCollection GetRuns()
    {
        return runs;
    }

    private void AdvanceBefore(TextRun4 run, ref float x, ref float y, float spacing)
    {
        // LEFT moves x back by the run width plus the gap before placing, so each run sits left of
        // the one before. UP and DOWN centre each run on x = 0.
        switch (direction)
        {
        case Direction5.LEFT:
            x -= run.MeasureSize().Width + spacing;
            break;
        case Direction5.UP:
            x = (0f - run.MeasureSize().Width) / 2f;
            break;
        case Direction5.DOWN:
            x = (0f - run.MeasureSize().Width) / 2f;
            // DOWN steps y before placing while UP steps after, so the first DOWN run is already
            // offset but the first UP run sits at y = 0.
            y += run.MeasureSize().Height + spacing;
            break;
        }
    }

    private void AdvanceAfter(TextRun4 run, ref float x, ref float y, float spacing)
    {
        switch (direction)
        {
        case Direction5.RIGHT:
            // RIGHT advances only after placing, so the first run starts at x = 0.
            x += run.MeasureSize().Width + spacing;
            break;
        case Direction5.UP:
            y -= run.MeasureSize().Height + spacing;
            break;
        case Direction5.LEFT:
        case Direction5.DOWN:
            break;
        }
    }

    private void ComputeSpacing(out float spacing, out float scaleX, out float scaleY)
    {
        if (direction == Direction5.LEFT || direction == Direction5.RIGHT)
        {
            // The spare width is spread across count − 1 gaps. For example, a box 100 wide with
            // runs totalling 70 and 4 runs gives a spacing of 10. A single run gets no spacing.
            spacing = (runs.Count > 1) ? ((boxSize.Width - runs.GetTotalWidth()) / (float)(runs.Count - 1)) : 0f;
            // The height scale makes the largest run offset fill the box. The vertical branch
            // mirrors this, using heights for the gap and the widest run for scaleX.
            scaleY = boxSize.Height / runs.GetMaxOffset();
            scaleX = 1f;
        }
        else
        {
            spacing = (runs.Count > 1) ? ((boxSize.Height - runs.GetTotalHeight()) / (float)(runs.Count - 1)) : 0f;
            scaleX = boxSize.Width / runs.GetMaxWidth();
            scaleY = 1f;
        }
    }
}
