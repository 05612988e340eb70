/*
 * Returns percent of the bounds' diagonal divided by √2. For width 3, height 4 and 50%, that is
 * 0.5 × 5 / 1.414 ≈ 1.77.
 */
using System;

internal sealed class DiameterCalculator : mvb
{
    protected override kny ComputeSpread(vzs bounds, double percent)
    {
        double factor = percent / 100d;
        double widthSquared = Math.Pow(bounds.__n60806145ea67c806dec07aaa().donm().cxvc(gjh.btfk), 2d);
        // Both sides are converted through cxvc(gjh.btfk) before squaring, so the result is in
        // that unit.
        jgy spread = oxe.dxpf(factor * (Math.Sqrt(widthSquared + Math.Pow(bounds.__n60806145ea67c806dec07aaa().dono().cxvc(gjh.btfk), 2d)) / Math.Sqrt(2d)));
        return spread;
    }
}
