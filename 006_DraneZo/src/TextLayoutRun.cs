/*
 * Layout item with no text, size or visibility of its own. It holds a group element and a map from
 * path elements to indexes, and releases both on Dispose. Its position is the location of a bounds
 * rectangle that starts empty. GetEnumerator, MoveNext, Reset and Current all throw
 * InvalidOperationException, so it cannot be iterated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextLayoutRun : LayoutItem3
{
    private RectangleF bounds;

    private GroupElement2 layout;

    private Dictionary<PathElement, int> glyphMap = new Dictionary<PathElement, int>();

    internal TextLayoutRun()
    {
        layout = new GroupElement2();
        bounds = RectangleF.Empty;
    }

    internal override PointF GetPosition()
    {
        return bounds.Location;
    }

    internal override void SetPosition(PointF value)
    {
        // Only the location changes and no code here sets a size, so the size stays zero.
        bounds.Location = value;
    }

    internal override RectangleF GetBounds2()
    {
        return bounds;
    }

    internal override string GetLabel()
    {
        return string.Empty;
    }

    internal override float GetWidth()
    {
        return 0f;
    }

    internal override PointF GetOffset()
    {
        // The centre of the bounds; with a zero size this equals the position, e.g. location (10,
        // 20) gives (10, 20).
        return new PointF(GetBounds2().Width / 2f + GetBounds2().X, GetBounds2().Height / 2f + GetBounds2().Y);
    }

    internal override float GetHeight()
    {
        return 0f;
    }

    internal override ElementKind2 GetFont()
    {
        return ElementKind2.None;
    }

    internal override string GetText()
    {
        return string.Empty;
    }

    internal override float GetSpacing()
    {
        return 1f;
    }

    public override IEnumerator<PositionedItem> GetEnumerator()
    {
        throw new InvalidOperationException(StringTable5.Lookup(-844708462));
    }

    public override bool MoveNext()
    {
        throw new InvalidOperationException(StringTable5.Lookup(-844708462));
    }

    public override void Reset()
    {
        throw new InvalidOperationException(StringTable5.Lookup(-844708462));
    }

    internal override void Render(ResizableBox box)
    {
    }

    internal void RegisterGlyph(PathElement glyph, int index)
    {
        // A glyph already in the map makes Add throw ArgumentException.
        GetGlyphMap().Add(glyph, index);
    }

    internal GroupElement2 GetLayout()
    {
        return layout;
    }

    /// <summary>
    /// The replaced group is not released here; Dispose releases only the group held at that time.
    /// </summary>
    internal void SetLayout(GroupElement2 value)
    {
        layout = value;
    }

    internal override bool IsEnabled()
    {
        return false;
    }

    public override PositionedItem Current => throw new InvalidOperationException(StringTable5.Lookup(-844708462));

    internal override float GetMeasure()
    {
        return 0f;
    }

    internal override bool IsVisible()
    {
        return false;
    }

    internal Dictionary<PathElement, int> GetGlyphMap()
    {
        return glyphMap;
    }

    public override void Dispose()
    {
        // Each key is released before the map is cleared. Both fields are then set to null, so a
        // second Dispose skips them, and RegisterGlyph after disposal throws
        // NullReferenceException.
        if (glyphMap != null)
        {
            foreach (PathElement item in glyphMap.Keys)
            {
                item.Release();
            }
            glyphMap.Clear();
        }
        glyphMap = null;
        if (layout != null)
        {
            layout.Release();
        }
        layout = null;
    }
}
