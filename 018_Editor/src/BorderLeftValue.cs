/*
 * Value object for the border-left property that combines a color, a width and a line style. The
 * parameterless constructor sets the defaults: an unknown-kind color, a thin width and no style.
 * The typed Equals, the object Equals and both operators all go through Equals2, so they give the
 * same result for the same pair.
 */
using System;

internal sealed partial class BorderLeftValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BorderLeftValue>
{
    public const string Name = "border-left";

    private ColorValue color;
    private BorderLeftWidthValue width;
    private BorderStyleValue style;

    public BorderLeftValue()
    {
        color = ColorValue.FromKind(KindValue.Unknown);
        width = BorderLeftWidthValue.Thin;
        style = BorderStyleValue.None;
    }

    public BorderLeftValue(ColorValue color, BorderLeftWidthValue width, BorderStyleValue style)
    {
        this.color = color;
        this.width = width;
        this.style = style;
    }

    public bool Equals(BorderLeftValue other)
    {
        return Equals2(this, other);
    }

    public override bool Equals(object obj)
    {
        // A null object is rejected here, before the cast.
        if (obj == null)
        {
            return false;
        }
        // An object of any other type becomes null through `as` and goes to Equals2 as null.
        BorderLeftValue other = obj as BorderLeftValue;
        return Equals2(this, other);
    }

    public static bool operator ==(BorderLeftValue a, BorderLeftValue b)
    {
        return Equals2(a, b);
    }

    public static bool operator !=(BorderLeftValue a, BorderLeftValue b)
    {
        return !Equals2(a, b);
    }
}
