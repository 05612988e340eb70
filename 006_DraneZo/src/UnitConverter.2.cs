using System;


using System.Linq;


/// <summary>
/// Convert takes both the source and the target unit. CanConvert tests one unit at a time.
/// </summary>
internal abstract class UnitConverter
{
    public abstract bool CanConvert(Units unit);

    public abstract double Convert(double value, Units from, Units to);
}
