/*
 * Decides whether a bitmap is a blank page. While Ratio is zero, it returns the negation of
 * XImage.hmuu(bmp, 255). Otherwise it returns Ratio <= threshold, or false when IsDisabled is set.
 */
using System.Drawing;

internal sealed class BlankPageDetector
{
    public bool IsDisabled;

    public double Ratio;

    public BlankPageDetector()
    {
        Reset();
    }

    public void Reset()
    {
        IsDisabled = false;
        Ratio = 0.0;
    }

    public bool IsEmptyPage(double threshold, Bitmap bmp)
    {
        if (CommonHelpers.IsWithinTolerance(Ratio, 0.0, double.Epsilon))
        {
            return !DraneZo.XImage.hmuu(bmp, 255);
        }
        if (!IsDisabled)
        {
            return Ratio <= threshold;
        }
        return false;
    }
}
