/*
 * Stores a color as hue, saturation and brightness. The three-value constructor and every setter
 * clamp hue to 0–360 and the other two to 0–1. Conversion to and from System.Drawing.Color goes
 * through ColorMath.ToHsl and ColorMath.FromHsl, while equality and hashing use the three stored
 * doubles.
 */
using System.Drawing;
using Aspose.Cells.Drawing;

/// <summary>
/// Color as hue (0-360), saturation and brightness (0-1).
/// </summary>
internal sealed class HsvColor
{
    double hue;
    double saturation;
    double brightness;

    internal HsvColor()
    {
        this.hue = 0;
        this.saturation = 0;
        this.brightness = 0;
    }

    internal HsvColor(double h, double s, double l)
    {
        // Out-of-range input is clamped, not rejected: h = 400 stores 360 and h = -15 stores 0. A
        // NaN fails both comparisons and is kept as is.
        this.hue = h > 360 ? 360 : h < 0 ? 0 : h;
        this.saturation = s > 1 ? 1 : s < 0 ? 0 : s;
        this.brightness = l > 1 ? 1 : l < 0 ? 0 : l;
    }
    internal HsvColor(Color color)
    {
        // Copies the three components out of the HsvColor returned by ColorMath.ToHsl rather than
        // keeping that object.
        HsvColor converted = ColorMath.ToHsl(color);
        hue = converted.GetHue();
        saturation = converted.GetSaturation();
        brightness = converted.GetBrightness();
    }
    internal static readonly HsvColor Default = new HsvColor();

    internal double GetHue()
    {
        return this.hue;
    }

    internal void SetHue(double value)
    {
        this.hue = value > 360 ? 360 : value < 0 ? 0 : value;
    }

    internal double GetSaturation()
    {
        return this.saturation;
    }

    internal void SetSaturation(double value)
    {
        // Like the other setters, this one clamps the value into its range.
        this.saturation = value > 1 ? 1 : value < 0 ? 0 : value;
    }

    internal double GetBrightness()
    {
        return this.brightness;
    }

    internal void SetBrightness(double value)
    {
        this.brightness = value > 1 ? 1 : value < 0 ? 0 : value;
    }

    public override int GetHashCode()
    {
        // XOR of the three component hashes, built from the same fields that Equals compares.
        return this.GetHue().GetHashCode() ^ this.GetSaturation().GetHashCode() ^ this.GetBrightness().GetHashCode();
    }

    public override bool Equals(object obj)
    {
        HsvColor hsl = obj as HsvColor;

        if(hsl == null)
            return false;

        // The doubles are compared exactly, so values that differ only in their last bits count as
        // different colors.
        return hsl.hue == this.hue && hsl.saturation == this.saturation && hsl.brightness == this.brightness;
    }
    
    internal Color ToColor()
    {
        // FromHsl receives a fresh HsvColor, built with the clamping constructor from the already
        // clamped fields.
        return ColorMath.FromHsl(new HsvColor(this.GetHue(), this.GetSaturation(), this.GetBrightness()));
    }

    /// <summary>
    /// Does the same conversion as the Color constructor, but overwrites this instance in place.
    /// </summary>
    internal void ApplyColor(Color value)
    {
        HsvColor converted = ColorMath.ToHsl(value);
        this.hue = converted.GetHue();
        this.saturation = converted.GetSaturation();
        this.brightness = converted.GetBrightness();
    }
}
