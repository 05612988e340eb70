/*
 * Joins several glyph sources end to end into one glyph index space, so that a caller can address
 * every glyph by a single position. The constructor records where each child starts and how many
 * positions it covers. Every per-glyph call then goes through FindChildIndex and is passed to the
 * owning child with the index made local. The range copies GetGlyphCodes and GetGlyphCoordinates
 * walk across child boundaries, filling one result array. The whole-shape calls (bounds and paths)
 * loop over all children and merge their results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Nothing in the shown code changes children, childLengths or childOffsets after construction, so
/// all lookups rely on the values set in the constructor.
/// </summary>
internal sealed class CompositePath : IGlyphSource
{
    internal int totalLength;
    internal IGlyphSource[] children;
    internal int[] childLengths;
    internal int[] childOffsets;

    public CompositePath(IList<IGlyphSource> sources)
    {
        int count = sources.Count;
        children = new IGlyphSource[count];
        childLengths = new int[count];
        childOffsets = new int[count];
        int index = 0;
        foreach (IGlyphSource source in sources)
        {
            // childOffsets[i] is the sum of the lengths before child i. For lengths 3 and 5, the
            // offsets are 0 and 3 and totalLength is 8.
            childOffsets[index] = totalLength;
            children[index] = source;
            childLengths[index] = source.GetLength();
            totalLength += childLengths[index];
            index++;
        }
        // With no sources, nothing is stored. FindChildIndex then maps index 0 to children.Length
        // - 1, which is -1, so every lookup misses.
        if (index <= 0)
        {
            return;
        }
        // The last child gets one extra position but totalLength does not, so the end position is
        // owned by it. With lengths 3 and 5, childLengths becomes 3 and 6, and index 8 resolves to
        // child 1 at local index 5.
        childLengths[index - 1]++;
    }

    public int GetLength()
    {
        return totalLength;
    }

    /// <summary>
    /// Each per-glyph method follows this pattern. When no child is found, it returns a neutral
    /// value: -1 here, an empty path, a default point or a new Matrix, and the setters do nothing.
    /// </summary>
    public int GetCharacterIndex(int index)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            return children[child].GetCharacterIndex(index - childOffsets[child]);
        }
        return -1;
    }

    public GraphicsPath GetGlyphPath(int index)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            return children[child].GetGlyphPath(index - childOffsets[child]);
        }
        return new GraphicsPath();
    }

    public GraphicsPath GetGlyphOutline(int index)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            return children[child].GetGlyphOutline(index - childOffsets[child]);
        }
        return new GraphicsPath();
    }

    public RectangleF GetGlyphBounds(int index)
    {
        // Bounds come from the glyph path, so an index that finds no child gives the bounds of an
        // empty path.
        return GetGlyphPath(index).GetBounds();
    }

    public PointF GetGlyphOrigin(int index)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            return children[child].GetGlyphOrigin(index - childOffsets[child]);
        }
        return default(PointF);
    }

    public Matrix GetGlyphTransform(int index)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            return children[child].GetGlyphTransform(index - childOffsets[child]);
        }
        return new Matrix();
    }

    public GraphicsPath GetSelectionPath(int index)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            return children[child].GetSelectionPath(index - childOffsets[child]);
        }
        return new GraphicsPath();
    }

    public void SetGlyphOrigin(int index, PointF origin)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            children[child].SetGlyphOrigin(index - childOffsets[child], origin);
        }
    }

    public void SetGlyphTransform(int index, Matrix transform)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            children[child].SetGlyphTransform(index - childOffsets[child], transform);
        }
    }

    public void SetGlyphVisible(int index, bool visible)
    {
        int child = FindChildIndex(index);
        if (child >= 0)
        {
            children[child].SetGlyphVisible(index - childOffsets[child], visible);
        }
    }

    public bool HasGlyph(int index)
    {
        int child = FindChildIndex(index);
        // Short-circuits, so a miss returns false without calling any child.
        return child >= 0 && children[child].HasGlyph(index - childOffsets[child]);
    }

    /// <summary>
    /// A null result is replaced by a new array of count entries. If start finds no child, the
    /// array is returned without any writes.
    /// </summary>
    public int[] GetGlyphCodes(int start, int count, int[] result)
    {
        int[] codes = result;
        if (codes == null)
        {
            codes = new int[count];
        }
        int[] buffer = null;
        int child = FindChildIndex(start);
        int offset = 0;
        if (child >= 0)
        {
            offset = start - childOffsets[child];
        }
        int written = 0;
        if (child >= 0)
        {
            while (count != 0)
            {
                int take = count;
                // The request is clipped at the child's end. Example with lengths 3 and 5: start 2
                // and count 4 take 1 glyph from child 0, then 3 from child 1 at local 0, landing
                // at positions 0 to 3.
                if (offset + take > childLengths[child])
                {
                    take = childLengths[child] - offset;
                }
                IGlyphSource source = children[child];
                // The first child writes straight into the result. Later children write into a
                // scratch buffer that is copied in at position written. The buffer is only
                // replaced when a larger take is needed.
                if (written == 0)
                {
                    source.GetGlyphCodes(offset, take, codes);
                }
                else
                {
                    if (buffer == null || buffer.Length < take)
                    {
                        buffer = new int[take];
                    }
                    source.GetGlyphCodes(offset, take, buffer);
                    Array.Copy(buffer, 0, codes, written, take);
                }
                offset = 0;
                // The loop advances child with no bound of its own, so start + count must lie
                // within the children's lengths.
                child++;
                count -= take;
                written += take;
            }
        }
        return codes;
    }

    /// <summary>
    /// Works like GetGlyphCodes but with two floats per glyph. Allocation, buffer sizes and the
    /// write position all use take * 2.
    /// </summary>
    public float[] GetGlyphCoordinates(int start, int count, float[] result)
    {
        float[] coordinates = result;
        if (coordinates == null)
        {
            coordinates = new float[count * 2];
        }
        float[] buffer = null;
        int child = FindChildIndex(start);
        int offset = 0;
        if (child >= 0)
        {
            offset = start - childOffsets[child];
        }
        int written = 0;
        if (child >= 0)
        {
            while (count != 0)
            {
                int take = count;
                if (offset + take > childLengths[child])
                {
                    take = childLengths[child] - offset;
                }
                IGlyphSource source = children[child];
                if (written == 0)
                {
                    source.GetGlyphCoordinates(offset, take, coordinates);
                }
                else
                {
                    if (buffer == null || buffer.Length < take * 2)
                    {
                        buffer = new float[take * 2];
                    }
                    source.GetGlyphCoordinates(offset, take, buffer);
                    Array.Copy(buffer, 0, coordinates, written, take * 2);
                }
                offset = 0;
                child++;
                count -= take;
                written += take * 2;
            }
        }
        return coordinates;
    }

    /// <summary>
    /// The first child's bounds are used as they are. Each later child's bounds are joined to them
    /// as a union of the rectangles.
    /// </summary>
    public RectangleF ComputeBounds()
    {
        RectangleF bounds = default(RectangleF);
        for (int i = 0; i < children.Length; i++)
        {
            RectangleF childBounds = children[i].ComputeBounds();
            // RectangleF.IsEmpty is true when width or height is not positive. Any degenerate
            // running result is therefore replaced by the next child's bounds instead of being
            // joined with it.
            if (bounds.IsEmpty)
            {
                bounds = childBounds;
            }
            else
            {
                bounds = RectangleF.Union(bounds, childBounds);
            }
        }
        return bounds;
    }

    public GraphicsPath GetCombinedPath()
    {
        GraphicsPath path = new GraphicsPath();
        for (int i = 0; i < children.Length; i++)
        {
            GraphicsPath childPath = children[i].GetCombinedPath();
            // Passing false keeps each child's figures separate instead of connecting them to the
            // previous figure.
            path.AddPath(childPath, false);
        }
        return path;
    }

    public GraphicsPath GetTranslatedPath(float dx, float dy)
    {
        // The merged path is built fresh, so the translation never touches a child's own path. The
        // matrix is disposed once it has been applied.
        GraphicsPath path = GetCombinedPath();
        Matrix translation = new Matrix();
        translation.Translate(dx, dy);
        path.Transform(translation);
        translation.Dispose();
        return path;
    }

    public RectangleF ComputeLayoutBounds(TextBuffer3 buffer)
    {
        RectangleF bounds = default(RectangleF);
        // The passed buffer is only reset. Each child measures into its own new TextBuffer3.
        buffer.Reset();
        for (int i = 0; i < children.Length; i++)
        {
            children[i].GetLength();
            RectangleF childBounds = children[i].ComputeLayoutBounds(new TextBuffer3());
            // Unlike ComputeBounds, the running rectangle is only replaced when both height and
            // width are not positive. A rectangle with just one positive side is joined by union.
            if (bounds.Height <= 0f)
            {
                if (bounds.Width <= 0f)
                {
                    bounds = childBounds;
                    continue;
                }
            }
            bounds = RectangleF.Union(bounds, childBounds);
        }
        return bounds;
    }

    public RectangleF ComputeVisualBounds()
    {
        RectangleF bounds = default(RectangleF);
        for (int i = 0; i < children.Length; i++)
        {
            RectangleF childBounds = children[i].ComputeVisualBounds();
            if (bounds.IsEmpty)
            {
                bounds = childBounds;
            }
            else
            {
                bounds = RectangleF.Union(bounds, childBounds);
            }
        }
        return bounds;
    }

    public IMeasurable3 GetOwner()
    {
        return null;
    }

    internal int FindChildIndex(int index)
    {
        // Index totalLength is valid and belongs to the last child; anything beyond it is
        // rejected.
        if (index > totalLength)
        {
            return -1;
        }
        if (index == totalLength)
        {
            return children.Length - 1;
        }
        for (int i = 0; i < childLengths.Length; i++)
        {
            // Children are tested in order. A child of length 0 never matches, so for lengths 2, 0
            // and 3, index 2 fails child 0 (2 < 2) and child 1 (0 < 0), then lands in child 2 at
            // local 0.
            if (index - childOffsets[i] < childLengths[i])
            {
                return i;
            }
        }
        return -1;
    }
}
