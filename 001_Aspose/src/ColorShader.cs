/*
 * Lightens or darkens a color by a signed factor while keeping its alpha unchanged.
 */
using System.Diagnostics;
using System.Drawing;

internal struct ColorShader
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly float ShadeFactor = 0.3f;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly float TintFactor = 0.5f;

    /// <summary>
    /// A factor of 0 returns the input. Negative e scales each channel by 1+e toward black.
    /// Positive e moves each channel the fraction e toward 255. Example: R=100 with e=0.5 gives
    /// 177.5, which the int cast truncates to 177.
    /// </summary>
    public static Color AdjustBrightness(Color c, float e)
    {
        if (e == 0.0)
        {
            return c;
        }

        float num = c.R;
        float num2 = c.G;
        float num3 = c.B;
        if (e < 0.0)
        {
            e = 1f + e;
            num *= e;
            num2 *= e;
            num3 *= e;
        }
        else
        {
            num = (255f - num) * e + num;
            num2 = (255f - num2) * e + num2;
            num3 = (255f - num3) * e + num3;
        }

        return Color.FromArgb(c.A, (int)num, (int)num2, (int)num3);
    }
}
