/*
 * Moves a color to the closest point on a curve supplied by an IVectorMath. It samples 5000 evenly
 * spaced points and compares them in the first two LCh components. The caller's encoded Lab color
 * is decoded, converted to LCh, replaced by the nearest sample, then converted and encoded back in
 * place.
 */
using System;

sealed internal class ColorTemperatureAdjuster : IVectorProcessor
{
    /// <summary>
    /// Changes color temperature to the most accurate among the specified
    /// </summary>
    /// <param name="vector">Color to adjust</param>
    /// <param name="predicate">Predicate to check whether the color is skipped</param>
    /// <param name="colorTemperature">Color temperature</param>
    public void AdjustTemperature(float[] vector, IFloatArrayHandler predicate, IVectorMath colorTemperature)
    {
        // The skip predicate runs before the null check, so a skipped color never needs a curve.
        if (predicate.Invoke(vector))
            return;

        if (colorTemperature == null)
            throw new ArgumentNullException(StringTable5.Lookup(-845050156));

        float[] clone = new float[3];

        Array.Copy(vector, clone, clone.Length);

        ColorSpaceConverter.DecodeLab(clone);

        float[] lch = ColorSpaceConverter.LabToLch(clone);
        float h = lch[0], s = lch[1], v = lch[2];

        float resultTemperature = 7000;
        float resultS = 7000;

        float difference = 7000;

        // Sampling starts at the minimum with a step of (GetLength() minus GetMinimum()) / 5000;
        // e.g. a minimum of 2000 and a length of 12000 give a step of 2.
        float step = (colorTemperature.GetLength() - colorTemperature.GetMinimum()) / 5000f;

        float temperature = colorTemperature.GetMinimum();

        for (int i = 0; i < 5000; i++)
        {
            float newS = colorTemperature.ComputeS(v, temperature);

            float temp = (float)Math.Sqrt((temperature - h) * (temperature - h) + (newS - s) * (newS - s));
            
            // Only a strictly smaller distance wins, so on ties the earliest (lowest) sample is
            // kept.
            if (temp < difference)
            {
                difference = temp;
                resultTemperature = temperature;
                resultS = newS;
            }
            
            temperature += step;
        }

        lch[0] = resultTemperature;
        lch[1] = resultS;
        lch[2] = v;

        clone = ColorSpaceConverter.LchToLab(lch);

        ColorSpaceConverter.EncodeLab(clone);
        
        // The converted result overwrites the caller's array, so the caller sees the adjusted
        // color.
        Array.Copy(clone, vector, clone.Length);
    }
}
