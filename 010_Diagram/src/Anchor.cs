/// <summary>
/// Holds a read-only color-filter mode and x, y fractions clamped into 0 to 1. The default is mode
/// default and 0.5, 0.5. It reports whether it is centered, meaning default mode with both
/// fractions near one half.
/// </summary>
internal sealed class Anchor
{
    private readonly ColorFilterKind mode;

    private readonly float x;

    private readonly float y;

    public Anchor() : this(default(ColorFilterKind), 0.5f, 0.5f)
    {
    }

    public Anchor(ColorFilterKind mode, float x, float y)
    {
        this.mode = mode;
        // Clamps into [0, 1]: 1.3 becomes 1 and -0.2 becomes 0. NaN fails both comparisons, so it
        // is kept as NaN.
        this.x = x > 1f ? 1f : x < 0f ? 0f : x;
        this.y = y > 1f ? 1f : y < 0f ? 0f : y;
    }

    public ColorFilterKind GetMode()
    {
        return mode;
    }

    public float GetX()
    {
        return x;
    }

    public float GetY()
    {
        return y;
    }

    public bool IsCentered()
    {
        return IsDefaultMode(this.GetMode()) && IsHalfY(this.GetX()) && IsHalfX(GetY());
    }

    public static bool IsDefaultMode(ColorFilterKind value)
    {
        return value == default(ColorFilterKind);
    }

    public static bool IsHalfX(float value)
    {
        // Both bounds are exclusive, so 0.49 and 0.51 themselves return false.
        if (value > 0.49f && value < 0.51f)
        {
            return true;
        }

        return false;
    }

    public static bool IsHalfY(float value)
    {
        if (value > 0.49f && value < 0.51f)
        {
            return true;
        }

        return false;
    }
}
