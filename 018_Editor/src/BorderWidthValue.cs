/*
 * Represents border-width either as a preset byte (Thin 1, Medium 2, Thick 3) or as four per-side
 * ValueMode settings. Every equality entry point goes through AreEqual.
 */
using System;

internal sealed partial class BorderWidthValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<BorderWidthValue>
{
    public const string Name = "border-width";

    /// <summary>
    /// Only the private constructor sets this, so instances built from sides keep it at 0.
    /// </summary>
    readonly byte preset;
    ValueMode top, right, bottom, left;

    BorderWidthValue(byte value)
    {
        preset = value;
    }

    /// <summary>
    /// Default is built here, so its preset is 0 and all four sides are ValueMode.Default. The
    /// presets leave their sides at the field defaults.
    /// </summary>
    public BorderWidthValue()
    {
        top = right = bottom = left = ValueMode.Default;
    }

    public BorderWidthValue(ValueMode topStyle, ValueMode rightStyle, ValueMode bottomStyle, ValueMode leftStyle)
    {
        top = topStyle;
        right = rightStyle;
        bottom = bottomStyle;
        left = leftStyle;
    }

    public static readonly BorderWidthValue Default = new BorderWidthValue();
    public static readonly BorderWidthValue Thin = new BorderWidthValue(1);
    public static readonly BorderWidthValue Medium = new BorderWidthValue(2);
    public static readonly BorderWidthValue Thick = new BorderWidthValue(3);

    public bool Equals(BorderWidthValue other)
    {
        return AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        // A null object returns false. Any other object that is not a BorderWidthValue reaches
        // AreEqual as null after the as cast.
        if (Guard.IsNull(obj))
        {
            return false;
        }

        var other = obj as BorderWidthValue;
        return AreEqual(this, other);
    }

    public static bool operator ==(BorderWidthValue left, BorderWidthValue right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(BorderWidthValue left, BorderWidthValue right)
    {
        return !AreEqual(left, right);
    }
}
