/*
 * Handles sign and edge cases so subclasses implement MultiplyCore for positive scalars only. A
 * zero scalar or a point at infinity yields the curve's infinity, and a negative k negates the
 * product for |k|. Every other result passes through Normalize.
 */
using Org.BouncyCastle.Math;

internal abstract class PointMultiplierBase
    : IMultiplier
{
    protected abstract IPoint MultiplyCore(IPoint point, BigInteger scalar);
    protected PointMultiplierBase()
    {
    }

    public virtual IPoint Multiply(IPoint p, BigInteger k)
    {
        int sign = k.GetSignValue();
        if (sign == 0 || p.IsInfinity())
            return p.GetCurve().GetInfinity();

        IPoint positive = MultiplyCore(p, k.Abs());
        IPoint result = sign > 0 ? positive : positive.Negate();
        return Normalize(result);
    }

    protected virtual IPoint Normalize(IPoint point)
    {
        return PointMath.RequireNormalized(point);
    }
}
