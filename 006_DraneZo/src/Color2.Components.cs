internal sealed partial class Color2
{
    /// <summary>
    /// Each preset is a shared static instance, so code that uses one gets the same object every
    /// time.
    /// </summary>
    public static readonly Color2 Red = new Color2(255, 0, 0);

    public static readonly Color2 Black = new Color2(0, 0, 0);

    public static readonly Color2 Gray = new Color2(128, 128, 128);

    public static readonly Color2 PureBlue = new Color2(0, 0, 255);

    public static readonly Color2 White = new Color2(255, 255, 255);

    public static readonly Color2 PureGreen = new Color2(0, 255, 0);

    public static readonly Color2 Magenta = new Color2(255, 0, 255);

    public static readonly Color2 SkyBlue = new Color2(0, 183, 235);

    public static readonly Color2 Yellow = new Color2(255, 255, 0);

    /// <summary>
    /// Channels are stored as plain ints. The int constructor keeps whatever it is given, so values
    /// outside 0..255 are not clamped.
    /// </summary>
    private readonly int red;

    private readonly int green;

    private readonly int blue;

    private readonly int alpha;

    public Color2(int red, int green, int blue, int alpha)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
        this.alpha = alpha;
    }

    /// <summary>
    /// Scales each 0..1 component by 255 and truncates toward zero, so 0.5f gives 127 (127.5 cut
    /// down) and 1f gives 255. Inputs outside 0..1 are not clamped, so 2f gives 510.
    /// </summary>
    public Color2(float red, float green, float blue, float alpha)
    {
        this.red = (int)(255f * red);
        this.green = (int)(255f * green);
        this.blue = (int)(255f * blue);
        this.alpha = (int)(255f * alpha);
    }

    /// <summary>
    /// Folds the channels with multiplier 31 in the order alpha, blue, green, red, which are the
    /// fields Equals compares. For example, red 1, green 2, blue 3, alpha 4 steps through 35, 1088
    /// and 33730, ending at 1045631.
    /// </summary>
    public override int GetHashCode()
    {
        var num = 1;
        num = 31 * num + alpha;
        num = 31 * num + blue;
        num = 31 * num + green;
        return 31 * num + red;
    }

    public override bool Equals(object obj)
    {
        // Same-instance shortcut; because the operand is typed object, this is a reference
        // comparison.
        if (this == obj)
        {
            return true;
        }
        if (obj == null)
        {
            return false;
        }
        if (!(obj is Color2))
        {
            return false;
        }
        // Equal only when all four stored channel ints match, so colours built by either
        // constructor compare by their integer values.
        var other = (Color2)obj;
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

    /// <summary>
    /// Returns the stored int unchanged, with no range check.
    /// </summary>
    public int GetRedByte() { return red; }

    public float GetAlphaFloat() { return (float)red / 255f; }

    public int GetGreenByte() { return green; }

    public float GetRedFloat() { return (float)green / 255f; }

    public int GetBlueByte() { return blue; }

    public float GetGreenFloat() { return (float)blue / 255f; }

    public int GetAlphaByte() { return alpha; }

    public float GetBlueFloat() { return (float)alpha / 255f; }
}
