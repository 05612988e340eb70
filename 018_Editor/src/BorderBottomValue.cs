/*
 * Models the border-bottom shorthand as a style, width and color triple. Every equality path,
 * including both operators, goes through AreEqual, so they cannot disagree.
 */
using System;

internal sealed partial class BorderBottomValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BorderBottomValue>
{
    public const string Name = "border-bottom";

    private BorderBottomStyleValue style;
    private BorderBottomWidth width;
    private BorderBottomColor color;

    public BorderBottomValue()
    {
        // A new instance starts with the Unknown style kind, the Option0 width and the Initial
        // color.
        this.style = BorderBottomStyleValue.FromKind(KindValue.Unknown);
        this.width = BorderBottomWidth.Option0;
        this.color = BorderBottomColor.Initial;
    }

    public BorderBottomValue(BorderBottomStyleValue linearPen, BorderBottomWidth lineWidth, BorderBottomColor penmanshipTool)
    {
        this.style = linearPen;
        this.width = lineWidth;
        this.color = penmanshipTool;
    }

    public bool Equals(BorderBottomValue other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // Any object that is not a BorderBottomValue becomes null after this cast, so AreEqual
        // decides the result for mismatched types.
        var other = obj as BorderBottomValue;
        return AreEqual(this, other);
    }

    public static bool operator ==(BorderBottomValue left, BorderBottomValue right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(BorderBottomValue left, BorderBottomValue right)
    {
        return !AreEqual(left, right);
    }
}
