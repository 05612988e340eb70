/*
 * Paints laid-out document nodes by turning each box into calls on abstract drawing primitives
 * (paths, fills, clips, layers, transforms, text) that a subclass implements. The Paint* overrides
 * receive nodes from the base class and convert their integer measurements from thousandths into
 * float units. Box geometry goes through DrawBoxFrame, which paints the background via DrawBorders
 * first and the four border strips via DrawCellBorders second, so borders land on top. The running
 * offsets eaxv and eaxu are shared state: container, section, break and float painters save them,
 * set them to zero while the children paint inside a pushed transform, and restore them
 * afterwards. Each PushTransform opens a layer, and the callers here close them with EndLayer in
 * reverse order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Base painter whose abstract members are the drawing back end. Coordinates reaching those members
/// are floats already divided by 1000, while node properties and the eaxv and eaxu offsets stay in
/// thousandths.
/// </summary>
abstract class DocumentPainter : RenderableNode
{
    /// <summary>
    /// Primitives a subclass supplies. Paths are built with MoveTo, LineTo and ClosePath and then
    /// filled after BeginFill, inside a BeginLayer and EndLayer pair.
    /// </summary>
    protected abstract void SetTransform(Matrix matrix);
    protected abstract void RestoreStates(Stack<StateEntry> states);
    protected abstract Stack<StateEntry> CreateStateStack();
    protected abstract GeometryFactory2 GetStackTransform(Stack<StateEntry> states);
    protected abstract void BeginLayer();
    protected abstract void EndLayer();
    protected abstract void ResetPath();
    protected abstract void SaveState();
    protected abstract void BeginFill();
    protected abstract void ClipToRect(float x, float y, float width, float height);
    protected abstract void MoveTo(float x, float y);
    protected abstract void LineTo(float x, float y);
    protected abstract void ClosePath();
    protected abstract void DrawBoxOutline(float x, float y, float width, float height, BorderEdge topBorder, BorderEdge bottomBorder, BorderEdge leftBorder, BorderEdge rightBorder);
    protected abstract void DrawBoxOutline(float x, float y, float width, float height, BorderEdge topBorder, BorderEdge bottomBorder, BorderEdge leftBorder, BorderEdge rightBorder, BrushBase3 brush);
    protected abstract void SetPaintColor(Color color, bool fill);
    protected abstract void DrawText(string text, RectangleF bounds, IDictionary<string, string> attributes, bool scale, float phase);
    protected abstract void DrawEdge(float left, float top, float right, float bottom, bool horizontal, bool leading, int style, Color color, int side);

    /// <summary>
    /// Slots of the four-element per-side arrays in DrawCellBorders, in the order top, right,
    /// bottom, left. In the corner array borIsDef, the same slots mean the top-left, top-right,
    /// bottom-right and bottom-left corners.
    /// </summary>
    private static int TopIndex = 0;
    private static int RightIndex = 1;
    private static int BottomIndex = 2;
    private static int LeftIndex = 3;

    /// <summary>
    /// Shared attribute key built from two StringTable5 entries; it is exposed to subclasses and
    /// not read by the code shown here.
    /// </summary>
    protected static AttributeKey2 PropertyKey = new AttributeKey2(StringTable5.Lookup(-843597476), StringTable5.Lookup(-843827157));

    /// <summary>
    /// Frames a line box. The last two values passed on are a width and a height, not right and
    /// bottom coordinates, because DrawCellBorders builds a RectangleF from them.
    /// </summary>
    protected override void PaintBox(LineBox node)
    {
        float leftInset = node.anvb() / 1000f;
        float rightInset = node.anvc() / 1000f;
        float topInset = node.anux() / 1000f;
        float bottomInset = node.anva() / 1000f;

        // Horizontal start is the running offset plus ezof, moved left by the left inset so the
        // frame covers the inset area.
        float marginLeft = eaxv / 1000f;
        float marginTop = eaxu.gsne() / 1000f;
        float marginRight = node.anup() / 1000f;
        float marginBottom = node.__n0a773f2aafa6813bb3dbea3d() / 1000f;

        marginLeft += node.ezof() / 1000f;
        marginLeft -= leftInset;

        // The width is clamped to the nearest ancestor block whose ezoh is true when that block is
        // narrower. For example, anup 50000 with such a parent at ezoj 40000 gives a width of 40,
        // and the insets are not added. Without a narrower parent, anup 50000 with insets 2000 and
        // 3000 gives 55.
        BlockNode2 parentBlock = GetFirstParentBlock(node.anvi());
        if (parentBlock != null && parentBlock.ezoj() / 1000f < marginRight)
        {
            marginRight = parentBlock.ezoj() / 1000f;
        }
        else
        {
            marginRight += leftInset;
            marginRight += rightInset;
        }
        marginBottom += topInset;
        marginBottom += bottomInset;
        // Outline is painted after the frame so it sits over the background and borders.
        DrawBoxFrame(node, marginLeft, marginTop, marginRight, marginBottom);
        DrawOutline(node, marginLeft, marginTop, marginRight, marginBottom);
    }

    /// <summary>
    /// Paints one fragment of a box. The fragment's bounds give the rectangle, while the owning box
    /// supplies the borders and the offsets.
    /// </summary>
    protected override void PaintFragment(FragmentBox fragment)
    {
        RectangleF bounds = fragment.fbwn();
        BoxFragment box = fragment.fbwl();
        float x = bounds.X / 1000f;
        float y = bounds.Y / 1000f;
        float width = bounds.Width / 1000f;
        float height = bounds.Height / 1000f;

        // Offsets are reset to the box's own insets before drawing. The vertical offset becomes
        // the top inset anux.
        eaxu.gsnf(box.anux());
        // Direction -1 or any even value takes the left inset anvb as the horizontal offset; odd
        // values such as 3 take anvc. PaintContainer picks the border side by the same rule.
        int direction = fragment.anuv();
        if (direction == -1 || (direction & 1) == 0)
            eaxv = box.anvb();
        else
            eaxv = box.anvc();

        // The fragment supplies the ElementStyle fill and its direction value, and the box is the
        // style node that supplies the four borders.
        DrawBoxFrame(fragment, box, x, y, width, height);
    }

    /// <summary>
    /// Convenience form where one node supplies both the fill and the borders.
    /// </summary>
    protected void DrawBoxFrame(ArgumentSet node, float marginLeft, float marginTop, float marginRight, float marginBottom)
    {
        DrawBoxFrame(node, node, marginLeft, marginTop, marginRight, marginBottom);
    }

    /// <summary>
    /// Draws an outline around the frame when the node carries an OutlineStyle under
    /// ContentFormatId; a null style draws nothing.
    /// </summary>
    protected void DrawOutline(ArgumentSet node, float marginLeft, float marginTop, float marginRight, float marginBottom)
    {
        OutlineStyle nodeStyle = (OutlineStyle)node.anvo(PropertyRegistry.ContentFormatId);

        if (nodeStyle != null)
        {
            float borderWidth = nodeStyle.axub / 1000f;
            // Rectangle grows by the outline width on every side. With axub 2000 the width is 2,
            // so x moves left by 2 and the width grows by 4.
            RectangleF rect = new RectangleF(marginLeft - borderWidth, marginTop - borderWidth, marginRight + 2f * borderWidth, marginBottom + 2f * borderWidth);

            // The rectangle path is filled and then each side is drawn as a strip one
            // outline-width thick inside the grown rectangle. Sides 0 to 3 are top, right, bottom
            // and left, matching the side codes DrawCellBorders passes.
            BeginLayer();
            MoveTo(rect.Left, rect.Top);
            LineTo(rect.Right, rect.Top);
            LineTo(rect.Right, rect.Bottom);
            LineTo(rect.Left, rect.Bottom);

            ClosePath();
            BeginFill();
            DrawEdge(
                rect.Left,
                rect.Top,
                rect.Right,
                rect.Top + borderWidth,
                true,
                true,
                nodeStyle.axtz,
                nodeStyle.axua,
                0
            );
            DrawEdge(
                rect.Right - borderWidth,
                rect.Top,
                rect.Right,
                rect.Bottom,
                false,
                false,
                nodeStyle.axtz,
                nodeStyle.axua,
                1
            );
            DrawEdge(
                rect.Left,
                rect.Bottom - borderWidth,
                rect.Right,
                rect.Bottom,
                true,
                true,
                nodeStyle.axtz,
                nodeStyle.axua,
                2
            );
            DrawEdge(
                rect.Left,
                rect.Top,
                rect.Left + borderWidth,
                rect.Bottom,
                false,
                false,
                nodeStyle.axtz,
                nodeStyle.axua,
                3
            );
            // Closes the layer opened before the path, so outline state does not leak into later
            // drawing.
            EndLayer();
        }
    }

    /// <summary>
    /// Recursive walk up the anvi chain that returns the first BlockNode2 with ezoh true, or null
    /// once the chain ends. It tests the node it is given, so PaintBox passes the parent to skip
    /// the box itself.
    /// </summary>
    private BlockNode2 GetFirstParentBlock(ArgumentSet node)
    {
        if (node == null)
            return null;

        BlockNode2 parentWithBlock = node as BlockNode2;
        if (parentWithBlock != null && parentWithBlock.ezoh())
            return parentWithBlock;

        return GetFirstParentBlock(node.anvi());
    }

    /// <summary>
    /// Borders come from styleNode under the four margin ids, and the fill comes from node under
    /// ElementStyleId. Fill is drawn before borders so the border strips cover the fill edges.
    /// </summary>
    protected void DrawBoxFrame(ArgumentSet node, ArgumentSet styleNode, float marginLeft, float marginTop, float marginRight, float marginBottom)
    {
        BorderEdge topBorder = (BorderEdge)styleNode.anvo(PropertyRegistry.TopMarginId);
        BorderEdge bottomBorder = (BorderEdge)styleNode.anvo(PropertyRegistry.BottomMarginId);
        BorderEdge leftBorder = (BorderEdge)styleNode.anvo(PropertyRegistry.LeadingMarginId);
        BorderEdge rightBorder = (BorderEdge)styleNode.anvo(PropertyRegistry.TrailingMarginId);

        DrawBordersWithStyle(marginLeft, marginTop, marginRight, marginBottom, (PropertyRegistry.ElementStyle)node.anvo(PropertyRegistry.ElementStyleId), topBorder, bottomBorder, leftBorder, rightBorder, node.anuv());
        DrawCellBorders(marginLeft, marginTop, marginRight, marginBottom, topBorder, bottomBorder, leftBorder, rightBorder, styleNode.anuv());
    }

    /// <summary>
    /// Hands the fill and the borders through unchanged to DrawBorders.
    /// </summary>
    protected void DrawBordersWithStyle(float marginLeft, float marginTop, float marginRight, float marginBottom, PropertyRegistry.ElementStyle fill, BorderEdge topBorder, BorderEdge bottomBorder, BorderEdge leftBorder, BorderEdge rightBorder, int nType)
    {
        BorderEdge topB = topBorder;
        BorderEdge bottomB = bottomBorder;
        BorderEdge leftB = leftBorder;
        BorderEdge rightB = rightBorder;
        DrawBorders(marginLeft, marginTop, marginRight, marginBottom, fill, topB, bottomB, leftB, rightB);
    }

    /// <summary>
    /// Paints the background of a box. A null fill returns before SaveState, so nothing is drawn
    /// and no state is saved.
    /// </summary>
    protected void DrawBorders(float marginLeft, float marginTop, float marginRight, float marginBottom, PropertyRegistry.ElementStyle fill, BorderEdge topBorder, BorderEdge bottomBorder, BorderEdge leftBorder, BorderEdge rightBorder)
    {
        if (fill == null)
            return;
        SaveState();
        float marginX1 = marginLeft;
        float marginY1 = marginTop;
        float marginX2 = marginRight;
        float marginY2 = marginBottom;

        // The fill area shrinks by the chdr thickness of each border whose chdq colour has
        // non-zero alpha; fully transparent borders leave the fill under them. A left border moves
        // x and also reduces the width. With left 1000, right 2000 and width 50, x grows by 1 and
        // the width becomes 47.
        if (leftBorder != null)
        {
            if (leftBorder.chdq.A != 0)
            {
                marginX1 += leftBorder.chdr / 1000f;
                marginX2 -= leftBorder.chdr / 1000f;
            }
        }
        if (topBorder != null)
        {
            if (topBorder.chdq.A != 0)
            {
                marginY1 += topBorder.chdr / 1000f;
                marginY2 -= topBorder.chdr / 1000f;
            }
        }
        if (rightBorder != null)
        {
            if (rightBorder.chdq.A != 0)
                marginX2 -= rightBorder.chdr / 1000f;
        }
        if (bottomBorder != null)
        {
            if (bottomBorder.chdq.A != 0)
                marginY2 -= bottomBorder.chdr / 1000f;
        }

        // Fill with Color?
        if (!fill.GetTint().IsEmpty)
        {
            SetPaintColor(fill.GetTint(), true);
            DrawBoxOutline(marginX1, marginY1, marginX2, marginY2, topBorder, bottomBorder, leftBorder, rightBorder);
        }

        // Fill with Drawing?
        if (fill.GetFill() != null)
        {
            // The brush is created for the shrunken rectangle, so gradients or patterns line up
            // with the painted area.
            BrushBase3 brush = fill.GetFill().__nca221500d3578e4fa7f99be0(new RectangleF(marginX1, marginY1, marginX2, marginY2));
            DrawBoxOutline(marginX1, marginY1, marginX2, marginY2, topBorder, bottomBorder, leftBorder, rightBorder, brush);
        }

        // Fill with Image?
        if (fill.GetUnit() != null)
        {
            // The image branch tiles fill.GetLabel() text over the area inside its own layer. The
            // size from fzaw is in thousandths, like the node values.
            CacheOwner imgSize = fill.GetUnit().fzaw();
            BeginLayer();

            // Unboxed images are clipped to the fill area inside the layer, so the clip ends with
            // EndLayer. Boxed images skip the clip and start tiling from the origin.
            if (!fill.Boxed)
                ClipToRect(marginX1, marginY1, marginX2, marginY2);
            else
            {
                marginX1 = 0;
                marginY1 = 0;
            }

            int timesX, timesY;
            // Tile counts round the area/tile ratio down after adding 1. A width of 50 with tiles
            // 20000 wide gives 2.5 + 1, which becomes 3 tiles. A boxed fill takes its height from
            // eayb when that is set.
            timesX = (int)(marginX2 * 1000f / imgSize.grlj() + 1f);
            timesY = (int)((fill.Boxed && eayb != null ? eayb.__n0a773f2aafa6813bb3dbea3d() : marginY2 * 1000f) / imgSize.grlk() + 1f);
            // Kind 96 forces a single tile, kind 113 a single row, and kind 114 a single column.
            switch (fill.GetKind())
            {
                case 96:
                    timesX = 1;
                    timesY = 1;
                    break;
                case 113:
                    timesY = 1;
                    break;
                case 114:
                    timesX = 1;
                    break;
            }
            // Origin moves to thousandths. On an axis with only one tile, the position or spacing
            // offset is added so the lone tile can be placed.
            marginX1 *= 1000f;
            marginY1 *= 1000f;

            if (timesX == 1)
                marginX1 += fill.GetPosition();
            if (timesY == 1)
                marginY1 += fill.GetSpacing();

            float newImgW, newImgH, stepX, resizeCoef;
            // Tile scaling uses the full box size from the caller, not the border-shrunk one.
            marginX2 = marginRight * 1000f;
            marginY2 = marginBottom * 1000f;
            for (int x = 0; x < timesX; x++)
            {
                for (int y = 0; y < timesY; y++)
                {
                    // Sizes are reset from the image at the start of each tile, so every tile gets
                    // the same scaled size.
                    newImgW = imgSize.grlj();
                    stepX = newImgW;
                    newImgH = imgSize.grlk();

                    // Locked scaling fits the width and keeps the aspect ratio. A 20000-wide image
                    // in a 50000 box gives a coefficient of 250, so the height is multiplied by
                    // 2.5. Negative origins are clamped to zero.
                    if (fill.IsLocked())
                    {
                        resizeCoef = marginX2 * 100f / newImgW;
                        newImgW = marginX2;
                        newImgH = newImgH * resizeCoef / 100f;

                        if (marginX1 < 0f)
                            marginX1 = 0f;
                        if (marginY1 < 0f)
                            marginY1 = 0f;
                        stepX = newImgW;
                    }
                    // Hidden scaling fits the width and then rescales to fit the box height. The
                    // height always ends equal to the box height, and the width follows that
                    // second ratio.
                    if (fill.IsHidden())
                    {
                        resizeCoef = marginX2 * 100f / newImgW;
                        newImgW = marginX2;
                        newImgH = newImgH * resizeCoef / 100f;

                        resizeCoef = marginY2 * 100f / newImgH;
                        newImgH = marginY2;
                        newImgW = newImgW * resizeCoef / 100f;
                        stepX = newImgW;
                    }
                    if (!fill.IsHidden() && !fill.IsLocked())
                    {
                        // With neither mode set, the primary and secondary borders give explicit
                        // tile sizes. An offset of 0 on an enabled one means no change.
                        if (fill.GetPrimaryBorder() != null)
                        {
                            if (((INumericValue2)fill.GetPrimaryBorder()).Offset() != 0 || !fill.GetPrimaryBorder().IsEnabled())
                            {
                                int Width;

                                // When not enabled, the length is resolved against the box width
                                // through an AnchorRef context.
                                if (!fill.GetPrimaryBorder().IsEnabled())
                                {
                                    AnchorRef context;

                                    context = new AnchorRef(null, 13, (int)marginX2);
                                    Width = ((INumericValue2)fill.GetPrimaryBorder()).Offset((LengthValue2)context);
                                }
                                else
                                {
                                    Width = ((INumericValue2)fill.GetPrimaryBorder()).Offset();
                                }
                                // Primary size fixes the width and scales the height by the same
                                // ratio. A width of 10000 on a 20000 image halves the height.
                                resizeCoef = newImgW * 100f / Width;
                                newImgW = Width;
                                stepX = newImgW;
                                newImgH = newImgH / resizeCoef * 100f;
                            }
                        }
                        if (fill.GetSecondaryBorder() != null)
                        {
                            if (((INumericValue2)fill.GetSecondaryBorder()).Offset() != 0 || !fill.GetSecondaryBorder().IsEnabled())
                            {
                                int Height;

                                if (!fill.GetSecondaryBorder().IsEnabled())
                                {
                                    AnchorRef context;

                                    context = new AnchorRef(null, 14, (int)marginY2);
                                    Height = ((INumericValue2)fill.GetSecondaryBorder()).Offset((LengthValue2)context);
                                }
                                else
                                {
                                    Height = ((INumericValue2)fill.GetSecondaryBorder()).Offset();
                                }
                                // Secondary size fixes the height. The width follows
                                // proportionally only when HasFontName is set, there is no primary
                                // size, or the primary is an enabled zero. With HasFontName set,
                                // stepX keeps the earlier spacing.
                                resizeCoef = newImgH * 100f / Height;
                                newImgH = Height;

                                if (fill.HasFontName() || fill.GetPrimaryBorder() == null || (((INumericValue2)fill.GetPrimaryBorder()).Offset() == 0 && fill.GetSecondaryBorder().IsEnabled()))
                                {
                                    newImgW = newImgW / resizeCoef * 100f;

                                    if (!fill.HasFontName())
                                        stepX = newImgW;
                                }
                            }
                        }
                    }

                    float floatImgX, floatImgY;
                    // Tile origin is relative to the current running offsets plus the tile index
                    // times the step.
                    floatImgX = marginX1 - eaxv + x * stepX;
                    floatImgY = marginY1 - eaxu.gsne() + y * newImgH;
                    RectangleF imgBounds = new RectangleF(floatImgX, floatImgY, newImgW, newImgH);

                    float phase;
                    // Phase is half the gap between step and tile width, which centres a narrower
                    // tile inside its step.
                    phase = stepX / 2f - newImgW / 2f;

                    DrawText(fill.GetLabel(), imgBounds, true, phase);
                }
            }
            // Ends the image layer, which also drops the clip set for unboxed fills.
            EndLayer();
        }
    }

    /// <summary>
    /// Rectangle-based overload; the margin pair is again treated as width and height.
    /// </summary>
    protected void DrawCellBorders(float marginLeft, float marginTop, float marginRight, float marginBottom, BorderEdge topBorder, BorderEdge bottomBorder, BorderEdge leftBorder, BorderEdge rightBorder, int nType)
    {
        DrawCellBorders(new RectangleF(marginLeft, marginTop, marginRight, marginBottom), topBorder, bottomBorder, leftBorder, rightBorder);
    }

    /// <summary>
    /// Called with the borders of a box before they are drawn.
    /// </summary>
    protected virtual void OnBordersResolved(BorderEdge topBorder, BorderEdge bottomBorder, BorderEdge leftBorder, BorderEdge rightBorder)
    {
    }

    /// <summary>
    /// Called with the box bounds after its borders are drawn.
    /// </summary>
    protected virtual void RestoreStyle(RectangleF savedImgBounds)
    {
    }

    protected void DrawCellBorders(RectangleF imgBounds, BorderEdge topBorder, BorderEdge bottomBorder, BorderEdge leftBorder, BorderEdge rightBorder)
    {
        // Stays Empty if an exception fires before the bounds are captured, so RestoreStyle in the
        // finally block can receive Empty.
        RectangleF savedImgBounds = RectangleF.Empty;
        try
        {
            bool[] hasBorders = new bool[4];
            hasBorders[TopIndex] = topBorder != null;
            hasBorders[RightIndex] = rightBorder != null;
            hasBorders[BottomIndex] = bottomBorder != null;
            hasBorders[LeftIndex] = leftBorder != null;

            float boxX = imgBounds.X;
            float boxY = imgBounds.Y;
            float boxWidth = imgBounds.Width;
            float boxHeight = imgBounds.Height;

            OnBordersResolved(topBorder, bottomBorder, leftBorder, rightBorder);
            savedImgBounds = new RectangleF(boxX, boxY, boxWidth, boxHeight);

            // Per-side values in thousandths converted to units. chdu is the gap length in the top
            // border, chdv is the gap's start offset, and chdr is the strip depth from the outer
            // line to the inner line.
            float[] borWidths =
                {
                    hasBorders[TopIndex] ? topBorder.chdu / 1000f : 0f,
                    hasBorders[RightIndex] ? rightBorder.chdu / 1000f : 0f,
                    hasBorders[BottomIndex] ? bottomBorder.chdu / 1000f : 0f,
                    hasBorders[LeftIndex] ? leftBorder.chdu / 1000f : 0f
                };

            float[] outRadii =
                {
                    hasBorders[TopIndex] ? topBorder.chdv / 1000f : 0f,
                    hasBorders[RightIndex] ? rightBorder.chdv / 1000f : 0f,
                    hasBorders[BottomIndex] ? bottomBorder.chdv / 1000f : 0f,
                    hasBorders[LeftIndex] ? leftBorder.chdv / 1000f : 0f
                };

            float[] radii =
                {
                    hasBorders[TopIndex] ? topBorder.chdr / 1000f : 0f,
                    hasBorders[RightIndex] ? rightBorder.chdr / 1000f : 0f,
                    hasBorders[BottomIndex] ? bottomBorder.chdr / 1000f : 0f,
                    hasBorders[LeftIndex] ? leftBorder.chdr / 1000f : 0f
                };

            // chdw sizes are taken even for absent sides and move the box inward, so each border
            // is drawn outward from the inner box edge.
            float[] borSizes =
                {
                    BorderEdge.chdw(topBorder) / 1000f,
                    BorderEdge.chdw(rightBorder) / 1000f,
                    BorderEdge.chdw(bottomBorder) / 1000f,
                    BorderEdge.chdw(leftBorder) / 1000f
                };

            boxY += borSizes[TopIndex];
            boxHeight -= borSizes[TopIndex];
            boxHeight -= borSizes[BottomIndex];
            boxX += borSizes[LeftIndex];
            boxWidth -= borSizes[LeftIndex];
            boxWidth -= borSizes[RightIndex];

            // A corner counts as defined only when both of its sides have borders. Only then are
            // the inner ends of the strips pulled in to form a mitred joint.
            bool[] borIsDef =
                {
                    hasBorders[LeftIndex] && hasBorders[TopIndex],
                    hasBorders[TopIndex] && hasBorders[RightIndex],
                    hasBorders[RightIndex] && hasBorders[BottomIndex],
                    hasBorders[BottomIndex] && hasBorders[LeftIndex]
                };

            // Top strip. outer is the outside line, edge is the box edge and inner is chdr below
            // outer. The polygon runs along edge and inner unless chds equals chdo, in which case
            // it reaches out to outer.
            if (topBorder != null)
            {
                SaveState();
                float left = boxX;
                float innerLeft = borIsDef[TopIndex] ? left + radii[LeftIndex] - borSizes[LeftIndex] : left;
                float right = boxX + boxWidth;
                float innerRight = borIsDef[RightIndex] ? right - radii[RightIndex] + borSizes[RightIndex] : right;
                float outer = boxY - borSizes[TopIndex];
                float edge = outer + borSizes[TopIndex];
                float inner = outer + radii[TopIndex];
                BeginLayer();

                // Without a positive gap length, one trapezoid is drawn. When chds equals chdo,
                // the ends reach over neighbouring sides that share that chds value, so the
                // corners are covered.
                if (borWidths[TopIndex] <= 0f)
                {
                    MoveTo(left, edge);
                    float startX = left;
                    float endX = right;
                    if (topBorder.chds == BorderEdge.chdo)
                    {
                        if (leftBorder != null && leftBorder.chds == BorderEdge.chdo)
                            startX -= borSizes[LeftIndex];
                        if (rightBorder != null && rightBorder.chds == BorderEdge.chdo)
                            endX += borSizes[RightIndex];
                        LineTo(startX, outer);
                        LineTo(endX, outer);
                    }
                    LineTo(right, edge);
                    LineTo(innerRight, inner);
                    LineTo(innerLeft, inner);
                    ClosePath();
                    BeginFill();
                    DrawEdge(startX, outer, endX, inner, true, true, topBorder.chdp, topBorder.chdq, 0);
                }
                else
                {
                    // With a gap, two polygons leave an opening from gapStart to gapEnd. A left of
                    // 10, chdv 5 and chdu 3 leave 15 to 18 open.
                    MoveTo(left, edge);
                    float gapStart = left + outRadii[TopIndex];
                    float gapEnd = left + outRadii[TopIndex] + borWidths[TopIndex];
                    float startX = left;
                    float endX = right;
                    if (topBorder.chds == BorderEdge.chdo)
                    {
                        if (leftBorder != null && leftBorder.chds == BorderEdge.chdo)
                            startX -= borSizes[LeftIndex];
                        if (rightBorder != null && rightBorder.chds == BorderEdge.chdo)
                            endX += borSizes[RightIndex];
                        LineTo(startX, outer);
                        LineTo(gapStart, outer);
                    }
                    LineTo(gapStart, edge);
                    LineTo(gapStart, inner);
                    LineTo(innerLeft, inner);
                    ClosePath();

                    // The right polygon restarts on the same line the left one used, outer or
                    // edge, so both halves have the same shape.
                    if (topBorder.chds == BorderEdge.chdo)
                    {
                        MoveTo(gapEnd, outer);
                        LineTo(endX, outer);
                    }
                    else
                        MoveTo(gapEnd, edge);

                    LineTo(right, edge);
                    LineTo(innerRight, inner);
                    LineTo(gapEnd, inner);
                    ClosePath();
                    BeginFill();
                    DrawEdge(startX, outer, endX, inner, true, true, topBorder.chdp, topBorder.chdq, 0);
                }
                EndLayer();
            }

            // Right strip, mirrored on x: outer lies to the right of the box and inner is chdr to
            // its left.
            if (rightBorder != null)
            {
                SaveState();
                float top = boxY;
                float innerTop = borIsDef[RightIndex] ? top + radii[TopIndex] - borSizes[TopIndex] : top;
                float bottom = boxY + boxHeight;
                float innerBottom = borIsDef[BottomIndex] ? bottom - radii[BottomIndex] + borSizes[BottomIndex] : bottom;
                float outer = boxX + boxWidth + borSizes[RightIndex];
                float edge = outer - borSizes[RightIndex];
                float inner = outer - radii[RightIndex];
                BeginLayer();
                MoveTo(edge, top);
                float startY = top;
                float endY = bottom;
                if (rightBorder.chds == BorderEdge.chdo)
                {
                    if (topBorder != null && topBorder.chds == BorderEdge.chdo)
                        startY -= borSizes[TopIndex];
                    if (bottomBorder != null && bottomBorder.chds == BorderEdge.chdo)
                        endY += borSizes[BottomIndex];
                    LineTo(outer, startY);
                    LineTo(outer, endY);
                }
                LineTo(edge, bottom);
                LineTo(inner, innerBottom);
                LineTo(inner, innerTop);
                ClosePath();
                BeginFill();
                DrawEdge(inner, startY, outer, endY, false, false, rightBorder.chdp, rightBorder.chdq, 1);
                EndLayer();
            }

            // Bottom strip, traced right to left; outer lies below the box.
            if (bottomBorder != null)
            {
                SaveState();
                float left = boxX;
                float innerLeft = borIsDef[LeftIndex] ? left + radii[LeftIndex] - borSizes[LeftIndex] : left;
                float right = boxX + boxWidth;
                float innerRight = borIsDef[BottomIndex] ? right - radii[RightIndex] + borSizes[RightIndex] : right;
                float outer = boxY + boxHeight + borSizes[BottomIndex];
                float edge = outer - borSizes[BottomIndex];
                float inner = outer - radii[BottomIndex];
                BeginLayer();
                MoveTo(right, edge);
                float startX = left;
                float endX = right;
                if (bottomBorder.chds == BorderEdge.chdo)
                {
                    if (leftBorder != null && leftBorder.chds == BorderEdge.chdo)
                        startX -= borSizes[LeftIndex];
                    if (rightBorder != null && rightBorder.chds == BorderEdge.chdo)
                        endX += borSizes[RightIndex];
                    LineTo(endX, outer);
                    LineTo(startX, outer);
                }
                LineTo(left, edge);
                LineTo(innerLeft, inner);
                LineTo(innerRight, inner);
                ClosePath();
                BeginFill();
                DrawEdge(startX, inner, endX, outer, true, false, bottomBorder.chdp, bottomBorder.chdq, 2);
                EndLayer();
            }

            // Left strip, traced bottom to top; outer lies left of the box and inner is chdr to
            // its right.
            if (leftBorder != null)
            {
                SaveState();
                float top = boxY;
                float innerTop = borIsDef[TopIndex] ? top + radii[TopIndex] - borSizes[TopIndex] : top;
                float bottom = top + boxHeight;
                float innerBottom = borIsDef[LeftIndex] ? bottom - radii[BottomIndex] + borSizes[BottomIndex] : bottom;
                float outer = boxX - borSizes[LeftIndex];
                float edge = outer + borSizes[LeftIndex];
                float inner = outer + radii[LeftIndex];
                BeginLayer();
                MoveTo(edge, bottom);
                float startY = top;
                float endY = bottom;
                if (leftBorder.chds == BorderEdge.chdo)
                {
                    if (topBorder != null && topBorder.chds == BorderEdge.chdo)
                        startY -= borSizes[TopIndex];
                    if (bottomBorder != null && bottomBorder.chds == BorderEdge.chdo)
                        endY += borSizes[BottomIndex];
                    LineTo(outer, endY);
                    LineTo(outer, startY);
                }
                LineTo(edge, top);
                LineTo(inner, innerTop);
                LineTo(inner, innerBottom);
                ClosePath();
                BeginFill();
                DrawEdge(outer, startY, inner, endY, false, true, leftBorder.chdp, leftBorder.chdq, 3);
                EndLayer();
            }
        }
        finally
        {
            // Runs even when a primitive throws, so a subclass that changed style in
            // OnBordersResolved can undo it.
            RestoreStyle(savedImgBounds);
        }
    }

    /// <summary>
    /// Frames an inline node at the running offsets shifted by anuy and epsr.
    /// </summary>
    protected override void PaintInlineNode(GraphNodeBase a)
    {
        float leftInset = a.anvb() / 1000f;
        float rightInset = a.anvc() / 1000f;
        float topInset = a.anux() / 1000f;
        float bottomInset = a.anva() / 1000f;
        float horizontalInsets = leftInset + rightInset;
        float verticalInsets = topInset + bottomInset;

        float marginBottom = a.__n0a773f2aafa6813bb3dbea3d() / 1000f;
        // && binds tighter than ||, so a frame is drawn when the height is non-zero, or when both
        // inset sums are non-zero. Height 0 with vertical insets 2 and horizontal 0 draws nothing.
        if (marginBottom != 0 || verticalInsets != 0 && horizontalInsets != 0)
        {
            float marginLeftLn = eaxv / 1000f + a.anuy() / 1000f;
            float marginTopLn = (eaxu.gsne() + a.epsr()) / 1000f;
            float contentWidth = a.anup() / 1000f;

            // Top moves up by the top inset, and the insets are added to the width and height so
            // the frame encloses them.
            DrawBoxFrame(a, marginLeftLn, marginTopLn - topInset, contentWidth + horizontalInsets, marginBottom + verticalInsets);
        }
    }

    /// <summary>
    /// Calculates the top-left corner of the node from the offsets
    /// of its non-block parents.
    /// </summary>
    /// <param name="contentNode">
    /// The node that the corner point is calculated for.
    /// </param>
    /// <returns>
    /// The top-left corner point.
    /// </returns>
    protected Point ComputeOffset(BlockNode2 contentNode)
    {
        ArgumentSet parent;
        BlockNode2 hczParent;
        int level = 0;
        bool flagFirstLine;

        Point point = Point.Empty;

        flagFirstLine = true;

        // Per-level vertical amounts. level is incremented before indexing, so reads start at
        // index 1, and the array needs an entry for every level walked or an
        // IndexOutOfRangeException is thrown.
        int[] tmpArr = eaxu.gsni();
        parent = contentNode.anvi();
        while (parent != null)
        {
            hczParent = parent as BlockNode2;
            if (hczParent != null)
            {
                int parentNodeType = hczParent.ezod();

                // Stops at block types 1 to 5 and at a LineBreakNode, so only non-block ancestors
                // add their offsets.
                if (parentNodeType == 2
                    || parentNodeType == 4
                    || parentNodeType == 5
                    || parentNodeType == 3
                    || parentNodeType == 1
                    )
                {
                    break;
                }

                if (flagFirstLine)
                    flagFirstLine = false;

                if (hczParent.bwwb() != null)
                {
                    // Translations from the ancestor's bwwb are summed and truncated to int.
                    point.X += (int)hczParent.bwwb().fujo();
                    point.Y += (int)hczParent.bwwb().fujq();
                }
            }
            else if (parent is LineBreakNode)
                break;
            parent = parent.anvi();
            level++;
            // The per-level amounts are added only after the first block ancestor has been passed.
            if (!flagFirstLine)
                point.Y += tmpArr[level];
        }
        return point;
    }

    /// <summary>
    /// Paints a block and its children. eaxv is saved and the eaxu change is bracketed by gsng and
    /// gsnh, so the caller's offsets survive on both return paths.
    /// </summary>
    protected override void PaintContainer(BlockNode2 node, List<ArgumentSet> children)
    {
        int prevWindowsLocation = eaxv;

        eaxu.gsng();

        GeometryFactory2 newMatrix;
        newMatrix = node.bwwb();

        int lineHeight = node.anux();

        int nodeType = node.ezod();
        // Types 2 to 5 are positioned at an explicit place through pushed transforms and return
        // early. All other types flow from the running offsets below.
        if (nodeType == 2 ||
            nodeType == 4 ||
            nodeType == 5 ||
            nodeType == 3
            )
        {
            int imageX, imageY;
            Stack<StateEntry> state = null;
            // Type 3 gets a state stack whose transform is adjusted before use. Each overflow flag
            // zeroes that axis and adds the eayb translation; without the y flag, the current
            // vertical offset is added. The matching __nb847284cd5854909074d3765 call and
            // RestoreStates run after the children.
            if (nodeType == 3)
            {
                state = CreateStateStack();
                GeometryFactory2 checkOffset = GetStackTransform(state);

                object showOverflowX = node.anvo(PropertyRegistry.cmig);
                if (showOverflowX != null && (bool)showOverflowX)
                {
                    checkOffset.fujp(0d);
                    checkOffset.fujp(checkOffset.fujo() + eayb.fbwl().cjbo().fujo());
                }

                object showOverflowY = node.anvo(PropertyRegistry.ReservedId53);
                if (showOverflowY != null && (bool)showOverflowY)
                {
                    checkOffset.fujr(0d);
                    checkOffset.fujr(checkOffset.fujq() + eayb.fbwl().cjbo().fujq());
                }
                else
                {
                    checkOffset.fujr(checkOffset.fujq() + eaxu.gsne());
                }

                __n1b3160e293f8d3c09bdca823(checkOffset, RectangleF.Empty);
            }
            // For types 2 and 5 without bwwd, the position is corrected by the ancestor offsets
            // from ComputeOffset when any of the four awn flags is false. ezoh overrides this with
            // the raw awnq and awnt position.
            if ((nodeType == 2 || nodeType == 5) && !node.bwwd())
            {
                Point cornerPoint = Point.Empty;
                if (!node.awnr() || !node.awns() || !node.awnu() || !node.awnv())
                    cornerPoint = ComputeOffset(node);
                if (!node.awnr() || !node.awns())
                    imageY = node.awnt() - cornerPoint.Y;
                else
                    imageY = eaxu.gsne();

                if (!node.awnu() || !node.awnv())
                    imageX = node.awnq() - cornerPoint.X;
                else
                {
                    imageX = eaxv;
                    imageX += node.ezof() - node.anvb();
                }
                if (node.ezoh())
                {
                    imageX = node.awnq();
                    imageY = node.awnt();
                }
            }
            else
            {
                imageX = node.awnq();
                imageY = node.awnt();
            }
            Matrix offsetMatrix = new Matrix();
            offsetMatrix.Translate(imageX, imageY);

            int xPdfPos = node.anuv();
            int borderLeft = node.anvb();
            int borderRight = node.anvc();

            // Each of the three translations is pushed only when it is not an identity matrix. The
            // same tests decide the EndLayer calls below, in reverse order, so layers stay
            // balanced.
            if (!offsetMatrix.IsIdentity)
            {
                PushTransform(offsetMatrix);
            }

            float width;
            // Width is content plus both borders when awnu and awnv are both false, and the
            // preferred size otherwise.
            if (!node.awnu() && !node.awnv())
                width = (node.anup() + borderLeft + borderRight) / 1000f;
            else
                width = node.GetPreferredSize(false).Width / 1000f;

            float height = node.__n0a773f2aafa6813bb3dbea3d() / 1000f;
            float borderBottom = (lineHeight + node.anva()) / 1000f;
            // Frame is drawn at 0,0 because the offset transform already moved the origin. Nodes
            // whose anvh is 57 get no frame.
            if (node.anvh() != 57)
                DrawBoxFrame(node, 0f, 0f, width, height + borderBottom);
            if (node.IsClipped())
            {
                RectangleF rect = node.GetClipBounds();
                ClipToRect(rect.X / 1000f, rect.Y / 1000f, rect.Width / 1000f, rect.Height / 1000f);
            }

            Matrix matrix = new Matrix();
            // Same direction rule as PaintFragment: -1 or even values translate by the left
            // border, odd values by the right border, with lineHeight as the y part.
            if (xPdfPos == -1 || (xPdfPos & 1) == 0)
            {
                matrix.Translate(borderLeft, lineHeight);
            }
            else
            {
                matrix.Translate(borderRight, lineHeight);
            }

            if (!matrix.IsIdentity)
            {
                PushTransform(matrix);
            }

            Matrix lnc = newMatrix.fujz();

            if (!lnc.IsIdentity)
            {
                PushTransform(lnc);
            }

            // Offsets are zeroed so the children measure from the pushed origin.
            eaxv = 0;
            eaxu.gsnf(0);

            __n0cd1d80952f086af52eb5e76(node, children);

            if (!lnc.IsIdentity)
            {
                EndLayer();
            }

            if (!matrix.IsIdentity)
            {
                EndLayer();
            }
            if (!offsetMatrix.IsIdentity)
            {
                EndLayer();
            }

            if (nodeType == 3 && state != null)
            {
                __nb847284cd5854909074d3765();
                RestoreStates(state);
            }

            // Restores the saved horizontal offset and closes the gsng bracket.
            eaxv = prevWindowsLocation;
            eaxu.gsnh();
            return;
        }

        bool isMatrixTranslate = false;

        // Type 1 shifts by the first non-zero value per axis, the second one negated. bwvu 0 with
        // bwvv 500 gives x = -500. The pushed layer is closed at the end of the method.
        if (nodeType == 1)
        {
            int x = 0, y = 0;
            if (node.bwvu != 0)
            {
                x = node.bwvu;
            }
            else if (node.bwvv != 0)
            {
                x = -node.bwvv;
            }

            if (node.bwvw != 0)
            {
                y = node.bwvw;
            }
            else if (node.bwvx != 0)
            {
                y = -node.bwvx;
            }

            PushTransform(new Matrix(1f, 0f, 0f, 1f, x, y));
            isMatrixTranslate = true;
        }
        // Vertical offset advances by anvd before PaintBox, so the box is drawn at the shifted
        // position.
        eaxu.gsnf(eaxu.gsne() + node.anvd());
        if (node.anvh() != 57)
            PaintBox(node);

        eaxv += node.ezof();
        GeometryFactory2 offsetWH = new GeometryFactory2(eaxv, eaxu.gsne());

        // Merges the running offsets into the node's own matrix before it is handed on with the
        // children's drawing state.
        newMatrix = offsetWH.fujt(newMatrix);

        eaxu.gsnf(eaxu.gsne() + lineHeight);

        RectangleF saveNodeRect = RectangleF.Empty;

        if (node.IsClipped())
        {
            saveNodeRect = node.GetClipBounds();
        }

        __n1b3160e293f8d3c09bdca823(newMatrix, RectangleF.Empty);

        eaxv = 0;
        eaxu.gsnf(0);

        // A 0 is pushed on eayd before the children, and whatever is popped afterwards widens the
        // clip width.
        eayd().Push(0);
        __n0cd1d80952f086af52eb5e76(node, children);
        int savedOverflow = eayd().Pop();

        if (!saveNodeRect.IsEmpty)
        {
            ClipToRect(saveNodeRect.X / 1000f, saveNodeRect.Y / 1000f, saveNodeRect.Width / 1000f + savedOverflow, saveNodeRect.Height / 1000f);
        }

        // Pairs with the __n1b3160e293f8d3c09bdca823 call made before the children.
        __nb847284cd5854909074d3765();

        eaxv = prevWindowsLocation;

        eaxu.gsnh();
        // Advances by anus only after gsnh, so the advance applies to the restored outer offset.
        eaxu.gsnf(eaxu.gsne() + node.anus());
        if (isMatrixTranslate)
            EndLayer();
    }

    /// <summary>
    /// Paints a section inside one translation. Translations commute, so offsets 1000 and 2000, a
    /// position of 500 and 0, and anvd 300 give 1500 and 2300.
    /// </summary>
    protected override void PaintSection(LineBox node)
    {
        int prevWindowsLocation = eaxv;
        eaxu.gsng();

        Matrix offsetMatrix = new Matrix();
        offsetMatrix.Translate(eaxv, eaxu.gsne());
        offsetMatrix.Translate(node.awnq(), node.awnt());
        offsetMatrix.Translate(0f, node.anvd());
        if (!offsetMatrix.IsIdentity)
            PushTransform(offsetMatrix);

        eaxv = 0;
        eaxu.gsnf(0);

        if (node.anvh() != 57)
            PaintBox(node);

        // A null child list skips the children but still paints the box.
        List<ArgumentSet> children = node.awnn();
        if (children != null)
            __n0cd1d80952f086af52eb5e76(node, children);

        if (!offsetMatrix.IsIdentity)
            EndLayer();

        eaxv = prevWindowsLocation;
        eaxu.gsnh();
    }

    /// <summary>
    /// Moves the origin to the running offsets, zeroes them for the base painter, and restores them
    /// after.
    /// </summary>
    protected override void PaintBreak(LineBreakNode node)
    {
        int prevWindowsLocation = eaxv;
        eaxu.gsng();

        Matrix offsetMatrix = new Matrix();
        offsetMatrix.Translate(eaxv, eaxu.gsne());
        if (!offsetMatrix.IsIdentity)
            PushTransform(offsetMatrix);

        eaxv = 0;
        eaxu.gsnf(0);

        base.PaintBreak(node);

        if (!offsetMatrix.IsIdentity)
            EndLayer();

        eaxv = prevWindowsLocation;
        eaxu.gsnh();
    }

    /// <summary>
    /// Paints a floating box with an optional translation when visible and an optional clip layer.
    /// Both are closed at the end in reverse order.
    /// </summary>
    protected override void PaintFloat(LayoutBox2 node)
    {
        if (node.GetIsVisible())
            PushTransform(new Matrix(1f, 0f, 0f, 1f, node.GetStartIndex(), node.GetEndIndex()));

        float leftOffset = (eaxv + node.anuy()) / 1000f;
        float topOffset = (eaxu.gsne() + node.epsr() + node.anvd()) / 1000f;
        float width = node.anup() / 1000f;
        float height = node.__n0a773f2aafa6813bb3dbea3d() / 1000f;
        float leftInset = node.anvb() / 1000f;
        float rightInset = node.anvc() / 1000f;
        float topInset = node.anux() / 1000f;
        float bottomInset = node.anva() / 1000f;

        float horizontalInsets = leftInset + rightInset;
        float verticalInsets = topInset + bottomInset;

        if (node.anvh() != 57)
            DrawBoxFrame(node, leftOffset, topOffset, width + horizontalInsets, height + verticalInsets);

        if (node.IsClipped())
        {
            BeginLayer();
            // The clip starts inside the insets, and its width is grown by GetBaseIndex.
            ClipToRect(leftOffset + leftInset, topOffset + topInset, width + node.GetBaseIndex(), height);
        }

        // Offsets are captured before being zeroed and are passed on with RectangleF.Empty.
        GeometryFactory2 offsetCurrentWH = new GeometryFactory2(eaxv, eaxu.gsne());
        int prevWindowsLocation = eaxv;
        eaxv = 0;
        eaxu.gsng();
        eaxu.gsnf(0);

        __n1b3160e293f8d3c09bdca823(offsetCurrentWH, RectangleF.Empty);

        base.PaintFloat(node);

        __nb847284cd5854909074d3765();
        // eaxv was zeroed, so adding the saved value puts back the outer offset plus whatever the
        // base painting added.
        eaxv += prevWindowsLocation;
        eaxu.gsnh();

        if (node.IsClipped())
            EndLayer();
        if (node.GetIsVisible())
            EndLayer();
    }

    /// <summary>
    /// Draws up to three horizontal lines across a text run, selected by epss, epst and epsu, each
    /// coloured from its own property and drawn with edge style 133.
    /// </summary>
    protected void DrawTextDecorations(IFontTable table, int fontSize, GraphNodeBase textNode, int baseline, int startX)
    {
        float cornerOuterRadius;
        float cornerInnerRadius;
        float width;

        bool isBorderRadius = textNode.epss() || textNode.epst() || textNode.epsu();
        if (isBorderRadius)
        {
            SaveState();

            cornerInnerRadius = table.__ncbf621cc135c53e1aedff5ce(fontSize) / 1000f;
            cornerOuterRadius = table.ToCode(fontSize) / 1000f;
            // Falls back to the __nb0fc2fafe8608db00e071bf7 metric divided by 1500 when ToCode
            // gives zero.
            if (cornerOuterRadius.CompareTo(0f) == 0)
                cornerOuterRadius = table.__nb0fc2fafe8608db00e071bf7(fontSize) / 1500f;

            // The result is negative, so y - width lies below y + width. The band's half-thickness
            // is the inner metric divided by 16.
            width = cornerInnerRadius / -8f / 2f;
            float lineEnd = (startX + textNode.anup()) / 1000f;
            if (textNode.epss())
            {
                Color borderColor = (Color)textNode.anvo(PropertyRegistry.AccentColorId);
                // The lines sit at baseline minus half the inner metric, 1.1 times the outer
                // metric, and 0.45 times the outer metric respectively.
                float y = baseline - cornerInnerRadius / 2f;
                DrawEdge(startX / 1000f, (y - width) / 1000f, lineEnd, (y + width) / 1000f, true, true, 133, borderColor, 0);
            }
            if (textNode.epst())
            {
                Color borderColor = (Color)textNode.anvo(PropertyRegistry.BorderColorId);
                float y1 = baseline - 1.1f * cornerOuterRadius;
                DrawEdge(startX / 1000f, (y1 - width) / 1000f, lineEnd, (y1 + width) / 1000f, true, true, 133, borderColor, 0);
            }
            if (textNode.epsu())
            {
                Color borderColor = (Color)textNode.anvo(PropertyRegistry.ShadowColorId);
                float y2 = baseline - 0.45f * cornerOuterRadius;
                DrawEdge(startX / 1000f, (y2 - width) / 1000f, lineEnd, (y2 + width) / 1000f, true, true, 133, borderColor, 0);
            }
        }
    }

    /// <summary>
    /// Overload that passes no attribute dictionary.
    /// </summary>
    protected void DrawText(string nodeText, RectangleF rect, bool change, float phase)
    {
        DrawText(nodeText, rect, null, change, phase);
    }

    /// <summary>
    /// Saves state, then writes the node's XML document and tag text for the given region through
    /// WriteRegionToXml.
    /// </summary>
    public override void __na88a240c7380efcfed8d7356(ImageNode a, RectangleF rect)
    {
        SaveState();
        System.Xml.XmlDocument document = a.cdgn();
        string tagText = a.cdgo();
        WriteRegionToXml(document, tagText, rect, a.cjnk());
    }

    /// <summary>
    /// Opens a layer before setting the transform from eayn, so each push must be closed with
    /// EndLayer.
    /// </summary>
    protected void PushTransform(Matrix m)
    {
        BeginLayer();
        SetTransform(eayn(m));
    }
}
