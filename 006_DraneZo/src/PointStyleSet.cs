/*
 * Holds several separate rendering helpers. PointStyleSet turns a declaration's point-style list
 * into StyleEntry values (a color, four resolved values and a flag) and compares them by content
 * and order. TextRenderer is a RenderContext7 that appends each drawing call as formatted text to
 * a body buffer while collecting fonts and colors into index tables; ToString then wraps the body
 * with those tables, so it belongs after all drawing. AnimatedLengthResolver serializes either the
 * base or the animated aspect ratio, and VerticalLinetoSegment stores one y coordinate for a path
 * segment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

internal struct PointStyleSet : IEquatable<PointStyleSet> {
    /// <summary>
    /// Set by the constructor to an array, which is empty when the declaration has no point-style
    /// list.
    /// </summary>
    private IEnumerable<PointStyleSet.StyleEntry> items;

    public PointStyleSet(NodeOptions context, CssStyleDeclaration declaration) {
        // The as cast yields null both when nothing is stored under the key and when the stored
        // value is not a CssValueList; either case gives an empty set.
        CssValueList list = declaration.GetValueByKey(ValueKind2.PointStyles) as CssValueList;
        if (list == null) {
            items = new StyleEntry[0];
        } else {
            // Each item must itself be a list: index 0 holds the color, indices 1 to 4 are
            // resolved against the context, and the flag is true only if a sixth item exists and
            // equals Palette.afro. The Length check keeps a five-item entry from reading index 5.
            // ToArray runs the query once, so later equality and hashing see fixed entries.
            items = ((IEnumerable<CssValue3>)list)
                .Select(value => (CssValueList)value)
                .Select(entry => new StyleEntry(
                    ((CssPrimitiveValue)entry[0]).GetRGBColorValue().egdz(),
                    CssValue.Resolve(entry[1], context),
                    CssValue.Resolve(entry[2], context),
                    CssValue.Resolve(entry[3], context),
                    CssValue.Resolve(entry[4], context),
                    entry.Length > 5 && entry[5] == ValueCatalog.Palette.afro))
                .ToArray();
        }
    }

    internal IEnumerable<PointStyleSet.StyleEntry> GetItems() {
        return items;
    }

    /// <summary>
    /// Anything that is not a PointStyleSet, including null, compares unequal; a boxed
    /// PointStyleSet is unboxed and compared by content.
    /// </summary>
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        if (!(obj is PointStyleSet other)) {
            return false;
        }

        return Equals(other);
    }

    /// <summary>
    /// The count check is needed because Zip stops at the shorter sequence, so a set would
    /// otherwise equal any longer set it is a prefix of. Entries compare in order, so the same
    /// entries reordered are unequal; StyleEntry has no Equals of its own and uses the default
    /// field-by-field struct comparison.
    /// </summary>
    public bool Equals(PointStyleSet other) {
        // compare the lengths of both collections first.
        if (SequenceHelpers.Count<StyleEntry>(items) != SequenceHelpers.Count<StyleEntry>(other.items)) {
            return false;
        }

        // Zip the collections.
        var matches = items.Zip(other.items, (left, right) => left.Equals(right));
        // Ensure all elements are equal.
        if (matches.Any(match => !match)) {
            return false;
        }

        return true;
    }

    public override int GetHashCode() {
        // Folds the entries in order starting from 1, and * binds tighter than ^. One entry whose
        // hash is 5 gives 1 * 397 ^ 5 = 397 ^ 5 = 392. The result depends on order, as Equals
        // does.
        return items.Aggregate(1, (hash, entry) => hash * 397 ^ entry.ComputeHash());
    }

    /// <summary>
    /// Fields can only be set through the constructor, because every setter is private.
    /// </summary>
    internal struct StyleEntry {
        private Color color;
        private CssValue pointA;
        private CssValue pointB;
        private CssValue pointC;
        private CssValue pointD;
        private bool closed;

        public StyleEntry(Color color, CssValue pointA, CssValue pointB, CssValue pointC, CssValue pointD, bool closed) {
            SetColor(color);
            SetPointA(pointA);
            SetPointB(pointB);
            SetPointC(pointC);
            SetPointD(pointD);
            SetClosed(closed);
        }

        public Color GetColor() {
            return color;
        }

        private void SetColor(Color value) {
            color = value;
        }

        public CssValue GetPointA() {
            return pointA;
        }

        private void SetPointA(CssValue value) {
            pointA = value;
        }

        public CssValue GetPointB() {
            return pointB;
        }

        private void SetPointB(CssValue value) {
            pointB = value;
        }

        public CssValue GetPointC() {
            return pointC;
        }

        private void SetPointC(CssValue value) {
            pointC = value;
        }

        public CssValue GetPointD() {
            return pointD;
        }

        private void SetPointD(CssValue value) {
            pointD = value;
        }

        public bool GetClosed() {
            return closed;
        }

        private void SetClosed(bool value) {
            closed = value;
        }

        /// <summary>
        /// Applies the same multiply-by-397-then-xor chain over color, the four values and the
        /// flag, in that order.
        /// </summary>
        public int ComputeHash() {
            return ((((GetColor().GetHashCode() * 397 ^ GetPointA().GetHashCode()) * 397
                   ^ GetPointB().GetHashCode()) * 397 ^ GetPointC().GetHashCode()) * 397
                   ^ GetPointD().GetHashCode()) * 397 ^ GetClosed().GetHashCode();
        }
    }
}

/// <summary>
/// Fonts and colors get their indices when first met, and those indices are written into the body
/// text, so ToString must write both tables in list order for the indices to match.
/// </summary>
internal sealed class TextRenderer : RenderContext7 {
    // font names referenced by the output.
    private System.Collections.Specialized.StringCollection names;

    // colors referenced by the output.
    private System.Collections.Generic.List<ColorValue9> colors;

    // rendered body.
    private readonly System.Text.StringBuilder output;

    public TextRenderer(RenderContext7 parent) : base(parent) {
        output = new System.Text.StringBuilder();
        names = new System.Collections.Specialized.StringCollection();
        colors = new System.Collections.Generic.List<ColorValue9>();
    }

    // index of a font name, added on first use.
    private int IndexOfName(string name) {
        // Null or empty names return 0 without being stored.
        if (name == null || name.Length == 0) {
            return 0;
        }

        int index = names.IndexOf(name);

        if (index < 0) {
            // StringCollection.Add returns the index of the new item, which equals the count
            // before adding.
            return names.Add(name);
        }

        return index;
    }

    // index of a color, added on first use.
    public int IndexOfElement(ColorValue9 color) {
        // Both Contains and IndexOf use the color's Equals, so equal colors share one index: a
        // first color gets 0, a different one 1, and the first again 0.
        if (!colors.Contains(color)) {
            colors.Add(color);
        }

        return colors.IndexOf(color);
    }

    /// <summary>
    /// With an empty tag only the text is appended; otherwise the tag is formatted into a prefix
    /// and a closing string follows the text. The tag must be non-null because its Length is read.
    /// </summary>
    public void AppendLine(string text, string tag) {
        if (0 != tag.Length) {
            output.AppendFormat(StringDecoder2.GetString(1580498627), tag);
        }

        output.Append(text);

        if (tag.Length != 0) {
            output.Append(StringDecoder2.GetString(1580710157));
        }
    }

    /// <summary>
    /// The point is converted to twips before X, Y, the size and the text are formatted into the
    /// body.
    /// </summary>
    public override void __n932ec090f4b0ab9d03f6dfee(PointF point, string text, int size) {
        PointF position = TwipsConverter.ToTwips(point);

        output.AppendFormat(StringDecoder2.GetString(1580498571), position.X, position.Y, size, text);
    }

    public override void __n791d76c73cd6fcd5edcd4eac(
        TextFont font,
        ColorValue9 foreground,
        ColorValue9 background,
        PointF point,
        string text,
        SizeF size,
        float emSize,
        string tag) {
        // A base string is extended with the italic piece and then the bold piece when those
        // styles apply, and the positioned text follows.
        string markup = StringDecoder2.GetString(1580497220);

        // append style for italic text.
        if (font.IsItalic()) {
            markup += StringDecoder2.GetString(1580497243);
        }

        // append style for bold text.
        if (font.IsBold()) {
            markup += StringDecoder2.GetString(1580497234);
        }

        PointF position = TwipsConverter.ToTwips(point);

        SizeF extent = TwipsConverter.ToTwips(size);

        // IndexOfElement and IndexOfName register the foreground, background and font name on
        // first use, so each call can grow the tables that ToString writes. The font size is
        // doubled, so 12 is written as 24.
        markup += string.Format(StringDecoder2.GetString(1580497253), position.X, position.Y, extent.Width, extent.Height, IndexOfElement(foreground), IndexOfElement(background), IndexOfName(font.GetFontName()), font.GetSize() * 2f, text);

        AppendLine(markup, tag);
    }

    public override void DrawQuad(PointF a, PointF b, PointF c, PointF d) {
        // Draws the quad on an ImageCanvas tied to this context, then emits it as an image at the
        // origin with no margins and an empty tag.
        ImageCanvas canvas = new ImageCanvas(this);

        canvas.DrawQuad(a, b, c, d);

        DrawImage(canvas.Size(), new PointF(0f, 0f), canvas.GetBytes(), null, string.Empty);
    }

    public override void DrawCaption(PointF point, string text) {
        // The same text fills both placeholders of the format.
        output.AppendFormat(StringDecoder2.GetString(1580497354), text, text);
    }

    public override void DrawImage(SizeF size, PointF point, byte[] data, CropMargins margins, string tag) {
        ImageMarkupWriter writer = new ImageMarkupWriter(point, size, data, margins);

        AppendLine(writer.ToString(), tag);
    }

    public override void DrawPolyline(List<PointF> points) {
        // calculate the extent of the point collection.
        SizeF extent = TwipsConverter.GetBoundingSize(points);

        // The point count comes first, then one formatted X, Y pair per point, then the extent
        // computed above.
        output.AppendFormat(StringDecoder2.GetString(1580497405), points.Count);

        foreach (PointF item in points) {
            output.AppendFormat(StringDecoder2.GetString(1580497301), item.X, item.Y);
        }

        output.AppendFormat(StringDecoder2.GetString(1580497340), extent.Width, extent.Height);
    }

    public override void DrawTextBox(PointF point, string text, SizeF size, bool multiline) {
        output.AppendFormat(StringDecoder2.GetString(1580496983), text);
    }

    public override void DrawTable(
        PointF point,
        string text,
        System.Collections.Generic.List<string> items,
        int selected,
        RectangleF area) {
        // The items are joined into one string first, because the format takes the selected index,
        // the text and the whole item list as single arguments.
        System.Text.StringBuilder list = new System.Text.StringBuilder();

        foreach (string item in items) {
            list.AppendFormat(StringDecoder2.GetString(1580496927), item);
        }

        output.AppendFormat(StringDecoder2.GetString(1580496938), selected, text, list.ToString());
    }

    public override void DrawCheckbox(PointF point, string text, bool isChecked, RectangleF area) {
        // Convert.ToInt32 turns isChecked into 1 or 0.
        output.AppendFormat(StringDecoder2.GetString(1580497759), area.Height, Convert.ToInt32(isChecked));
    }

    public override void __nfecda4274d2f484158233a51(ImageCanvas canvas) {
        // When the canvas has a link, a caption made from the link's two fields is written before
        // the image.
        if (canvas.Link() != null) {
            DrawCaption(canvas.Link().galt, canvas.Link().galu);
        }

        DrawImage(canvas.Size(), new PointF(0f, 0f), canvas.GetBytes(), null, canvas.Text());
    }

    public override string ToString() {
        // The result is the header, the font table, the color table, the body and a closing brace,
        // in that order.
        System.Text.StringBuilder result = new System.Text.StringBuilder(StringDecoder2.GetString(1580497877));

        // font table.
        result.Append(StringDecoder2.GetString(1580497797));
        for (int index = 0; index < names.Count; index++) {
            try {
                // Each font is written with its position in the collection, which is the index
                // IndexOfName gave out.
                result.AppendFormat(StringDecoder2.GetString(1580497813), index, names[index]);
            }
            catch (System.Exception) {
            }
        }

        // color table.
        result.Append(StringDecoder2.GetString(1580711058) + System.Environment.NewLine);
        result.Append(StringDecoder2.GetString(1580497845));
        foreach (ColorValue9 item in colors) {
            // Colors are written as red, green and blue in list order, so each one's position
            // matches its IndexOfElement index.
            result.AppendFormat(StringDecoder2.GetString(1580497479), item.GetRed(), item.GetGreen(), item.GetBlue());
        }

        result.Append(StringDecoder2.GetString(1580711058) + System.Environment.NewLine);
        result.Append(StringDecoder2.GetString(1580497511));
        result.Append(System.Environment.NewLine);
        result.Append(output.ToString());
        result.Append('}');
        return result.ToString();
    }
}

internal static class HashHelper2
{
    public static int HashDouble(double value)
    {
        return value.GetHashCode();
    }
}

internal sealed class AnimatedLengthResolver : TypedHandler<AnimatedPreserveAspectRatio>
{
    public override string Format(AnimatedPreserveAspectRatio value, TextState2 state)
    {
        SvgAspectRatio ratio;
        // When the state's flag is set the animated value is serialized, otherwise the base value.
        if (!state.GetFlag())
        {
            ratio = value.BaseVal;
        }
        else
        {
            ratio = value.AnimVal;
        }
        return SerializerRegistry.Serialize<SvgAspectRatio>(ratio);
    }
}


[ComVisible(true)]
[Scriptable]
[Tag("SVGPathSegLinetoVerticalAbs")]
[Scope(ElementKind.InterfaceIsDual)]
internal sealed class VerticalLinetoSegment : PathSeg
{
    private float y;

    internal VerticalLinetoSegment(float value)
        : base(14, StringDecoder2.GetString(1580565914))
    {
        // The constructor assigns the field directly, so it skips the setter's shared check and
        // its SetProperty call.
        y = value;
    }

    [Tag("y")]
    public float Y
    {
        get
        {
            return y;
        }

        set
        {
            // A shared segment throws before anything changes; otherwise SetProperty receives the
            // field by reference to store the new value.
            if (IsShared())
            {
                ThrowHelper.ThrowError7();
            }

            ObservableExtensions.SetProperty<float>(this, ref y, value, StringDecoder2.GetString(1580565922));
        }
    }

    internal override object CreateInstance()
    {
        // The copy is a new segment built from the current y value.
        VerticalLinetoSegment newSegment = new VerticalLinetoSegment(y);
        return newSegment;
    }

    [DebuggerStepThrough]
    internal override VerticalLinetoSegment AsMoveToRel()
    {
        // Returns this same instance, so changes made through the result affect this segment.
        return this;
    }
}
