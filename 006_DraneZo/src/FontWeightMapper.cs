/*
 * Rounds a font weight to the nearest hundred from 100 to 900 and returns it as a FontFamily2
 * value. Weights below 0 or above 1000 throw ArgumentException.
 */
using System;

internal static class FontWeightMapper
{
    public static FontFamily2 MapToWeight(int weight)
    {
        if (weight < 0)
        {
            throw new ArgumentException(StringTable5.Lookup(-844999493), StringTable5.Lookup(-844999305));
        }
        // Each band runs from 50 below its hundred up to 49 above it. So 149 gives 100, 150 gives
        // 200 and 449 gives 400, while everything from 850 through 1000 gives 900.
        if (weight < 150)
        {
            return (FontFamily2)100;
        }
        if (weight < 250)
        {
            return (FontFamily2)200;
        }
        if (weight < 350)
        {
            return (FontFamily2)300;
        }
        if (weight < 450)
        {
            return (FontFamily2)400;
        }
        if (weight < 550)
        {
            return (FontFamily2)500;
        }
        if (weight < 650)
        {
            return (FontFamily2)600;
        }
        if (weight < 750)
        {
            return (FontFamily2)700;
        }
        if (weight < 850)
        {
            return (FontFamily2)800;
        }
        if (weight <= 1000)
        {
            return (FontFamily2)900;
        }
        throw new ArgumentException(StringTable5.Lookup(-844999493), StringTable5.Lookup(-844999300));
    }
}
