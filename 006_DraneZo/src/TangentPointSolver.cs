/*
 * Moves an out-of-gamut color onto the gamut boundary in place while keeping its hue. The color is
 * decoded to Lab and then to LCh, and a line is drawn from it to the neutral point at the hue's
 * cusp lightness. The boundary is then bisected along lightness until two boundary points lie
 * within 0.005 degrees of that line's angle, one on each side. Where the two lines intersect gives
 * the new lightness and chroma.
 */
using System;

internal sealed class TangentPointSolver : ColorAdjusterBase
{
    public void AdjustTemperature(float[] color, IFloatArrayHandler isInGamut, IVectorMath math)
    {
        if(isInGamut.Invoke(color))
        {
            return;
        }

        // The null check comes after the gamut test, so an in-gamut color returns even when math
        // is null.
        if(math==null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-845050310));
        }

        float[] lab = new float[3];
        Array.Copy(color, lab, lab.Length);
        ColorSpaceConverter.DecodeLab(lab);
        float[] lch = ColorSpaceConverter.LabToLch(lab);

        float lightness = lch[0];
        float chroma = lch[1];
        float hue = lch[2];

        float cuspLightness = math.SimpleLightness(hue);

        // Example: lightness 50, chroma 80 and cusp 70 give atan2(80, 20) ≈ 75.96 degrees.
        float targetAngle = (float)(Math.Atan2(chroma, cuspLightness - lightness) * 180d / Math.PI);

        float lowChroma, lowLightness, highChroma, highLightness;
        lowChroma = lowLightness = highChroma = highLightness = -1f;

        float previous = cuspLightness;
        float current = lightness;

        float currentChroma = math.SimpleChroma(hue, current);

        if (currentChroma < 0f) { return; }

        double angle;
        double delta;
        float saved;

        while (true)
        {

            angle = (float)Math.Atan2(currentChroma, cuspLightness - current) * 180d / Math.PI;

            delta = angle - targetAngle;

            // Continuing the example, boundary chroma 60 at lightness 50 gives atan2(60, 20) ≈
            // 71.57, a negative delta, so lightness rises by half of |70 - 50| to 60.
            if (delta <= 0d)
            {
                if (Math.Abs(delta) <= 0.005f)
                {
                    lowChroma = currentChroma;
                    lowLightness = current;

                    if (highChroma >= 0f)
                    {
                        break;
                    }
                }

                saved = current;
                current += (float)(Math.Abs(previous - current) / 2d);
                previous = saved;

            }
            else
            {

                if (Math.Abs(delta) <= 0.005f)
                {
                    highChroma = currentChroma;
                    highLightness = current;

                    if (lowChroma >= 0f)
                    {
                        break;
                    }
                }

                saved = current;
                current -= (float)(Math.Abs(previous - current) / 2d);
                previous = saved;

            }

            currentChroma = math.SimpleChroma(hue, current);
        }

        // The first line runs through the input point and (chroma 0, cusp lightness), and the
        // second joins the two boundary points; solving the two together gives the result.
        double slope1 = (cuspLightness - lightness) / (0d - chroma);
        double intercept1 = lightness - slope1 * chroma;

        double slope2 = (highLightness - lowLightness) / (highChroma - lowChroma);
        double intercept2 = lowLightness - slope2 * lowChroma;

        double resultChroma = (intercept2 - intercept1) / (slope1 - slope2);
        double resultLightness = slope1 * resultChroma + intercept1;

        lch[0] = (float)resultLightness;
        lch[1] = (float)resultChroma;
        lch[2] = hue;

        lab = ColorSpaceConverter.LchToLab(lch);
        ColorSpaceConverter.EncodeLab(lab);

        Array.Copy(lab, color, lab.Length);
    }
}
