/// <summary>
/// Represents an object with RGBA color values.
/// </summary>
internal sealed partial class RgbaColor
{
    private readonly int red;

    private readonly int green;

    private readonly int blue;

    private readonly int alpha;

    /// <summary>
    /// A red color.
    /// </summary>
    public static readonly RgbaColor Red = new RgbaColor(255, 0, 0);

    /// <summary>
    /// A black color.
    /// </summary>
    public static readonly RgbaColor Black = new RgbaColor(0, 0, 0);

    /// <summary>
    /// A gray color.
    /// </summary>
    public static readonly RgbaColor Gray = new RgbaColor(128, 128, 128);

    /// <summary>
    /// A blue color.
    /// </summary>
    public static readonly RgbaColor Blue = new RgbaColor(0, 0, 255);

    /// <summary>
    /// A white color.
    /// </summary>
    public static readonly RgbaColor White = new RgbaColor(255, 255, 255);

    /// <summary>
    /// A green color.
    /// </summary>
    public static readonly RgbaColor Green = new RgbaColor(0, 255, 0);

    /// <summary>
    /// A magenta color.
    /// </summary>
    public static readonly RgbaColor Magenta = new RgbaColor(255, 0, 255);

    /// <summary>
    /// A sky blue color.
    /// </summary>
    public static readonly RgbaColor SkyBlue = new RgbaColor(0, 183, 235);

    /// <summary>
    /// A yellow color.
    /// </summary>
    public static readonly RgbaColor Yellow = new RgbaColor(255, 255, 0);

    /// <summary>
    /// Initializes a new instance of the color class.
    /// </summary>
    /// <param name="red">The red value of a color.</param>
    /// <param name="green">The green value of a color.</param>
    /// <param name="blue">The blue value of a color.</param>
    /// <param name="alpha">The alpha value of a color.</param>
    public RgbaColor(int red, int green, int blue, int alpha)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
        this.alpha = alpha;
    }

    /// <summary>
    /// Initializes a new instance of the color class.
    /// </summary>
    /// <param name="red">The red value of a color.</param>
    /// <param name="green">The green value of a color.</param>
    /// <param name="blue">The blue value of a color.</param>
    /// <param name="alpha">The alpha value of a color.</param>
    public RgbaColor(float red, float green, float blue, float alpha)
    {
        // Fractions are scaled by 255 and truncated, not rounded. For example 0.5 gives 127, and
        // 1.0 gives 255. Values outside 0 to 1 are not clamped.
        this.red = (int)(255f * red);
        this.green = (int)(255f * green);
        this.blue = (int)(255f * blue);
        this.alpha = (int)(255f * alpha);
    }

    /// <summary>
    /// Built from alpha, blue, green and red, matching the fields that Equals compares.
    /// </summary>
    public override int GetHashCode()
    {
        int num = 1;
        num = 31 * num + alpha;
        num = 31 * num + blue;
        num = 31 * num + green;
        return 31 * num + red;
    }

    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (!(obj is RgbaColor))
        {
            return false;
        }

        RgbaColor other = (RgbaColor)obj;
        if (alpha != other.alpha)
        {
            return false;
        }

        if (blue != other.blue)
        {
            return false;
        }

        if (green != other.green)
        {
            return false;
        }

        if (red != other.red)
        {
            return false;
        }

        return true;
    }

    public int GetRed()
    {
        return red;
    }

    /// <summary>
    /// Gives a fraction of 255. For example 128 gives about 0.502.
    /// </summary>
    public float GetRedFraction()
    {
        return red / 255f;
    }

    public int GetGreen()
    {
        return green;
    }

    public float GetGreenFraction()
    {
        return green / 255f;
    }

    public int GetBlue()
    {
        return blue;
    }

    public float GetBlueFraction()
    {
        return blue / 255f;
    }

    public int GetAlpha()
    {
        return alpha;
    }

    public float GetAlphaFraction()
    {
        return alpha / 255f;
    }
}
