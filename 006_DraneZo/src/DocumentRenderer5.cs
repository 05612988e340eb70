/// <summary>
/// Walks laid-out content (page margins, positioned boxes, spans, cells, floats and list nodes) and
/// turns it into backgrounds, borders, outlines, list marker lines and text by calling abstract
/// drawing primitives that a subclass implements. Layout values are divided by 1000 before they
/// reach those primitives. The cursor lives in currentLeft and topHistory: container handlers save
/// both, move the drawing origin with ApplyMatrix, reset the cursor to 0 for their children, then
/// pop the transform and restore the cursor. Box decoration goes through DrawBorder, which fills
/// the background with DrawBackground before DrawFrame strokes the sides, while DrawHighlight adds
/// an outline just outside the box.
/// </summary>
internal abstract class DocumentRenderer5 : ExportTaskBase
{
    /// <summary>
    /// Receives matrices only through ApplyMatrix, which passes them through ScaleDown and calls
    /// BeginPath first; the handlers in this class undo each such call with one PopState.
    /// </summary>
    protected abstract void SetTransform(System.Drawing.Drawing2D.Matrix matrix);

    /// <summary>
    /// Receives the stack made by CreateStateStack once a level-3 box and its children have been
    /// rendered and EndRender has run.
    /// </summary>
    protected abstract void RestoreStateStack(System.Collections.Generic.Stack<ContentGroup> mmPaths);

    /// <summary>
    /// Used only for level-3 boxes in ProcessBox; the stack is read by GetStackTransform before the
    /// box renders and handed back to RestoreStateStack afterwards.
    /// </summary>
    protected abstract System.Collections.Generic.Stack<ContentGroup> CreateStateStack();

    /// <summary>
    /// Supplies the starting transform for a level-3 box; ProcessBox then overwrites or shifts its
    /// X and Y offsets before passing it to RenderText.
    /// </summary>
    protected abstract AffineMatrix5 GetStackTransform(System.Collections.Generic.Stack<ContentGroup> path);

    protected abstract void BeginPath();

    protected abstract void PopState();

    protected abstract void EndPath();

    protected abstract void PushState();

    protected abstract void StrokePath();

    /// <summary>
    /// Coordinates arrive already divided by 1000 from the layout values.
    /// </summary>
    protected abstract void ClipRect(float x, float y, float width, float height);

    protected abstract void MoveTo(float mmModeX, float mmModeY);

    protected abstract void LineTo(float mmModeX, float mmModeY);

    protected abstract void CloseFigure();

    /// <summary>
    /// Fills the box area with the current brush; DrawBackground calls it with the rectangle
    /// already shrunk by the visible borders and passes the four border styles along unchanged.
    /// </summary>
    protected abstract void DrawBoxEdges(
        float x,
        float y,
        float width,
        float height,
        TextStyleKey top,
        TextStyleKey right,
        TextStyleKey bottom,
        TextStyleKey left
    );

    /// <summary>
    /// Same as the other overload but fills with an image source that DrawBackground has already
    /// scaled to the inset rectangle.
    /// </summary>
    protected abstract void DrawBoxEdges(
        float x,
        float y,
        float width,
        float height,
        TextStyleKey top,
        TextStyleKey right,
        TextStyleKey bottom,
        TextStyleKey left,
        ScaledSource backImg
    );

    /// <summary>
    /// DrawBackground calls this with the background tint and true just before the plain-colour
    /// DrawBoxEdges overload, so that fill uses the tint.
    /// </summary>
    protected abstract void SetBrushColor(System.Drawing.Color color, bool fillContext);

    /// <summary>
    /// This class reaches it only through the four-argument overload near the end, which passes
    /// null attributes; xDiff carries the horizontal centring offset computed per tile in
    /// DrawBackground.
    /// </summary>
    protected abstract void DrawText(
        string text,
        System.Drawing.RectangleF r,
        System.Collections.Generic.IDictionary<string, string>? attributes,
        bool centerVertical,
        float xDiff
    );

    /// <summary>
    /// Draws one straight strip from (mmModeX, mmModeY) to (mmModeX2, mmModeY2); in every call here
    /// side is 0 top, 1 right, 2 bottom, 3 left, and horizontal is true for top and bottom strips.
    /// </summary>
    protected abstract void DrawSegment(
        float mmModeX,
        float mmModeY,
        float mmModeX2,
        float mmModeY2,
        bool horizontal,
        bool fillContext,
        int type,
        System.Drawing.Color clr,
        int side
    );

    /// <summary>
    /// Indices into the per-side arrays in DrawFrame: top 0, right 1, bottom 2, left 3, the same
    /// numbering as DrawSegment's side argument.
    /// </summary>
    private static int TopSide = 0;

    private static int RightSide = 1;

    private static int BottomSide = 2;

    private static int LeftSide = 3;

    /// <summary>
    /// Property key; ProcessBox throws NotSupportedException for any level-2 to level-5 box that
    /// carries a value under it.
    /// </summary>
    protected static EndpointAddress MarkerKey =
        new EndpointAddress(StringDecoder2.GetString(1579568477), StringDecoder2.GetString(1579532918));

    /// <summary>
    /// Converts the item's spacings and size to drawing units and draws background, border and
    /// outline at the cursor. Example: currentLeft 5000, first count 1000, start spacing 500 give
    /// boxX = 5 + 1 - 0.5 = 5.5.
    /// </summary>
    protected override void DrawItemFrame(ItemLayout pElem)
    {
        var x = pElem.GetStartSpacing() / 1000f;
        var y = pElem.GetEndSpacing() / 1000f;
        var left = pElem.GetOuterSpacing() / 1000f;
        var right = pElem.GetSecondarySpacing() / 1000f;
        var boxX = currentLeft / 1000f;
        var boxY = topHistory.GetValue() / 1000f;
        var boxWidth = pElem.GetWidth() / 1000f;
        var boxHeight = pElem.GetHeight() / 1000f;
        // Moving left by the start spacing lets the frame enclose the padding, which the width
        // also gains in the else branch below.
        boxX += pElem.GetFirstCount() / 1000f;
        boxX -= x;
        // Nearest dirty PositionedElement5 at or above the parent; when it is narrower, the box is
        // clamped to its width and the side spacings are not added, e.g. width 120 against a table
        // width of 100 gives 100.
        var table = FindDirtyTable(pElem.GetParent());
        if (table != null && table.GetWidth3() / 1000f < boxWidth)
        {
            boxWidth = table.GetWidth3() / 1000f;
        }
        else
        {
            boxWidth += x;
            boxWidth += y;
        }
        // The height always grows by the outer and secondary spacings; no clamp applies to it.
        boxHeight += left;
        boxHeight += right;

        // Order matters: the outline from DrawHighlight is drawn after the background and border
        // so it lies on top of them.
        this.DrawBorder(pElem, boxX, boxY, boxWidth, boxHeight);
        this.DrawHighlight(pElem, boxX, boxY, boxWidth, boxHeight);
    }
    /// <summary>
    /// Draws the page margin area and primes the cursor for the page: topHistory starts at the
    /// page's outer spacing and currentLeft at its start or end spacing.
    /// </summary>
    protected override void ProcessMargins(Margins8 m)
    {
        var oneBox = m.GetBounds8();
        var parentPage = m.GetElement();
        float x = (float)(oneBox.X / 1000f);
        float y = (float)(oneBox.Y / 1000f);
        float width = (float)(oneBox.Width / 1000f);
        float height = (float)(oneBox.Height / 1000f);
        this.topHistory.SetValue(parentPage.GetOuterSpacing());
        int mode = m.GetOrder();
        // Order -1 or an even order takes the start spacing and an odd order the end spacing, e.g.
        // order 3 uses GetEndSpacing; ProcessBox picks its inner translation with the same test.
        this.currentLeft =
            mode == -1 || (mode & 1) == 0
                ? parentPage.GetStartSpacing()
                : parentPage.GetEndSpacing();
        // The background comes from the margins object and the border styles from the page
        // element.
        this.DrawBorder(m, parentPage, x, y, width, height);
    }

    /// <summary>
    /// Shorthand where one box supplies both the background and the border properties.
    /// </summary>
    protected void DrawBorder(LayoutBox7 pDesc, float x, float y, float width, float height)
    {
        this.DrawBorder(pDesc, pDesc, x, y, width, height);
    }

    /// <summary>
    /// Draws the Outline property, if present, as a frame just outside the box: the rectangle grows
    /// by the outline size on every side, e.g. box (10, 20, 100, 50) with Variant 2000 gives size 2
    /// and r = (8, 18, 104, 54). Nothing is drawn when the property is absent.
    /// </summary>
    protected void DrawHighlight(LayoutBox7 pDesc, float x, float y, float width, float height)
    {
        var pBorderInfo = (StyleKey4?)pDesc.GetProperty(TypeRegistry5.Outline);
        if (pBorderInfo != null)
        {
            float borderSz = pBorderInfo.Variant / 1000f;
            var r = new System.Drawing.RectangleF(
                x - borderSz,
                y - borderSz,
                width + (2.0f * borderSz),
                height + (2.0f * borderSz)
            );
            // The closed rectangle is stroked first, then four strips of width borderSz trace the
            // inside of r, each tagged with its side index.
            PushState();
            BeginPath();
            MoveTo(r.Left, r.Top);
            LineTo(r.Right, r.Top);
            LineTo(r.Right, r.Bottom);
            LineTo(r.Left, r.Bottom);
            CloseFigure();
            StrokePath();
            /*
            0 - top
            1 - right
            2 - bottom
            3 - left
            */
            DrawSegment(
                r.Left,
                r.Top,
                r.Right,
                r.Top + borderSz,
                true,
                true,
                pBorderInfo.FontId,
                pBorderInfo.Color,
                0
            );
            DrawSegment(
                r.Right - borderSz,
                r.Top,
                r.Right,
                r.Bottom,
                false,
                false,
                pBorderInfo.FontId,
                pBorderInfo.Color,
                1
            );
            DrawSegment(
                r.Left,
                r.Bottom - borderSz,
                r.Right,
                r.Bottom,
                true,
                true,
                pBorderInfo.FontId,
                pBorderInfo.Color,
                2
            );
            DrawSegment(
                r.Left,
                r.Top,
                r.Left + borderSz,
                r.Bottom,
                false,
                false,
                pBorderInfo.FontId,
                pBorderInfo.Color,
                3
            );
            // This pops the state pushed before the outline path.
            PopState();
        }
    }

    /// <summary>
    /// Walks up from pParent, itself included, and returns the first PositionedElement5 whose
    /// IsDirty is true, or null when the chain ends; recursion depth equals the number of ancestors
    /// visited.
    /// </summary>
    private PositionedElement5? FindDirtyTable(LayoutBox7 pParent)
    {
        PositionedElement5? tableToReturn = null;
        if (pParent == null)
        {
            return null;
        }

        var table = pParent as PositionedElement5;
        if (table != null)
        {
            tableToReturn = table;
        }
        // A PositionedElement5 that is not dirty does not stop the search; it continues with the
        // next ancestor.
        return tableToReturn != null && tableToReturn.IsDirty()
            ? tableToReturn
            : FindDirtyTable(pParent.GetParent());
    }

    /// <summary>
    /// Fills the background from pDesc first, then strokes the frame from pBoxDesc's styles over
    /// it. DrawFrame uses the locals as top (BorderTop), right (BorderRight, held in
    /// pBorderBottomSideInfo), bottom (Slot18, held in pBorderFrontSideInfo) and left (BorderLeft,
    /// held in pBorderBackSideInfo).
    /// </summary>
    protected void DrawBorder(LayoutBox7 pDesc, LayoutBox7 pBoxDesc, float x, float y, float width, float height)
    {
        var pBorderSideInfo = (TextStyleKey?)pBoxDesc.GetProperty(TypeRegistry5.BorderTop);
        var pBorderFrontSideInfo = (TextStyleKey?)pBoxDesc.GetProperty(TypeRegistry5.Slot18);
        var pBorderBackSideInfo = (TextStyleKey?)pBoxDesc.GetProperty(TypeRegistry5.BorderLeft);
        var pBorderBottomSideInfo = (TextStyleKey?)pBoxDesc.GetProperty(TypeRegistry5.BorderRight);
        DrawBackground(
            x,
            y,
            width,
            height,
            (TypeRegistry5.ItemOptions?)pDesc.GetProperty(TypeRegistry5.Background),
            pBorderSideInfo,
            pBorderFrontSideInfo,
            pBorderBackSideInfo,
            pBorderBottomSideInfo,
            pDesc.GetOrder()
        );

        DrawFrame(
            x,
            y,
            width,
            height,
            pBorderSideInfo,
            pBorderFrontSideInfo,
            pBorderBackSideInfo,
            pBorderBottomSideInfo,
            pBoxDesc.GetOrder()
        );
    }

    /// <summary>
    /// Forwards the rectangle, background and four border styles to the nine-argument overload in
    /// the same order.
    /// </summary>
    protected void DrawBackground(
        float x,
        float y,
        float width,
        float height,
        TypeRegistry5.ItemOptions? pBkgnd,
        TextStyleKey? pBorderSideInfo,
        TextStyleKey? pBorderFrontSideInfo,
        TextStyleKey? pBorderBackSideInfo,
        TextStyleKey? pBorderBottomSideInfo,
        int pMode
    )
    {
        var pBorderBackSideInfoLocal = pBorderSideInfo;
        var pBorderFrontSideInfoLocal = pBorderFrontSideInfo;
        var pBorderBackSideInfoLocal1 = pBorderBackSideInfo;
        var pBorderBottomSideInfoLocal = pBorderBottomSideInfo;
        this.DrawBackground(
            x,
            y,
            width,
            height,
            pBkgnd,
            pBorderBackSideInfoLocal,
            pBorderFrontSideInfoLocal,
            pBorderBackSideInfoLocal1,
            pBorderBottomSideInfoLocal
        );
    }

    /// <summary>
    /// Paints the background inside the visible borders: a tint, then a picture, then a repeated
    /// data-source label, each only when present. A null background draws nothing and pushes no
    /// state.
    /// </summary>
    protected void DrawBackground(
        float x,
        float y,
        float width,
        float height,
        TypeRegistry5.ItemOptions? pBkgnd,
        TextStyleKey? pBorderSideInfo,
        TextStyleKey? pBorderFrontSideInfo,
        TextStyleKey? pBorderBackSideInfo,
        TextStyleKey? pBorderBottomSideInfo
    )
    {
        if (pBkgnd == null)
        {
            return;
        }

        // Reached only when a background exists; the early return above leaves the state stack
        // untouched.
        PushState();

        float newX = x;
        float newY = y;
        float newWidth = width;
        float newHeight = height;

        // Only borders with non-zero alpha take space from the fill. Left moves x and shrinks
        // width, top moves y and shrinks height, right and bottom only shrink. Example: x 0, width
        // 100, left Size 2000, right Size 1000 give newX 2 and newWidth 97.
        if (pBorderBackSideInfo != null && pBorderBackSideInfo.Color.A != 0)
        {
            newX += pBorderBackSideInfo.Size / 1000f;
            newWidth -= pBorderBackSideInfo.Size / 1000f;
        }

        if (pBorderSideInfo != null && pBorderSideInfo.Color.A != 0)
        {
            newY += pBorderSideInfo.Size / 1000f;
            newHeight -= pBorderSideInfo.Size / 1000f;
        }

        if (pBorderBottomSideInfo != null && pBorderBottomSideInfo.Color.A != 0)
        {
            newWidth -= pBorderBottomSideInfo.Size / 1000f;
        }

        if (pBorderFrontSideInfo != null && pBorderFrontSideInfo.Color.A != 0)
        {
            newHeight -= pBorderFrontSideInfo.Size / 1000f;
        }

        // Only an empty Color means no tint; a transparent colour is still passed to
        // SetBrushColor.
        if (!pBkgnd.GetTint().IsEmpty)
        {
            SetBrushColor(pBkgnd.GetTint(), true);
            DrawBoxEdges(
                newX,
                newY,
                newWidth,
                newHeight,
                pBorderSideInfo,
                pBorderFrontSideInfo,
                pBorderBackSideInfo,
                pBorderBottomSideInfo
            );
        }

        if (pBkgnd.GetPicture() != null)
        {
            var sad = new System.Drawing.RectangleF(newX, newY, newWidth, newHeight);
            // The picture is scaled to the inset rectangle, not the full box.
            var backImg = pBkgnd.GetPicture().CreateScaledSource(sad);
            DrawBoxEdges(
                newX,
                newY,
                newWidth,
                newHeight,
                pBorderSideInfo,
                pBorderFrontSideInfo,
                pBorderBackSideInfo,
                pBorderBottomSideInfo,
                backImg
            );
        }

        if (pBkgnd.GetDataSource() != null)
        {
            // From here the tiling works in layout units: counts, offsets and tile sizes use
            // undivided values, and newX and newY are multiplied back by 1000 below.
            var imgInfo = pBkgnd.GetDataSource().GetPageLayout();
            BeginPath();
            // When isVisible is false the tiles are clipped to the inset box; when true the origin
            // drops to 0 with no clip, so dx and dy below reduce to minus the cursor plus the tile
            // step.
            if (!pBkgnd.isVisible)
            {
                ClipRect(newX, newY, newWidth, newHeight);
            }
            else
            {
                newX = 0;
                newY = 0;
            }

            // The count is truncated after adding 1, so a partial tile is still covered: width 100
            // with scaled width 30000 gives 100000 / 30000 + 1 = 4.33, so 4 columns.
            var nRepeatWidth = (int)(newWidth * 1000 / imgInfo.GetScaledWidth() + 1);
            // With isVisible set and a current item, the row count follows that item's height,
            // already in layout units, instead of the inset height.
            var nRepeatHeight = (int)((pBkgnd.isVisible && currentItem != null
                                          ? currentItem.GetHeight()
                                          : newHeight * 1000) / imgInfo.GetScaledHeight() + 1);

            // Kind 96 draws a single tile, 113 a single row and 114 a single column; any other
            // value keeps both computed counts.
            var repeatPosition = pBkgnd.GetKind();
            switch (repeatPosition)
            {
                case 96:
                    nRepeatWidth = 1;
                    nRepeatHeight = 1;
                    break;
                case 113:
                    nRepeatHeight = 1;
                    break;
                case 114:
                    nRepeatWidth = 1;
                    break;
            }

            newX *= 1000;
            newY *= 1000;

            // A single column is shifted right by GetWidth and a single row down by GetOffset,
            // both added in layout units after the conversion above.
            if (nRepeatWidth == 1)
            {
                newX += pBkgnd.GetWidth();
            }

            if (nRepeatHeight == 1)
            {
                newY += pBkgnd.GetOffset();
            }
            // The scaling below targets the full box size passed in, not the border-inset size.
            var userWidth = width * 1000;
            var userHeight = height * 1000;

            for (var x1 = 0; x1 < nRepeatWidth; x1++)
            {
                for (var y1 = 0; y1 < nRepeatHeight; y1++)
                {
                    // Each tile restarts from the image's scaled size; repeatWidth and
                    // repeatHeight become the drawn size while imgWidth is the step between
                    // columns.
                    float repeatWidth = imgInfo.GetScaledWidth();
                    float imgWidth = repeatWidth;
                    float repeatHeight = imgInfo.GetScaledHeight();
                    // Collapsed: the width is stretched to userWidth and the height scaled by the
                    // same ratio. Example: 20000 x 10000 with userWidth 40000 gives ratio 200 and
                    // a 40000 x 20000 tile; negative origins are clamped to 0.
                    if (pBkgnd.IsCollapsed())
                    {
                        var yRatio = (userWidth * 100) / repeatWidth;
                        repeatWidth = userWidth;
                        repeatHeight = (repeatHeight * yRatio) / 100;
                        if (newX < 0)
                        {
                            newX = 0;
                        }

                        if (newY < 0)
                        {
                            newY = 0;
                        }

                        imgWidth = repeatWidth;
                    }

                    // Pinned: fit the width as above, then fit the height to userHeight and scale
                    // the width by that second ratio, so the tile ends userHeight tall with its
                    // aspect kept. Example: 20000 x 10000 in a 40000 x 30000 box gives 40000 x
                    // 20000, then ratio 150 and 60000 x 30000.
                    if (pBkgnd.IsPinned())
                    {
                        var yRatio = (userWidth * 100) / repeatWidth;
                        repeatWidth = userWidth;
                        repeatHeight = (repeatHeight * yRatio) / 100;

                        var xRatio = (userHeight * 100) / repeatHeight;
                        repeatHeight = userHeight;
                        repeatWidth = (repeatWidth * xRatio) / 100;

                        imgWidth = repeatWidth;
                    }

                    if (!pBkgnd.IsPinned() && !pBkgnd.IsCollapsed())
                    {
                        // With neither mode, a primary size overrides the width: resolved against
                        // userWidth with code 13 when the font is not ready, otherwise read
                        // directly, and the height keeps the aspect. Example: 20000 x 10000 with
                        // val 40000 gives ratio 50 and height 10000 * 100 / 50 = 20000.
                        if (pBkgnd.GetPrimaryFont() != null)
                        {
                            if (((ITimingValues)pBkgnd.GetPrimaryFont()).GetSlot() != 0 ||
                                !pBkgnd.GetPrimaryFont().IsReady())
                            {
                                int val;
                                if (!pBkgnd.GetPrimaryFont().IsReady())
                                {
                                    var fmt = new ChainLink2(null, 13, (int)userWidth);
                                    val = ((ITimingValues)pBkgnd.GetPrimaryFont()).GetSlot(fmt);
                                }
                                else
                                {
                                    val = ((ITimingValues)pBkgnd.GetPrimaryFont()).GetSlot();
                                }

                                var ratio = (repeatWidth * 100) / val;
                                repeatWidth = val;
                                imgWidth = repeatWidth;
                                repeatHeight = (repeatHeight * 100) / ratio;
                            }
                        }

                        // The secondary size overrides the height in the same way, resolved
                        // against userHeight with code 14 when the font is not ready.
                        if (pBkgnd.GetSecondaryFont() != null)
                        {
                            if (((ITimingValues)pBkgnd.GetSecondaryFont()).GetSlot() != 0 ||
                                !pBkgnd.GetSecondaryFont().IsReady())
                            {
                                int val;
                                if (!pBkgnd.GetSecondaryFont().IsReady())
                                {
                                    var fmt = new ChainLink2(null, 14, (int)userHeight);
                                    val = ((ITimingValues)pBkgnd.GetSecondaryFont()).GetSlot(fmt);
                                }
                                else
                                {
                                    val = ((ITimingValues)pBkgnd.GetSecondaryFont()).GetSlot();
                                }

                                var ratio = (repeatHeight * 100) / val;
                                repeatHeight = val;

                                // The width follows the new height only with source text, no
                                // primary font, or a primary slot of 0 while the secondary is
                                // ready; && binds tighter than ||, so the last two tests form one
                                // clause. With source text imgWidth keeps its earlier value, so
                                // column spacing stays fixed while the drawn width changes.
                                if (pBkgnd.HasSourceText() ||
                                    pBkgnd.GetPrimaryFont() == null ||
                                    ((ITimingValues)pBkgnd.GetPrimaryFont()).GetSlot() == 0 &&
                                    pBkgnd.GetSecondaryFont().IsReady())
                                {
                                    repeatWidth = (repeatWidth * 100) / ratio;
                                    if (!pBkgnd.HasSourceText())
                                    {
                                        imgWidth = repeatWidth;
                                    }
                                }
                            }
                        }
                    }

                    // Tile positions are made relative to the cursor by subtracting currentLeft
                    // and the current top; columns step by imgWidth and rows by repeatHeight.
                    var dx = newX - currentLeft + (x1 * imgWidth);
                    var dy = newY - topHistory.GetValue() + (y1 * repeatHeight);
                    var sad = new System.Drawing.RectangleF(dx, dy, repeatWidth, repeatHeight);
                    // Half the gap between step width and drawn width, e.g. step 40000 and drawn
                    // 30000 give 5000, passed to DrawText as its horizontal offset.
                    var centerXDiffer = (imgWidth/2) - (repeatWidth/2);
                    DrawText(pBkgnd.GetLabel(), sad, true, centerXDiffer);
                }
            }

            // Matches the BeginPath of the data-source path. The colour-only and picture-only
            // paths push nothing here.
            PopState();
        }
    }

    /// <summary>
    /// Builds the rectangle and forwards to the RectangleF overload with the border styles in the
    /// same order.
    /// </summary>
    protected void DrawFrame(
        float x,
        float y,
        float width,
        float height,
        TextStyleKey? pBorderSideInfo,
        TextStyleKey? pBorderFrontSideInfo,
        TextStyleKey? pBorderBackSideInfo,
        TextStyleKey? pBorderBottomSideInfo,
        int pMode
    )
    {
        var r = new System.Drawing.RectangleF(x, y, width, height);
        var pBorderBackSideInfoLocal = pBorderSideInfo;
        var pBorderFrontSideInfoLocal = pBorderFrontSideInfo;
        var pBorderBackSideInfoLocal1 = pBorderBackSideInfo;
        var pBorderBottomSideInfoLocal = pBorderBottomSideInfo;
        this.DrawFrame(
            r,
            pBorderBackSideInfoLocal,
            pBorderFrontSideInfoLocal,
            pBorderBackSideInfoLocal1,
            pBorderBottomSideInfoLocal
        );
    }

    /// <summary>
    /// Hook called by DrawFrame with the four border styles before any geometry is computed; empty
    /// by default.
    /// </summary>
    protected virtual void OnBordersResolved(
        TextStyleKey? border1,
        TextStyleKey? border2,
        TextStyleKey? border3,
        TextStyleKey? border4
    )
    {
    }

    /// <summary>
    /// Hook called from DrawFrame's finally block with the unshrunk frame rectangle, so it runs
    /// even when drawing throws; it gets RectangleF.Empty if the throw comes before the rectangle
    /// is built, including inside OnBordersResolved.
    /// </summary>
    protected virtual void OnRectangleEnded(System.Drawing.RectangleF outterRect)
    {
    }

    /// <summary>
    /// Strokes each present side as its own path between PushState and PopState and then draws its
    /// DrawSegment strip. r marks the outer edges; the working rectangle is shrunk by each side's
    /// GetHalfSize value, and each side's shape reaches from that line to its outer or inner edge,
    /// with corners cut where two sides meet.
    /// </summary>
    protected void DrawFrame(
        System.Drawing.RectangleF r,
        TextStyleKey? pBorderSideInfo,
        TextStyleKey? pBorderFrontSideInfo,
        TextStyleKey? pBorderBackSideInfo,
        TextStyleKey? pBorderBottomSideInfo
    )
    {
        System.Drawing.RectangleF outterRect = System.Drawing.RectangleF.Empty;
        try
        {
            // Presence flags in side order: pBorderBottomSideInfo fills the right slot and
            // pBorderFrontSideInfo the bottom slot, matching the lineWidth, lineOffset and
            // lineInterval tables below.
            var doBorder = new[]
            {
                pBorderSideInfo != null,
                pBorderBottomSideInfo != null,
                pBorderFrontSideInfo != null,
                pBorderBackSideInfo != null
            };

            float x = r.X;
            float y = r.Y;
            float width = r.Width;
            float height = r.Height;

            OnBordersResolved(
                pBorderSideInfo,
                pBorderFrontSideInfo,
                pBorderBackSideInfo,
                pBorderBottomSideInfo
            );

            outterRect = new System.Drawing.RectangleF(x, y, width, height);

            // OffsetX, OffsetY and Size of each present side, divided by 1000; absent sides get 0.
            var lineWidth = new float[4];
            lineWidth[0] = doBorder[TopSide] ? pBorderSideInfo!.OffsetX / 1000f : 0f;
            lineWidth[1] = doBorder[RightSide] ? pBorderBottomSideInfo!.OffsetX / 1000f : 0f;
            lineWidth[2] = doBorder[BottomSide] ? pBorderFrontSideInfo!.OffsetX / 1000f : 0f;
            lineWidth[3] = doBorder[LeftSide] ? pBorderBackSideInfo!.OffsetX / 1000f : 0f;

            var lineOffset = new float[4];
            lineOffset[0] = doBorder[TopSide] ? pBorderSideInfo!.OffsetY / 1000f : 0f;
            lineOffset[1] = doBorder[RightSide] ? pBorderBottomSideInfo!.OffsetY / 1000f : 0f;
            lineOffset[2] = doBorder[BottomSide] ? pBorderFrontSideInfo!.OffsetY / 1000f : 0f;
            lineOffset[3] = doBorder[LeftSide] ? pBorderBackSideInfo!.OffsetY / 1000f : 0f;

            var lineInterval = new float[4];
            lineInterval[0] = doBorder[TopSide] ? pBorderSideInfo!.Size / 1000f : 0f;
            lineInterval[1] = doBorder[RightSide] ? pBorderBottomSideInfo!.Size / 1000f : 0f;
            lineInterval[2] = doBorder[BottomSide] ? pBorderFrontSideInfo!.Size / 1000f : 0f;
            lineInterval[3] = doBorder[LeftSide] ? pBorderBackSideInfo!.Size / 1000f : 0f;

            // GetHalfSize is called for every side, present or not.
            var computedInterval = new[]
            {
                TextStyleKey.GetHalfSize(pBorderSideInfo) / 1000f,
                TextStyleKey.GetHalfSize(pBorderBottomSideInfo) / 1000f,
                TextStyleKey.GetHalfSize(pBorderFrontSideInfo) / 1000f,
                TextStyleKey.GetHalfSize(pBorderBackSideInfo) / 1000f
            };

            // Example: r = (0, 0, 100, 50) with top and left half sizes 1 and the others 0 gives x
            // 1, y 1, width 99, height 49.
            y += computedInterval[TopSide];
            height -= computedInterval[TopSide];
            height -= computedInterval[BottomSide];
            x += computedInterval[LeftSide];
            width -= computedInterval[LeftSide];
            width -= computedInterval[RightSide];

            // Corner flags, true when both adjacent sides exist: index 0 top-left, 1 top-right, 2
            // bottom-right, 3 bottom-left, so [TopSide] is top-left and [LeftSide] is bottom-left.
            var bThickerBorder = new[]
            {
                doBorder[3] && doBorder[0],
                doBorder[0] && doBorder[1],
                doBorder[1] && doBorder[2],
                doBorder[2] && doBorder[3]
            };

            // Top side: y1 and y2 are the ends on the shrunk rectangle, x1 the outer edge, mr the
            // shrunk top and ms the inner edge at x1 plus Size. Where a neighbour exists the inner
            // end moves in by that neighbour's Size minus its half size, giving a trapezoid with
            // mitred corners.
            if (pBorderSideInfo != null)
            {
                PushState();
                var y1 = x;
                var left = bThickerBorder[TopSide] ? y1 + lineInterval[LeftSide] - computedInterval[LeftSide] : y1;
                var y2 = x + width;
                var right = bThickerBorder[RightSide] ? y2 - lineInterval[RightSide] + computedInterval[RightSide] : y2;
                var x1 = y - computedInterval[TopSide];
                var mr = x1 + computedInterval[TopSide];
                var ms = x1 + lineInterval[TopSide];
                BeginPath();

                // No gap: a single trapezoid. For KindRight the outline also runs along the outer
                // edge x1, and its ends reach out by a neighbour's half size when that neighbour
                // is KindRight too.
                if (lineWidth[TopSide] <= 0f)
                {
                    MoveTo(y1, mr);
                    var mcx = y1;
                    var mcy = y2;
                    if (pBorderSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        if (pBorderBackSideInfo != null && pBorderBackSideInfo.Variant == TextStyleKey.KindRight)
                        {
                            mcx -= computedInterval[LeftSide];
                        }

                        if (pBorderBottomSideInfo != null && pBorderBottomSideInfo.Variant == TextStyleKey.KindRight)
                        {
                            mcy += computedInterval[RightSide];
                        }

                        LineTo(mcx, x1);
                        LineTo(mcy, x1);
                    }

                    LineTo(y2, mr);
                    LineTo(right, ms);
                    LineTo(left, ms);
                    CloseFigure();
                    StrokePath();
                    DrawSegment(
                        mcx,
                        x1,
                        mcy,
                        ms,
                        true,
                        true,
                        pBorderSideInfo.FontNameIndex,
                        pBorderSideInfo.Color,
                        0
                    );
                }
                else
                {
                    // Gap: the side is split into two figures leaving an opening from ofstx1 to
                    // ofstx2. Example: left end 10, OffsetY 5000, OffsetX 20000 give ofstx1 15 and
                    // ofstx2 35. The strip drawn afterwards still spans the whole side from mcx to
                    // mcy.
                    MoveTo(y1, mr);
                    var ofstx1 = y1 + lineOffset[TopSide];
                    var ofstx2 = y1 + lineOffset[TopSide] + lineWidth[TopSide];
                    var mcx = y1;
                    var mcy = y2;
                    if (pBorderSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        if (pBorderBackSideInfo != null && pBorderBackSideInfo.Variant == TextStyleKey.KindRight)
                        {
                            mcx -= computedInterval[LeftSide];
                        }

                        if (pBorderBottomSideInfo != null && pBorderBottomSideInfo.Variant == TextStyleKey.KindRight)
                        {
                            mcy += computedInterval[RightSide];
                        }

                        LineTo(mcx, x1);
                        LineTo(ofstx1, x1);
                    }

                    LineTo(ofstx1, mr);
                    LineTo(ofstx1, ms);
                    LineTo(left, ms);
                    CloseFigure();

                    // Only KindRight starts the second figure on the outer edge; otherwise it
                    // starts on the shrunk top line.
                    if (pBorderSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        MoveTo(ofstx2, x1);
                        LineTo(mcy, x1);
                    }
                    else
                    {
                        MoveTo(ofstx2, mr);
                    }

                    LineTo(y2, mr);
                    LineTo(right, ms);
                    LineTo(ofstx2, ms);
                    CloseFigure();
                    StrokePath();
                    DrawSegment(
                        mcx,
                        x1,
                        mcy,
                        ms,
                        true,
                        true,
                        pBorderSideInfo.FontNameIndex,
                        pBorderSideInfo.Color,
                        0
                    );
                }

                PopState();
            }

            // Right side, from pBorderBottomSideInfo: the same construction turned a quarter turn,
            // with y1 the outer edge at x + width plus the half size, yr the shrunk edge and ys
            // the inner edge; this side has no gap branch.
            if (pBorderBottomSideInfo != null)
            {
                PushState();
                var x1 = y;
                var top = bThickerBorder[RightSide] ? x1 + lineInterval[TopSide] - computedInterval[TopSide] : x1;
                var x2 = y + height;
                var bottom = bThickerBorder[BottomSide] ? x2 - lineInterval[BottomSide] + computedInterval[BottomSide] : x2;
                var y1 = x + width + computedInterval[RightSide];
                var yr = y1 - computedInterval[RightSide];
                var ys = y1 - lineInterval[RightSide];
                BeginPath();
                MoveTo(yr, x1);
                var mcx = x1;
                var mcy = x2;
                if (pBorderBottomSideInfo.Variant == TextStyleKey.KindRight)
                {
                    if (pBorderSideInfo != null && pBorderSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        mcx -= computedInterval[TopSide];
                    }

                    if (pBorderFrontSideInfo != null && pBorderFrontSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        mcy += computedInterval[BottomSide];
                    }

                    LineTo(y1, mcx);
                    LineTo(y1, mcy);
                }

                LineTo(yr, x2);
                LineTo(ys, bottom);
                LineTo(ys, top);
                CloseFigure();
                StrokePath();
                DrawSegment(
                    ys,
                    mcx,
                    y1,
                    mcy,
                    false,
                    false,
                    pBorderBottomSideInfo.FontNameIndex,
                    pBorderBottomSideInfo.Color,
                    1
                );
                PopState();
            }

            // Bottom side, from pBorderFrontSideInfo: traced right to left, with y1 the outer edge
            // below the shrunk rectangle and ys the inner edge; corners use the bottom-left and
            // bottom-right flags.
            if (pBorderFrontSideInfo != null)
            {
                PushState();
                var x1 = x;
                var left = bThickerBorder[LeftSide] ? x1 + lineInterval[LeftSide] - computedInterval[LeftSide] : x1;
                var x2 = x + width;
                var right = bThickerBorder[BottomSide] ? x2 - lineInterval[RightSide] + computedInterval[RightSide] : x2;
                var y1 = y + height + computedInterval[BottomSide];
                var yr = y1 - computedInterval[BottomSide];
                var ys = y1 - lineInterval[BottomSide];
                BeginPath();
                MoveTo(x2, yr);
                var mcx = x1;
                var mcy = x2;
                if (pBorderFrontSideInfo.Variant == TextStyleKey.KindRight)
                {
                    if (pBorderBackSideInfo != null && pBorderBackSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        mcx -= computedInterval[LeftSide];
                    }

                    if (pBorderBottomSideInfo != null && pBorderBottomSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        mcy += computedInterval[RightSide];
                    }

                    LineTo(mcy, y1);
                    LineTo(mcx, y1);
                }

                LineTo(x1, yr);
                LineTo(left, ys);
                LineTo(right, ys);
                CloseFigure();
                StrokePath();
                DrawSegment(
                    mcx,
                    ys,
                    mcy,
                    y1,
                    true,
                    false,
                    pBorderFrontSideInfo.FontNameIndex,
                    pBorderFrontSideInfo.Color,
                    2
                );
                PopState();
            }

            // Left side, from pBorderBackSideInfo: traced bottom to top, with x1 the outer edge,
            // xr the shrunk edge and xs the inner edge; corners use the top-left and bottom-left
            // flags.
            if (pBorderBackSideInfo != null)
            {
                PushState();
                var y1 = y;
                var top = bThickerBorder[TopSide] ? y1 + lineInterval[TopSide] - computedInterval[TopSide] : y1;
                var y2 = y1 + height;
                var bottom = bThickerBorder[LeftSide] ? y2 - lineInterval[BottomSide] + computedInterval[BottomSide] : y2;
                var x1 = x - computedInterval[LeftSide];
                var xr = x1 + computedInterval[LeftSide];
                var xs = x1 + lineInterval[LeftSide];
                BeginPath();
                MoveTo(xr, y2);
                var mcx = y1;
                var mcy = y2;
                if (pBorderBackSideInfo.Variant == TextStyleKey.KindRight)
                {
                    if (pBorderSideInfo != null && pBorderSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        mcx -= computedInterval[TopSide];
                    }

                    if (pBorderFrontSideInfo != null && pBorderFrontSideInfo.Variant == TextStyleKey.KindRight)
                    {
                        mcy += computedInterval[BottomSide];
                    }

                    LineTo(x1, mcy);
                    LineTo(x1, mcx);
                }

                LineTo(xr, y1);
                LineTo(xs, top);
                LineTo(xs, bottom);
                CloseFigure();
                StrokePath();
                DrawSegment(
                    x1,
                    mcx,
                    xs,
                    mcy,
                    false,
                    true,
                    pBorderBackSideInfo.FontNameIndex,
                    pBorderBackSideInfo.Color,
                    3
                );
                PopState();
            }
        }
        finally
        {
            OnRectangleEnded(outterRect);
        }
    }

    /// <summary>
    /// Draws a list node's border only when it has height, or both horizontal and vertical spacing.
    /// Example: height 0 with start and end spacing but no outer or secondary spacing draws
    /// nothing.
    /// </summary>
    protected override void BeginNode(CounterNode m)
    {
        var x = m.GetStartSpacing() / 1000f;
        var y = m.GetEndSpacing() / 1000f;
        var left = m.GetOuterSpacing() / 1000f;
        var right = m.GetSecondarySpacing() / 1000f;
        var wThis = x + y;
        var hThis = left + right;
        var h = m.GetHeight() / 1000f;
        if (h != 0f || (hThis != 0f && wThis != 0f))
        {
            float newX = this.currentLeft / 1000f + (m.GetLeadingInset() / 1000f);
            // The top adds the node's level value to the cursor; the box is then raised by the
            // outer spacing so the border surrounds it.
            float newY = (this.topHistory.GetValue() + m.GetLevel()) / 1000f;
            float w = (m.GetWidth() / 1000f);
            this.DrawBorder(m, newX, newY - left, w + wThis, h + hThis);
        }
    }

    /// <summary>
    /// Sums owner offsets and saved top values from pTable's ancestors, stopping at the first
    /// SizeAccumulator or at a PositionedElement5 whose level is 1 to 5; the result stays in layout
    /// units.
    /// </summary>
    protected System.Drawing.Point ComputeOffset(PositionedElement5 pTable)
    {
        int pageLevel = 0;
        System.Drawing.Point nested = System.Drawing.Point.Empty;
        bool b3 = true;
        // Saved top values, indexed by how many ancestors have been climbed.
        int[] wary = topHistory.GetHistory();
        var x = pTable.GetParent();
        while (x != null)
        {
            var y = x as PositionedElement5;
            if (y != null)
            {
                var flag = y.GetLevel();
                // Levels 1 through 5 all end the walk with the offset gathered so far; other
                // levels add their owner's offsets and go on.
                switch (flag)
                {
                    case 2:
                    case 4:
                        return nested;
                    default:
                        if (flag == 5 || flag == 3 || flag == 1)
                        {
                            return nested;
                        }
                        break;
                }
                // b3 drops at the first PositionedElement5 ancestor; from then on each step up
                // adds that depth's saved top to Y.
                if (b3)
                {
                    b3 = false;
                }

                if (y.Owner() != null)
                {
                    nested.X += (int)y.Owner().GetOffsetX();
                    nested.Y += (int)y.Owner().GetOffsetY();
                }
            }
            else if (x is SizeAccumulator)
            {
                return nested;
            }

            x = x.GetParent();
            pageLevel++;
            if (!b3)
            {
                nested.Y += wary[pageLevel];
            }
        }
        return nested;
    }

    /// <summary>
    /// Renders a positioned box and its children. Levels 2 to 5 get their own transform stack and
    /// return early; any other level, 1 included, is laid out in the flow by the code after that
    /// block. Both paths save currentLeft and topHistory on entry and restore them before leaving.
    /// </summary>
    protected override void ProcessBox(
        PositionedElement5 m,
        System.Collections.Generic.List<LayoutBox7>? paragraphList
    )
    {
        var storeleft = this.currentLeft;
        this.topHistory.Save();
        var transtable = m.Owner();
        var outerSpacing = m.GetOuterSpacing();
        var getType = m.GetLevel();
        if (getType == 2 || getType == 4 || getType == 5 || getType == 3)
        {
            // Level 3 renders a separate layer: its transform starts from GetStackTransform, and
            // the stack is restored after the children.
            System.Collections.Generic.Stack<ContentGroup>? stackPath = null;
            if (getType == 3)
            {
                stackPath = CreateStateStack();
                AffineMatrix5 svTransPHeader = GetStackTransform(stackPath);
                // A floating table resets X to 0 and adds the current item's owner offset, so X
                // ends equal to that offset; header or footer content does the same for Y,
                // otherwise Y moves down by the current top.
                if (m.GetProperty(TypeRegistry5.FloatingTable) is { } fFloatingTable)
                {
                    if ((bool)fFloatingTable)
                    {
                        svTransPHeader.SetOffsetX(0.0);
                        svTransPHeader.SetOffsetX(
                            svTransPHeader.GetOffsetX()
                                + currentItem.GetElement().GetOwner().GetOffsetX()
                        );
                    }
                }

                if (m.GetProperty(TypeRegistry5.Slot53) is { } fHeaderFooter && (bool)fHeaderFooter)
                {
                    svTransPHeader.SetOffsetY(0.0);
                    svTransPHeader.SetOffsetY(
                        svTransPHeader.GetOffsetY()
                            + currentItem.GetElement().GetOwner().GetOffsetY()
                    );
                }
                else
                {
                    svTransPHeader.SetOffsetY(svTransPHeader.GetOffsetY() + topHistory.GetValue());
                }

                RenderText(
                    svTransPHeader,
                    System.Drawing.RectangleF.Empty
                );
            }

            int tableLeft;
            int tableTop;
            // Levels 2 and 5 without content are placed from their own values minus the offset of
            // enclosing boxes; the offset is computed unless all four flags are set.
            if ((getType == 2 || getType == 5) && !m.HasContent())
            {
                System.Drawing.Point offset =
                    System.Drawing.Point.Empty;
                if (!m.IsSelected2()
                    || !m.IsFocused2()
                    || !m.IsLocked()
                    || !m.IsHidden2())
                {
                    offset = ComputeOffset(m);
                }

                // The top uses the stored position minus the offset unless the box is both
                // selected and focused, in which case it stays at the current top.
                if (!m.IsSelected2()
                    || !m.IsFocused2())
                {
                    tableTop =
                        m.GetOrder2() - offset.Y;
                }
                else
                {
                    tableTop = topHistory.GetValue();
                }

                // The left uses GetDepth minus the offset unless locked and hidden, in which case
                // it follows the cursor moved by first count minus start spacing. A dirty box
                // ignores all of this and uses GetDepth and GetOrder2 directly.
                if (!m.IsLocked()
                    || !m.IsHidden2())
                {
                    tableLeft =
                        m.GetDepth() - offset.X;
                }
                else
                {
                    tableLeft = currentLeft;
                    tableLeft +=
                        m.GetFirstCount() - m.GetStartSpacing();
                }

                if (m.IsDirty())
                {
                    tableLeft =
                        m.GetDepth();
                    tableTop =
                        m.GetOrder2();
                }
            }
            else
            {
                tableLeft =
                    m.GetDepth();
                tableTop = m.GetOrder2();
            }

            var matrix =
                new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(
                tableLeft,
                tableTop
            );
            var mode =
                m.GetOrder();
            var cbWidth =
                m.GetStartSpacing();
            var cbRight =
                m.GetEndSpacing();
            // For level 3 this check comes after RenderText has already run with the layer
            // transform, but before this box's own translation is applied.
            if (m.GetProperty(MarkerKey) != null)
            {
                throw new System.NotSupportedException();
            }

            // Each of the three translations is applied only when non-identity and is undone by
            // one PopState after the children, in reverse order.
            if (!matrix.IsIdentity)
            {
                this
                    .ApplyMatrix(
                        matrix
                    );
            }

            // Neither locked nor hidden: the width is content plus both side spacings; otherwise
            // the measured size is used.
            float cbWidth2;
            if (!m.IsLocked()
                && !m.IsHidden2())
            {
                cbWidth2 =
                    (m.GetWidth()
                        + cbWidth
                        + cbRight)
                    / 1000f;
            }
            else
            {
                cbWidth2 =
                    m.MeasureSize(
                        false
                    ).Width
                        / 1000f;
            }

            float cbLeft =
                m.
                    GetHeight()
                    / 1000f;
            float cbRight2 =
                (outerSpacing + m.GetSecondarySpacing())
                / 1000f;
            // Frame count 57 suppresses the border here, as it does in ProcessBox's flow path,
            // RenderSpan and ProcessFloat.
            if (m
                    .GetFrameCount() !=
                57)
            {
                // Drawn at 0, 0 because the box translation is already active; the height adds
                // outer and secondary spacing.
                this
                    .DrawBorder(
                        m,
                        0f,
                        0f,
                        cbWidth2,
                        cbLeft
                            + cbRight2
                    );
            }

            if (m.
                IsClipped())
            {
                System.Drawing.RectangleF
                    clipBounds =
                        m.
                            GetBounds();
                this.
                    ClipRect(
                        clipBounds.X / 1000f,
                        clipBounds.Y / 1000f,
                        clipBounds.Width / 1000f,
                        clipBounds.Height / 1000f
                    );
            }

            System.Drawing.Drawing2D.Matrix
                matrix2 =
                    new System.Drawing.Drawing2D.Matrix();
            // Same parity rule as ProcessMargins: order -1 or even shifts by the start spacing,
            // odd by the end spacing; both shift down by the outer spacing.
            if (mode == -1
                || (mode & 1) == 0)
            {
                matrix2.Translate(
                    cbWidth,
                    outerSpacing
                );
            }
            else
            {
                matrix2.Translate(
                    cbRight,
                    outerSpacing
                );
            }

            if (!matrix2.IsIdentity)
            {
                this
                    .ApplyMatrix(
                        matrix2
                    );
            }

            // The owner's own transform is applied last, innermost of the three.
            System.Drawing.Drawing2D.Matrix
                matrix3 = transtable
                    .ToMatrix();
            if (!matrix3.IsIdentity)
            {
                this
                    .ApplyMatrix(
                        matrix3
                    );
            }

            // Children are placed relative to the new origin, so the cursor restarts at 0.
            this.currentLeft = 0;
            topHistory.SetValue(0);
            this
                .ProcessChildren(
                    m,
                    paragraphList
                );
            if (!matrix3.IsIdentity)
            {
                this
                    .PopState();
            }

            if (!matrix2.IsIdentity)
            {
                this
                    .PopState();
            }

            if (!matrix.IsIdentity)
            {
                this
                    .PopState();
            }

            // The level-3 layer is ended and its stack restored only after the three pops above.
            if (m.GetLevel() ==
                    3
                && stackPath
                    != null)
            {
                this
                    .EndRender();
                this
                    .RestoreStateStack(
                        stackPath
                    );
            }

            this.currentLeft =
                storeleft;
            topHistory.Restore();
            return;
        }

        // Flow path for all remaining levels.
        bool bSaveCTM = false;
        if (getType == 1)
        {
            // Level 1 shifts horizontally by PaddingLeft, or minus PaddingTop if that is zero, and
            // vertically by PaddingRight or minus PaddingBottom. Example: PaddingLeft 0 and
            // PaddingTop 300 give a = -300. bSaveCTM pops this shift at the very end.
            int a = 0;
            int num2 = 0;
            if (m.PaddingLeft != 0)
            {
                a = m.PaddingLeft;
            }
            else if (m.PaddingTop != 0)
            {
                a = -m.PaddingTop;
            }

            if (m.PaddingRight != 0)
            {
                num2 = m.PaddingRight;
            }
            else if (m.PaddingBottom != 0)
            {
                num2 = -m.PaddingBottom;
            }

            this
                .ApplyMatrix(
                    new System.Drawing.Drawing2D.Matrix(
                        1f,
                        0f,
                        0f,
                        1f,
                        a,
                        num2
                    )
                );
            bSaveCTM = true;
        }

        // The header extent is added before the frame is drawn, so the frame sits below the
        // header.
        topHistory.SetValue(
            topHistory.GetValue()
                + m.GetHeaderExtent()
        );
        if (m
                .GetFrameCount() !=
            57)
        {
            this
                .DrawItemFrame(
                    m
                );
        }

        this.currentLeft +=
            m.GetFirstCount();
        // The text origin is taken after the header but before the outer spacing is added below,
        // then composed with the owner transform.
        AffineMatrix5 origin =
            new AffineMatrix5(
                pageLeft,
                topHistory.GetValue()
            );
        transtable =
            origin.
                Multiply(
                    transtable
                );
        // Outer spacing moves the top only after the origin above has been built.
        topHistory.SetValue(
            topHistory.GetValue()
                + outerSpacing
        );

        System.Drawing.RectangleF
            rcSkip =
                System.Drawing.RectangleF
                    .Empty;
        if (m
            .IsClipped(
            ))
        {
            // Bounds are captured now but the clip is set only after the children have rendered.
            rcSkip =
                m.
                    GetBounds(
                    );
        }

        this
            .RenderText(
                transtable,
                System.Drawing.RectangleF
                    .
                        Empty
            );
        this.currentLeft = 0;
        this.topHistory.SetValue(0);
        // The pushed 0 is popped back as lftMoved after the children, carrying any value they left
        // on the scope stack.
        this
            .GetScopeStack()
            .Push(0);
        this
            .ProcessChildren(
                m,
                paragraphList
            );

        int lftMoved =
            this.
                GetScopeStack()
                .Pop();
        if (!rcSkip.IsEmpty)
        {
            // The clip uses the box bounds with the width widened by lftMoved.
            this
                .ClipRect(
                    rcSkip.X
                        / 1000f,
                    rcSkip.Y
                        / 1000f,
                    rcSkip.Width
                        / 1000f
                        + lftMoved,
                    rcSkip.Height
                        / 1000f
                );
        }

        // Ends the text pass begun by RenderText above before the cursor is restored.
        this
            .EndRender();
        this.currentLeft =
            storeleft;
        this.topHistory.Restore();
        // After restoring, the cursor moves down by the box's total height so the next sibling
        // starts below it.
        this.topHistory.SetValue(
            this.topHistory.GetValue()
                + m.ComputeTotalHeight()
        );
        if (bSaveCTM)
        {
            this
                .PopState();
        }
    }

    /// <summary>
    /// Renders a span by translating to the cursor plus its depth, order and header extent,
    /// resetting the cursor for its children and popping afterwards. The translations add, e.g.
    /// cursor (1000, 2000), depth 500, order 300 and header 100 give (1500, 2400).
    /// </summary>
    protected override void RenderSpan(ItemLayout mcontainer)
    {
        var storeleft = this.currentLeft;
        this.topHistory.Save();

        var matrix =
            new System.Drawing.Drawing2D.Matrix();
        matrix.Translate(
            this.currentLeft,
            this.topHistory.GetValue()
        );
        matrix.Translate(
            mcontainer
                .GetDepth(),
            mcontainer
                .GetOrder2()
        );

        matrix.Translate(
            0,
            mcontainer
                .GetHeaderExtent()
        );
        if (!matrix.IsIdentity)
        {
            this
                .ApplyMatrix(
                    matrix
                );
        }

        // The frame is drawn after the reset, so DrawItemFrame sees a cursor at 0, 0 inside the
        // translated space.
        this.currentLeft = 0;
        this.topHistory.SetValue(0);
        if (mcontainer
                .GetFrameCount() !=
            57)
        {
            this
                .DrawItemFrame(
                    mcontainer
                );
        }

        var list =
            mcontainer
                .GetChildren(
                );
        // A null child list skips ProcessChildren, but the frame is still drawn.
        if (list != null)
        {
            this
                .ProcessChildren(
                    mcontainer,
                    list
                );
        }

        if (!matrix.IsIdentity)
        {
            this
                .PopState();
        }

        this.currentLeft = storeleft;
        this.topHistory.Restore();
    }

    /// <summary>
    /// Moves the origin to the cursor, lets the base class render the cell from 0, 0, then pops and
    /// restores the cursor.
    /// </summary>
    protected override void ProcessCell(SizeAccumulator pPage)
    {
        var storeleft =
            this.currentLeft;
        this.topHistory.Save();

        var matrix =
            new System.Drawing.Drawing2D.
                Matrix();
        matrix.Translate(
            this.currentLeft,
            this.topHistory.GetValue()
        );
        if (!matrix.IsIdentity)
        {
            this
                .ApplyMatrix(
                    matrix
                );
        }

        this.currentLeft = 0;
        this.topHistory.SetValue(0);

        base
            .ProcessCell(
                pPage
            );
        if (!matrix.IsIdentity)
        {
            this
                .PopState(
                );
        }

        this.currentLeft = storeleft;
        this.topHistory.Restore();
    }

    /// <summary>
    /// Renders a floating block: optional collapse shift, border and clip in drawing units, then
    /// its content from a reset cursor; the pops at the end mirror the clip and collapse steps in
    /// reverse.
    /// </summary>
    protected override void ProcessFloat(LayoutBlock3 m)
    {
        if (m.GetIsCollapsed())
        {
            // Collapsed blocks are shifted by GetTop and GetLeft and popped at the end of the
            // method.
            this
                .ApplyMatrix(
                    new System.Drawing.Drawing2D.Matrix(
                        1f,
                        0f,
                        0f,
                        1f,
                        m.GetTop(),
                        m.GetLeft()
                    )
                );
        }

        m.GetOrder();
        float x =
            (this.currentLeft
                + m.GetLeadingInset())
            / 1000f;
        // The top includes the level value and the header extent on top of the cursor.
        float y =
            (this.topHistory.GetValue()
                + m.
                    GetLevel()
                + m.GetHeaderExtent())
            / 1000f;
        float width =
            m.GetWidth()
                / 1000f;
        float height =
            m.
                GetHeight()
                / 1000f;
        float wThis =
            m.GetStartSpacing()
                / 1000f;
        float hThis =
            m.GetEndSpacing()
                / 1000f;
        float left =
            m.GetOuterSpacing()
                / 1000f;
        float right =
            m.GetSecondarySpacing()
                / 1000f;
        float words = wThis + hThis;
        float wordUs = left + right;
        if (m
                .GetFrameCount() !=
            57)
        {
            this
                .DrawBorder(
                    m,
                    x,
                    y,
                    width
                        + words,
                    height
                        + wordUs
                );
        }

        if (m.IsClipped())
        {
            this
                .BeginPath();
            // The clip starts inside the start and outer spacing and is widened by GetDepth.
            this
                .ClipRect(
                    x + wThis,
                    y + left,
                    width
                        + m.GetDepth() / 1000f,
                    height
                );
        }

        // The origin for RenderText is captured before the cursor is reset.
        var system =
            new AffineMatrix5(
                this.currentLeft,
                this.topHistory.GetValue()
            );
        var storeLeftX =
            this.currentLeft;
        this.currentLeft = 0;
        // The top is saved here and restored after EndRender, independent of any save made by the
        // caller.
        this.topHistory.Save();
        this.topHistory.SetValue(0);
        this
            .RenderText(
                system,
                System.Drawing.RectangleF
                    .
                        Empty
            );
        base
            .ProcessFloat(
                m
            );
        this
            .EndRender();
        // If the content left currentLeft at 0 this restores the saved left exactly; any advance
        // it made is kept on top of it.
        this.currentLeft +=
            storeLeftX;
        this.topHistory.Restore();
        if (m.IsClipped()
        )
        {
            this
                .PopState();
        }

        if (m.GetIsCollapsed())
        {
            this
                .PopState();
        }
    }

    /// <summary>
    /// Draws up to three horizontal lines from x to x plus the node width, for flags one, two and
    /// three, with the colours in Slot34, Slot35 and Slot36. When a flag is set its property must
    /// hold a Color, since .Value on a null result throws.
    /// </summary>
    protected void DrawListMarker(
        ITextProvider pFontRes,
        int index,
        CounterNode m,
        int nCharSpacing,
        int x
    )
    {
        if (m.HasFlagOne() || m.HasFlagTwo() || m.HasFlagThree())
        {
            this
                .PushState();
            // num is a rank from the font resource and num2 a count; a zero count falls back to
            // the index value divided by 1500.
            float num =
                pFontRes
                    .GetRank(
                        index
                    )
                    / 1000f;
            float num2 =
                pFontRes
                    .GetCount(
                        index
                    )
                    / 1000f;
            if (num2
                .CompareTo(
                    0f
                ) ==
                0)
            {
                num2 =
                    pFontRes
                        .GetIndex(
                            index
                        )
                        / 1500f;
            }

            // num3 is minus one sixteenth of num; each line spans from its centre minus num3 to
            // centre plus num3. Example: num 0.8 gives num3 -0.05.
            float num3 =
                num
                    / -8f
                    / 2f;
            float x2 =
                (x
                    + m.GetWidth())
                / 1000f;
            if (m
                    .HasFlagOne(
                    ))
            {
                System.Drawing.Color
                    sad =
                        (m.
                            GetProperty(
                                TypeRegistry5
                                    .
                                        Slot34
                            )
                            as Nullable<
                                System.Drawing.Color
                            >)
                        .Value;
                // First line centre: nCharSpacing minus half of num.
                float num4 =
                    nCharSpacing
                        - num
                            / 2f;
                this.
                    DrawSegment(
                        x
                            / 1000f,
                        (num4
                            - num3)
                            / 1000f,
                        x2,
                        (num4
                            + num3)
                            / 1000f,
                        true,
                        true,
                        133,
                        sad,
                        0
                    );
            }

            if (m
                    .HasFlagTwo(
                    ))
            {
                System.Drawing.Color
                    clr =
                        (m.
                            GetProperty(
                                TypeRegistry5
                                    .
                                        Slot35
                            )
                            as Nullable<
                                System.Drawing.Color
                            >)
                        .Value;
                // Second line centre: nCharSpacing minus 1.1 times num2.
                float num5 =
                    nCharSpacing
                        - 1.1f
                            * num2;
                this.
                    DrawSegment(
                        x
                            / 1000f,
                        (num5
                            - num3)
                            / 1000f,
                        x2,
                        (num5
                            + num3)
                            / 1000f,
                        true,
                        true,
                        133,
                        clr,
                        0
                    );
            }

            if (m
                    .HasFlagThree(
                    ))
            {
                System.Drawing.Color
                    clr2 =
                        (m.
                            GetProperty(
                                TypeRegistry5
                                    .
                                        Slot36
                            )
                            as Nullable<
                                System.Drawing.Color
                            >)
                        .Value;
                // Third line centre: nCharSpacing minus 0.45 times num2.
                float num6 =
                    nCharSpacing
                        - 0.45f
                            * num2;
                this.
                    DrawSegment(
                        x
                            / 1000f,
                        (num6
                            - num3)
                            / 1000f,
                        x2,
                        (num6
                            + num3)
                            / 1000f,
                        true,
                        true,
                        133,
                        clr2,
                        0
                    );
            }
        }
    }

    /// <summary>
    /// Passes null attributes to the abstract DrawText.
    /// </summary>
    protected void DrawText(
        string text,
        System.Drawing.RectangleF r,
        bool centerVertical,
        float xDiff
    )
    {
        this
            .DrawText(
                text,
                r,
                null,
                centerVertical,
                xDiff
            );
    }

    /// <summary>
    /// Pushes state and hands the shape's document, path, target rectangle and properties to
    /// WriteExport.
    /// </summary>
    public override void DrawShape(
        XmlDocumentHolder drawElem,
        System.Drawing.RectangleF r
    )
    {
        this
            .PushState();
        var document =
            drawElem
                .GetDocument();
        string path =
            drawElem
                .GetPath();
        this
            .WriteExport(
                document,
                path,
                r,
                drawElem
                    .GetProperties()
            );
    }

    /// <summary>
    /// Every transform in this class goes through here: BeginPath first, then the matrix after
    /// ScaleDown; callers undo it with PopState.
    /// </summary>
    protected void ApplyMatrix(
        System.Drawing.Drawing2D.Matrix m
    )
    {
        this
            .BeginPath();
        this
            .SetTransform(
                this
                    .ScaleDown(
                        m
                    )
            );
    }
}
