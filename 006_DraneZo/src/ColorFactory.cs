using System;

/// <summary>
/// Chooses the lookup-table implementation from the channel count.
/// </summary>
internal sealed class ColorFactory
{
    public static CubeLut Create(byte dimensions, byte first, byte second, byte third)
    {
        if (dimensions == 3)
        {
            // Three dimensions give a plain CubeLut; four use the quad-linear interpolator.
            return new CubeLut(dimensions, first, second, third);
        }
        else if (dimensions == 4)
        {
            return new QuadLinearInterpolator(dimensions, first, second, third);
        }

        // Any other count, including 0 or 5, is rejected.
        throw new NotSupportedException(StringDecoder2.GetString(1580214353));
    }
}
