/// <summary>
/// Accepts only the units fjbl and fjbm. Evaluate clamps non-positive values to 0, then divides
/// fjbl input by 1000 unless the output is also fjbl. Any other input is multiplied by 1000 unless
/// the output is fjbm, so 2500 from fjbl to fjbm gives 2.5.
/// </summary>
internal sealed class TimeUnitConverter2 : BinaryOperator
{
    public override bool __n82a0805e32af5023fabc75d8(Unit unit)
    {
        return (Unit.fjbl == unit) || (Unit.fjbm == unit);
    }

    public override double Evaluate(double value, Unit inputUnit, Unit outputUnit)
    {
        if (value <= 0)
        {
            value = 0.0;
        }
        if (Unit.fjbl == inputUnit)
        {
            return ScaleDown(value, outputUnit);
        }
        return ScaleUp(value, outputUnit);
    }

    static double ScaleDown(double value, Unit outputUnit)
    {
        if (outputUnit == Unit.fjbl)
        {
            return value;
        }
        return value / 1000.0;
    }

    static double ScaleUp(double value, Unit outputUnit)
    {
        if (outputUnit == Unit.fjbm)
        {
            return value;
        }
        return value * 1000.0;
    }
}
