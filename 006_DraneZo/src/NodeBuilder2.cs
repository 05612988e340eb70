/*
 * A singleton factory for drawing nodes: colors, shapes, labeled points, images, fonts, text
 * blocks, groups, paths, strokes and brushes. Most creators check their arguments with
 * ValidationHelpers first and then construct the node. The group and path creators share
 * AddChildren to attach children in array order. CreateFont resolves a font name and variant
 * through FontFactory3, and keeps loaded font files in a static cache keyed by variant, guarded by
 * a lock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class NodeBuilder2
{
    private readonly object fontCacheLock = new object();

    private NodeBuilder2()
    {}

    /// <summary>
    /// The constructor is private and this is the only instance, so the one fontCacheLock also
    /// guards the static fontCache.
    /// </summary>
    private static readonly NodeBuilder2 instance = new NodeBuilder2();

    private static Dictionary<string, ItemSettings> fontCache = new Dictionary<string, ItemSettings>();

    public static NodeBuilder2 GetInstance()
    {
        return instance;
    }

    public ColorValue9 CreateColor(int red, int green, int blue)
    {
        // Each channel is checked before construction, so a bad channel throws and no color is
        // made.
        ValidationHelpers.ThrowIfOutOfRange(red, 0L, 255L, true, true, StringDecoder2.GetString(1580718384));
        ValidationHelpers.ThrowIfOutOfRange(green, 0L, 255L, true, true, StringDecoder2.GetString(1580682037));
        ValidationHelpers.ThrowIfOutOfRange(blue, 0L, 255L, true, true, StringDecoder2.GetString(1580718341));
        return new ColorValue9(red, green, blue);
    }

    public PathShape3 CreateQuadrilateral(FourSlotState corners, ColorValue9 color)
    {
        ValidationHelpers.ThrowIfNull(corners, StringDecoder2.GetString(1579550634));
        // Each corner's cmkp and cmkq become the point's x and y, and the four points keep the
        // order first, second, third, fourth.
        PointF first = CreatePoint(corners.GetFirst().cmkp, corners.GetFirst().cmkq);
        PointF second = CreatePoint(corners.GetSecond().cmkp, corners.GetSecond().cmkq);
        PointF third = CreatePoint(corners.GetThird().cmkp, corners.GetThird().cmkq);
        PointF fourth = CreatePoint(corners.GetFourth().cmkp, corners.GetFourth().cmkq);
        return new PathShape3(new PointF[] { first, second, third, fourth }, color);
    }

    public LabeledPoint CreateLabeledPoint(PointF location, string description)
    {
        ValidationHelpers.ThrowIfNull(location, StringDecoder2.GetString(1580392407));
        ValidationHelpers.ThrowIfNull(description, StringDecoder2.GetString(1580696750));
        return new LabeledPoint(location, description);
    }

    public EditableImage CreateImage(PointF location, SizeF size, byte[] imageBytes)
    {
        ValidationHelpers.ThrowIfNull(location, StringDecoder2.GetString(1580392407));
        ValidationHelpers.ThrowIfNull(size, StringDecoder2.GetString(1580717151));
        ValidationHelpers.ThrowIfNull(imageBytes, StringDecoder2.GetString(1579550649));
        return new EditableImage(location, size, imageBytes);
    }

    public PointF CreatePoint(float x, float y)
    {
        PointF point = new PointF(x, y);
        return point;
    }

    public SizeF CreateSize(float width, float height)
    {
        SizeF size = new SizeF(width, height);
        return size;
    }

    public TextFont CreateFont(string name, float size, FontStyle style)
    {
        // The size is truncated to int for name resolution and instance creation: e.g. 10.7
        // becomes 10. The unrounded 10.7 still goes to CreateFormat or TextFont.
        string fontName = FontFactory3.ResolveFontName(name, (int)size, style);
        PdfElement font = FontFactory3.CreateFontInstance(fontName, (int)size, style);
        string variant = FontFactory3.ResolveFontVariant(fontName, style, size);
        // With no variant, the font comes from FontConfiguration and nothing is cached.
        if (variant == null)
            return FontConfiguration.GetInstance().CreateFormat(font.Subject(), size, style);
        ItemSettings settings = null;
        lock (fontCacheLock)
        {
            // Checked under the lock so that two threads missing together load the file only once.
            if (fontCache.TryGetValue(variant, out settings))
                return new TextFont(size, style, settings);
            settings = FontFactory3.LoadFontFile(variant);
            // Read and written only while holding the lock, so the dictionary must not be touched
            // anywhere else unlocked.
            fontCache[variant] = settings;
        }
        // Fonts of the same variant share one cached ItemSettings object, and only the size and
        // style differ per TextFont.
        return new TextFont(size, style, settings);
    }

    public PointPath CreatePolyline(PointF[] points, ColorValue9 color)
    {
        ValidationHelpers.ThrowIfNull(points, StringDecoder2.GetString(1580343891));
        return new PointPath(points, color);
    }

    public Node5 CreateText(TextFont font, ColorValue9 foreground, ColorValue9 background, PointF location, string text, SizeF size)
    {
        var textBlock = new TextBlock2(font, foreground, background, location, text, size, -1f);
        return textBlock;
    }

    public SizedItem CreateSizedGroup(float width, float height, Node5[] children)
    {
        ValidationHelpers.ThrowIfNull(children, StringDecoder2.GetString(1579564891));
        var group = new SizedItem(width, height);
        AddChildren(children, group);
        return group;
    }

    public CompositeNode4 CreateGroup(Node5[] children)
    {
        ValidationHelpers.ThrowIfNull(children, StringDecoder2.GetString(1580710948));
        // The group starts with no children, and AddChildren then fills it.
        var group = new ElementNode6(Array.Empty<Node5>());
        AddChildren(children, group);
        return group;
    }

    public CompositeNode4 CreatePath(Node5[] children)
    {
        ValidationHelpers.ThrowIfNull(children, StringDecoder2.GetString(1579564891));
        var path = new GraphicsPath2();
        AddChildren(children, path);
        return path;
    }

    public CompositeNode4 CreateClosedPath(bool closed, Node5[] children)
    {
        ValidationHelpers.ThrowIfNull(children, StringDecoder2.GetString(1579564891));
        var path = new ClosedPath();
        // Closed is set before any child is added.
        path.SetClosed(closed);
        AddChildren(children, path);
        return path;
    }

    /// <summary>
    /// Validation runs before the loop, so if it throws no child has been attached yet. items is
    /// the same array seen as object[].
    /// </summary>
    private static void AddChildren(Node5[] children, CompositeNode4 parent)
    {
        object[] items = children;
        ValidationHelpers.ThrowIfAnyNull(items, StringDecoder2.GetString(1579564891));
        foreach (Node5 child in children)
        {
            parent.AddChild(child);
        }
    }

    public StrokeStyle5 CreateStroke(ScaledSource source, float width)
    {
        var stroke = new StrokeStyle5(source, width);
        return stroke;
    }

    public SolidFillBrush CreateSolidBrush(ColorValue9 color)
    {
        var brush = new SolidFillBrush(color);
        return brush;
    }
}
