/*
 * Stores five mutable rendering integers (opacity, quality, dpi, padding and spacing) with
 * defaults of 255, 12, 96, 10 and 4, and compares instances by value over those five. Defaults is
 * a single shared instance returned by GetDefaults. Because the setters are public, changing that
 * instance changes what every later GetDefaults caller sees.
 */
using System;

internal sealed class RenderSettings : IEquatable<RenderSettings>
{
    private int opacity = 255;
    private int quality = 12;
    private int dpi = 96;
    private int padding = 10;
    private int spacing = 4;

    public RenderSettings()
    {
    }

    private static readonly RenderSettings Defaults = new RenderSettings();

    public int GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(int value)
    {
        opacity = value;
    }

    public int GetQuality()
    {
        return quality;
    }

    public void SetQuality(int value)
    {
        quality = value;
    }

    public int GetDpi()
    {
        return dpi;
    }

    public void SetDpi(int value)
    {
        dpi = value;
    }

    public int GetPadding()
    {
        return padding;
    }

    public void SetPadding(int value)
    {
        padding = value;
    }

    public int GetSpacing()
    {
        return spacing;
    }

    public void SetSpacing(int value)
    {
        spacing = value;
    }

    public static RenderSettings GetDefaults()
    {
        return Defaults;
    }

    /// <summary>
    /// A non-RenderSettings argument becomes null through the as cast, so the result is false.
    /// </summary>
    public override bool Equals(object obj)
    {
        return AreEqual(this, obj as RenderSettings);
    }

    public bool Equals(RenderSettings other)
    {
        return AreEqual(this, other);
    }

    /// <summary>
    /// Two nulls or the same reference count as equal, and a single null counts as unequal.
    /// Otherwise all five values must match.
    /// </summary>
    public static bool AreEqual(RenderSettings left, RenderSettings right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left == null || right == null)
        {
            return false;
        }

        return left.GetOpacity() == right.GetOpacity()
            && left.GetQuality() == right.GetQuality()
            && left.GetDpi() == right.GetDpi()
            && left.GetPadding() == right.GetPadding()
            && left.GetSpacing() == right.GetSpacing();
    }

    /// <summary>
    /// Folds the five values in a fixed order with the multiplier -1521134295, so equal instances
    /// give equal hashes. Because the fields are mutable, changing one after the object is stored
    /// in a hashed collection changes its hash.
    /// </summary>
    public override int GetHashCode()
    {
        return ((((-8832819 + GetOpacity().GetHashCode()) * -1521134295 + GetQuality().GetHashCode()) * -1521134295
            + GetDpi().GetHashCode()) * -1521134295 + GetPadding().GetHashCode()) * -1521134295 + GetSpacing().GetHashCode();
    }
}
