/*
 * Copies an input color value, keeping its fhvq, fhvr and fhvt components and replacing the third
 * with evah().clxa() scaled to 0–255.
 */
using System;
using DraneZo.Text;
using DraneZo.Operators;

internal sealed class AlphaColorScaler : ColorTransform2
{
    public override ActionType __n39bada0e16d6b1085409eb16(ActionType a)
    {
        int first = a.fhvq();
        int second = a.fhvr();
        // A clxa() of 0.5 gives Math.Round(127.5), which is 128 under banker's rounding.
        return new ActionType(first, second, (int)System.Math.Round(255d * evah().clxa()), a.fhvt());
    }

    protected override ColorTransform2 CreateCopy()
    {
        return new AlphaColorScaler();
    }
}
