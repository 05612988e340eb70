/*
 * Abstract qir subclass that gives a measurement's ncb unit, decimal count, factor and name.
 */
#pragma warning disable

internal abstract class MeasurementProvider : qir
{
    public abstract ncb GetUnit();
    public abstract int GetDecimals();
    public abstract double GetFactor();
    public abstract string GetName();
}
