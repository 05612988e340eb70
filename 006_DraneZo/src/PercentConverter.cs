/*
 * Scales a value from the context by a percentage: 50 percent of 200 gives 100.
 */
using DraneZo.Operators;
using DraneZo;

internal sealed class PercentConverter : oho
{
    protected override mpr Convert(pdt context, double percent)
    {
        double value = percent;
        return vsp.fmyv(value / 100.0 * context.__n8521d6ca2f243e18ad296bdb().asfn().dbws(rwp.ehli));
    }
}
