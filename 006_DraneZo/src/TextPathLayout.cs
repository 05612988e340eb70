/*
 * Lays out outline geometry for each glyph in a run of text and caches what it derives for each
 * glyph index. The constructor sizes the per-glyph arrays from the GlyphLayout's length. The
 * getters build outlines and metrics lazily on first request, reading each glyph's character from
 * the TextBuffer3 and looking it up through GlyphCache3. SetGlyphOrigin, SetGlyphTransform and
 * SetGlyphVisible clear that glyph's cached entries and reset the combined path and all three
 * bounds. ComputeAdjustedPaths is the shared step behind ComputeBounds and GetGlyphPath: it works
 * through the visible glyphs, measures the whole run, and pads some glyphs to fill a full row or
 * column.
 */
using System;
using D = System.Drawing.Drawing2D;

internal sealed class TextPathLayout : IGlyphSource
{
    private GlyphLayout glyphLayout;
    private GlyphCache3 glyphCache;
    /// <summary>
    /// These per-glyph caches are indexed by glyph and sized to the layout length; null means the
    /// entry has not been built yet or a setter has cleared it.
    /// </summary>
    private D.GraphicsPath[] glyphOutlines;
    private D.GraphicsPath[] selectionPaths;
    private bool[] glyphVisible;
    private LayoutNode4[] glyphMetrics;
    private D.GraphicsPath combinedPath;
    private System.Drawing.RectangleF visualBounds;
    private System.Drawing.RectangleF logicalBounds;
    private System.Drawing.RectangleF layoutBounds;
    private float scale;
    private float ascent;
    private float startOffset;
    private DocumentState3 lastState;
    private static readonly bool defaultFlag;
    private TextBuffer3 textBuffer;
    /// <summary>
    /// Starts empty in the constructor. Any index it does not cover makes the lookups use position
    /// (0,0) and an advance of 0.
    /// </summary>
    private System.Drawing.PointF[] glyphPositions;
    /// <summary>
    /// Holds one more entry than there are glyphs, so index GetLength() can store the end point
    /// after the last glyph.
    /// </summary>
    private System.Drawing.PointF[] glyphOrigins;
    private D.Matrix[] glyphTransforms;
    private D.GraphicsPath[] adjustedPaths;

    public TextPathLayout(GlyphLayout layout, GlyphCache3 cache, float scaleFactor, TextBuffer3 buffer)
    {
        glyphLayout = layout;
        glyphCache = cache;
        scale = scaleFactor;
        textBuffer = buffer;

        ShapeParameters parameters = new ShapeParameters();
        // Ascent and start offset are read once here and feed every glyph's metrics and the box
        // top in ComputeAdjustedPaths.
        ascent = parameters.GetAscent();
        startOffset = parameters.GetStart();

        combinedPath = null;

        int count = layout.GetLength();
        glyphOrigins = new System.Drawing.PointF[count + 1];

        glyphTransforms = new D.Matrix[count];
        glyphOutlines = new D.GraphicsPath[count];
        selectionPaths = new D.GraphicsPath[count];
        adjustedPaths = new D.GraphicsPath[count];
        glyphVisible = new bool[count];
        glyphMetrics = new LayoutNode4[count];
        visualBounds = new System.Drawing.RectangleF();
        logicalBounds = new System.Drawing.RectangleF();
        layoutBounds = new System.Drawing.RectangleF();
        // Every glyph starts visible, so GetCombinedPath and ComputeAdjustedPaths include all
        // glyphs until SetGlyphVisible hides one.
        for (int i = 0; i < count; i++)
        {
            glyphVisible[i] = true;
        }
        glyphPositions = new System.Drawing.PointF[0];
    }

    /// <summary>
    /// defaultFlag is assigned only here, so IsDefaultFlagSet always returns false.
    /// </summary>
    static TextPathLayout()
    {
        defaultFlag = false;
    }

    public IMeasurable3 GetOwner()
    {
        return this.glyphCache;
    }

    public CultureSettings GetOutlineOptions()
    {
        return this.glyphLayout.GetOutlineOptions();
    }

    public int GetCharacterIndex(int index)
    {
        return this.glyphLayout.GetCharacterIndex(index);
    }

    public int[] GetGlyphCodes(int start, int count, int[] codes)
    {
        return this.glyphLayout.GetGlyphCodes(start, count, codes);
    }

    /// <summary>
    /// Builds the glyph's metrics on first request and caches them until a setter clears this
    /// index.
    /// </summary>
    public LayoutNode4 GetGlyphMetrics(int index)
    {
        if (glyphMetrics[index] != null)
        {
            return glyphMetrics[index];
        }

        float advance;
        System.Drawing.PointF position = new System.Drawing.PointF();
        if (glyphPositions.Length > index)
        {
            position = glyphPositions[index];
        }

        // CharAt receives the buffer's current index plus the glyph index; with current index 5,
        // glyph 2 reads position 7.
        char ch = textBuffer.CharAt(textBuffer.GetCurrentIndex() + index);
        textBuffer.SetCurrentIndex(textBuffer.GetCurrentIndex());

        GlyphCache3.GetCachedGlyph(glyphCache, ch, glyphLayout, index, position);

        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF();

        bounds = new System.Drawing.RectangleF(bounds.X * scale, bounds.Y * scale, bounds.Width * scale, bounds.Height * scale);
        
        advance = 0;
        // The advance is the x distance from this glyph's position to the next one. Positions at x
        // 4 and 10 give 6, which is stored as 6 times scale.
        if (glyphPositions.Length > index)
        {
            advance = (float)(glyphPositions[index + 1].X - glyphPositions[index].X);
        }

        glyphMetrics[index] = new LayoutNode4
        (
            true,
            advance * scale,
            ascent + startOffset,
            bounds,
            LayoutNode4.DefaultBaseline
        );

        return glyphMetrics[index];
    }

    /// <summary>
    /// Builds and caches the outline for one glyph, and the cache holds until SetGlyphOrigin,
    /// SetGlyphTransform or SetGlyphVisible clears it.
    /// </summary>
    public D.GraphicsPath GetGlyphOutline(int index)
    {
        if (glyphOutlines[index] == null)
        {
            System.Drawing.PointF position = new System.Drawing.PointF();
            if (glyphPositions.Length > index)
            {
                position = glyphPositions[index];
            }

            char ch = textBuffer.CharAt(textBuffer.GetCurrentIndex() + index);
            textBuffer.SetCurrentIndex(textBuffer.GetCurrentIndex());

            GlyphCache3.GetCachedGlyph(glyphCache, ch, glyphLayout, index, position);

            D.GraphicsPath path = new D.GraphicsPath();
            D.Matrix matrix = new D.Matrix();
            // A glyph with no transform set gets an identity matrix, so only the uniform scale
            // applies to it.
            D.Matrix transform = GetGlyphTransform(index);
            if (transform != null)
            {
                matrix = transform;
            }

            matrix.Scale(scale, scale);

            path.Transform(matrix);
            glyphOutlines[index] = path;
        }

        return glyphOutlines[index];
    }

    internal static bool IsDefaultFlagSet()
    {
        return defaultFlag;
    }

    public System.Drawing.RectangleF GetGlyphBounds(int index)
    {
        // Goes through GetGlyphPath, so asking for bounds may run ComputeAdjustedPaths. Hidden
        // glyphs yield the bounds of an empty path.
        return this.GetGlyphPath(index).GetBounds();
    }

    public System.Drawing.PointF GetGlyphOrigin(int index)
    {
        return this.glyphOrigins[index];
    }

    /// <summary>
    /// Writes x,y pairs for count glyphs starting at start. With start 2 and count 3, slots 0 to 5
    /// hold the origins of glyphs 2, 3 and 4. A supplied array needs at least 2 * count entries,
    /// and start + count may reach GetLength() because of the extra end origin.
    /// </summary>
    public float[] GetGlyphCoordinates(int start, int count, float[] coordinates)
    {
        if (coordinates == null)
        {
            coordinates = new float[count * 2];
        }

        for (int i = start; i < start + count; i++)
        {
            System.Drawing.PointF origin = this.GetGlyphOrigin(i);
            coordinates[(i - start) * 2] = (float)origin.X;
            coordinates[(i - start) * 2 + 1] = (float)origin.Y;
        }

        return coordinates;
    }

    public D.Matrix GetGlyphTransform(int index)
    {
        return this.glyphTransforms[index];
    }

    public D.GraphicsPath GetSelectionPath(int index)
    {
        if (selectionPaths[index] == null)
        {
            System.Drawing.PointF position = new System.Drawing.PointF();
            if (glyphPositions.Length > index)
            {
                position = glyphPositions[index];
            }

            char ch = textBuffer.CharAt(textBuffer.GetCurrentIndex() + index);
            textBuffer.SetCurrentIndex(textBuffer.GetCurrentIndex());

            GlyphCache3.GetCachedGlyph(glyphCache, ch, glyphLayout, index, position);

            D.Matrix matrix = new D.Matrix();
            D.Matrix transform = GetGlyphTransform(index);
            if (transform != null)
            {
                matrix = transform;
            }

            matrix.Scale(scale, scale);

            if (selectionPaths[index] != null)
            {
                selectionPaths[index].Transform(matrix);
            }
        }

        return selectionPaths[index];
    }

    public int GetLength()
    {
        return this.glyphLayout.GetLength();
    }

    public D.GraphicsPath GetCombinedPath()
    {
        // Built once and then reused, so every later call returns the same object.
        if (combinedPath != null)
        {
            return combinedPath;
        }

        combinedPath = new D.GraphicsPath();

        for (int i = 0; i < GetLength(); i++)
        {
            // Hidden glyphs are left out, and AddPath with connect false keeps each glyph's
            // figures separate from the previous glyph's.
            if (glyphVisible[i])
            {
                D.GraphicsPath outline = GetGlyphOutline(i);
                combinedPath.AddPath(outline, false);
            }
        }

        return combinedPath;
    }

    /// <summary>
    /// Transforms the cached combined path itself rather than a new one. The offset stays on what
    /// GetCombinedPath returns, and repeated calls add up: two calls with (3, 0) shift it by 6.
    /// </summary>
    public D.GraphicsPath GetTranslatedPath(float offsetX, float offsetY)
    {
        D.Matrix matrix = new D.Matrix();

        D.GraphicsPath path = GetCombinedPath();

        matrix.Translate(offsetX, offsetY);

        path.Transform(matrix);

        matrix.Dispose();

        return path;
    }

    public System.Drawing.RectangleF ComputeVisualBounds()
    {
        // Computed only while visualBounds is empty; each setter resets it to empty.
        if (visualBounds.IsEmpty)
        {
            D.GraphicsPath path = new D.GraphicsPath();
            visualBounds = path.GetBounds();
        }
        return visualBounds;
    }

    /// <summary>
    /// Index GetLength() is the end origin, so it updates only glyphOrigins, because the per-glyph
    /// caches have just GetLength() entries. Any other index also drops that glyph's cached
    /// outline, selection path, adjusted path and metrics.
    /// </summary>
    public void SetGlyphOrigin(int index, System.Drawing.PointF origin)
    {
        glyphOrigins[index].X = (float)origin.X;
        glyphOrigins[index].Y = (float)origin.Y;

        combinedPath = new D.GraphicsPath();
        visualBounds = new System.Drawing.RectangleF();
        logicalBounds = new System.Drawing.RectangleF();
        layoutBounds = new System.Drawing.RectangleF();

        if (index != GetLength())
        {
            selectionPaths[index] = null;
            adjustedPaths[index] = null;
            glyphOutlines[index] = null;
            glyphMetrics[index] = null;
        }
    }

    /// <summary>
    /// Stores the matrix object as given, then drops the same per-glyph caches as SetGlyphOrigin,
    /// along with the shared path and bounds.
    /// </summary>
    public void SetGlyphTransform(int index, D.Matrix transform)
    {
        glyphTransforms[index] = transform;

        combinedPath = new D.GraphicsPath();
        visualBounds = new System.Drawing.RectangleF();

        selectionPaths[index] = null;
        adjustedPaths[index] = null;
        glyphOutlines[index] = null;
        glyphMetrics[index] = null;

        logicalBounds = new System.Drawing.RectangleF();
        layoutBounds = new System.Drawing.RectangleF();
    }

    public void SetGlyphVisible(int index, bool visible)
    {
        // Returning early when nothing changes keeps the existing caches and bounds.
        if (visible == glyphVisible[index]) return;
        glyphVisible[index] = visible;

        combinedPath = new D.GraphicsPath();
        visualBounds = new System.Drawing.RectangleF();

        selectionPaths[index] = null;
        adjustedPaths[index] = null;
        glyphOutlines[index] = null;
        glyphMetrics[index] = null;

        logicalBounds = new System.Drawing.RectangleF();
        layoutBounds = new System.Drawing.RectangleF();
    }

    /// <summary>
    /// Rebuilds logicalBounds and adjustedPaths together. The first pass goes through the glyphs
    /// and the second joins their paths to measure the run. The third pads glyphs whose hasExtent
    /// is false so they fill the run's full height or width. At the end all GetLength() entries of
    /// adjustedPaths are overwritten, with null for hidden glyphs.
    /// </summary>
    private void ComputeAdjustedPaths()
    {
        D.GraphicsPath[] paths = new D.GraphicsPath[GetLength()];
        int glyph, column, row;
        bool[] hasExtent = new bool[GetLength()];

        D.Matrix matrix;
        float cellWidth, cellHeight;

        int pathIndex;
        float maxWidth = -1;
        float maxHeight = -1;

        float cellLeft, gapX, shiftX, cellTop, gapY, shiftY;

        D.Matrix transform;

        D.GraphicsPath combined;

        float heightDx, widthDy, heightDy;
        System.Drawing.PointF origin = new System.Drawing.PointF();
        System.Drawing.PointF widthCorner = new System.Drawing.PointF();
        System.Drawing.PointF heightCorner = new System.Drawing.PointF();
        System.Drawing.PointF mappedOrigin = new System.Drawing.PointF();
        System.Drawing.PointF mappedWidthCorner = new System.Drawing.PointF();
        System.Drawing.PointF mappedHeightCorner = new System.Drawing.PointF();
        System.Drawing.RectangleF glyphBounds, cellBounds, nextBounds, rowBounds, nextRowBounds;
        for (glyph = 0; glyph < GetLength(); glyph++)
        {
            // Hidden glyphs keep a null path, so they drop out of the combined bounds and the
            // padding passes.
            if (!glyphVisible[glyph])
            {
                paths[glyph] = null;
                continue;
            }

            transform = GetGlyphTransform(glyph);

            LayoutNode4 metrics = GetGlyphMetrics(glyph);

            float top = -ascent / scale;

            // GetGlyphMetrics multiplied the advance by scale; dividing here returns it to
            // unscaled units before the matrix below scales again.
            float advance = metrics.Advance / scale;

            float height = metrics.Height / scale;

            System.Drawing.RectangleF box = new System.Drawing.RectangleF(0f, top, advance, height);

            // A box with no width and no height is skipped: its path stays null, and its flag
            // copies the previous glyph's, or is true for glyph 0.
            if (box.Width <= 0 && box.Height <= 0)
            {
                if (glyph > 0)
                {
                    hasExtent[glyph] = hasExtent[glyph - 1];
                }
                else
                {
                    hasExtent[glyph] = true;
                }
                continue;
            }

            origin = new System.Drawing.PointF(box.X, box.Y);
            widthCorner = new System.Drawing.PointF(box.Width, box.Y);
            heightCorner = new System.Drawing.PointF(box.X, box.Height);

            GetGlyphOrigin(glyph);

            matrix = new D.Matrix();
            if (transform != null)
            {
                matrix = transform;
            }

            matrix.Scale(scale, scale);
            paths[glyph].Transform(matrix);

            matrix.TransformPoints(new System.Drawing.PointF[] { origin, mappedOrigin });
            matrix.TransformPoints(new System.Drawing.PointF[] { widthCorner, mappedWidthCorner });
            matrix.TransformPoints(new System.Drawing.PointF[] { heightCorner, mappedHeightCorner });

            float widthDx = mappedOrigin.X - mappedWidthCorner.X;

            heightDx = mappedOrigin.X - mappedHeightCorner.X;
            widthDy = mappedOrigin.Y - mappedWidthCorner.Y;
            heightDy = mappedOrigin.Y - mappedHeightCorner.Y;

            // hasExtent is cleared when widthDx and heightDy are both within 0.001 of zero, or
            // when heightDx and widthDy are; any other combination sets it.
            if ((Math.Abs(widthDx) < 0.001 && Math.Abs(heightDy) < 0.001)
                || (Math.Abs(heightDx) < 0.001 && Math.Abs(widthDy) < 0.001))
            {
                hasExtent[glyph] = false;
            }
            else
            {
                hasExtent[glyph] = true;
            }

            glyphBounds = paths[glyph].GetBounds();
            // The largest single-glyph width and height start at -1 and serve as yardsticks for
            // deciding the run's direction below.
            if (glyphBounds.Width > maxWidth)
            {
                maxWidth = glyphBounds.Width;
            }

            if (glyphBounds.Height > maxHeight)
            {
                maxHeight = glyphBounds.Height;
            }
        }

        combined = new D.GraphicsPath();
        for (pathIndex = 0; pathIndex < GetLength(); pathIndex++)
        {
            if (paths[pathIndex] != null)
            {
                combined.AddPath(paths[pathIndex], false);
            }
        }

        logicalBounds = combined.GetBounds();

        // A combined height under 1.5 times the tallest glyph means a horizontal run. For example,
        // a tallest glyph of 20 and a combined height of 25, which is below 30, pads by column.
        // Otherwise, a combined width under 1.5 times the widest glyph pads by row. If neither
        // holds, no padding is added.
        if (logicalBounds.Height < maxHeight * 1.5)
        {
            for (column = 0; column < GetLength(); column++)
            {
                if (!hasExtent[column] && paths[column] != null)
                {
                    cellBounds = paths[column].GetBounds();
                    cellLeft = cellBounds.X;
                    cellWidth = cellBounds.Width;

                    if (column < GetLength() - 1 && paths[column + 1] != null)
                    {
                        nextBounds = paths[column + 1].GetBounds();

                        if (nextBounds.X > cellLeft)
                        {
                            gapX = nextBounds.X - cellLeft;
                            // Only a gap between 85 and 115 percent of the cell width counts as an
                            // adjacent neighbour. A width of 10 and a gap of 11 give shiftX 0.5
                            // and a cell width of 10.5.
                            if (gapX < cellWidth * 1.15 && gapX > cellWidth * 0.85)
                            {
                                shiftX = (gapX - cellWidth) * 0.5f;
                                cellWidth += shiftX;
                                nextBounds.X = (float)(nextBounds.X - shiftX);
                                nextBounds.Width = (float)(nextBounds.Width + shiftX);
                            }
                        }
                    }
                    // The added rectangle spans the full height of the combined bounds, so the
                    // glyph's path covers the whole line.
                    paths[column].AddRectangle(new System.Drawing.RectangleF((float)cellLeft, (float)logicalBounds.Y, (float)cellWidth, (float)logicalBounds.Height));
                }
            }
        }
        else if (logicalBounds.Width < maxWidth * 1.5)
        {
            for (row = 0; row < GetLength(); row++)
            {
                if (!hasExtent[row] && paths[row] != null)
                {
                    rowBounds = paths[row].GetBounds();
                    cellTop = rowBounds.Y;
                    cellHeight = rowBounds.Height;

                    if (row < GetLength() - 1 && paths[row + 1] != null)
                    {
                        nextRowBounds = paths[row + 1].GetBounds();
                        if (nextRowBounds.Y > cellTop)
                        {
                            gapY = nextRowBounds.Y - cellTop;
                            // This is the same test on the y axis: a height of 10 and a gap of 9
                            // give shiftY -0.5 and a cell height of 9.5.
                            if (gapY < cellHeight * 1.15 && gapY > cellHeight * 0.85)
                            {
                                shiftY = (gapY - cellHeight) * 0.5f;
                                cellHeight += shiftY;
                                nextRowBounds.Y = (float)(nextRowBounds.Y - shiftY);
                                nextRowBounds.Height = (float)(nextRowBounds.Height + shiftY);
                            }
                        }
                    }
                    paths[row].AddRectangle(new System.Drawing.RectangleF((float)logicalBounds.X, (float)cellTop, (float)logicalBounds.Width, (float)cellHeight));
                }
            }
        }
        Array.Copy(paths, 0, adjustedPaths, 0, GetLength());
    }

    public System.Drawing.RectangleF ComputeBounds()
    {
        // logicalBounds is empty after construction and after any setter, which triggers a full
        // ComputeAdjustedPaths.
        if (logicalBounds.IsEmpty)
        {
            this.ComputeAdjustedPaths();
        }

        return logicalBounds;
    }

    public bool HasGlyph(int index)
    {
        return this.glyphVisible[index];
    }

    public System.Drawing.RectangleF ComputeLayoutBounds(TextBuffer3 buffer)
    {
        // The DocumentState3 is read as a buffer attribute after PeekPrevious, under a key from
        // StringDecoder2.
        buffer.PeekPrevious();
        DocumentState3 state = (DocumentState3)buffer.GetAttribute(StringDecoder2.GetString(1579632230));

        // When the state is equivalent to the last one seen, the cached layoutBounds is returned
        // without recomputing.
        if (DocumentState3.AreEquivalent(state, lastState))
        {
            return layoutBounds;
        }

        // A null or disabled state returns an empty rectangle and leaves lastState and
        // layoutBounds untouched.
        if (state == null)
        {
            return new System.Drawing.RectangleF();
        }

        if (!state.IsEnabled)
        {
            return new System.Drawing.RectangleF();
        }

        lastState = new DocumentState3(state);

        D.GraphicsPath path = null;
        // Bounds come from the combined path only when the state carries a Path; otherwise
        // layoutBounds keeps its previous value.
        if (state.Path != null)
        {
            path = combinedPath;
            layoutBounds = path.GetBounds();
        }

        string token = state.Token;
        string url = state.Url;
        if (token != null && url != null)
        {
            if (path == null)
            {
                path = combinedPath;
            }
        }

        if (layoutBounds.IsEmpty)
        {
            return new System.Drawing.RectangleF();
        }

        if (layoutBounds.Width == 0 || layoutBounds.Height == 0)
        {
            layoutBounds = new System.Drawing.RectangleF();
        }

        return layoutBounds;
    }

    public D.GraphicsPath GetGlyphPath(int index)
    {
        // A visible glyph with no adjusted path triggers a rebuild of all adjusted paths and of
        // logicalBounds.
        if (adjustedPaths[index] == null && glyphVisible[index])
        {
            this.ComputeAdjustedPaths();
        }

        if (adjustedPaths[index] != null)
        {
            return adjustedPaths[index];
        }

        // A hidden glyph, or one still without a path, gets a new empty path, so callers never
        // receive null.
        return new D.GraphicsPath();
    }
}
