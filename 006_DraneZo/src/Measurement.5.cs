/*
 * Pairs a double value with a utk unit.
 */
using DraneZo;

internal sealed class Measurement
{
    public double Value;

    public utk Unit;
}
