/*
 * Multiplies a curve point by a scalar by splitting the scalar into two parts with an
 * IValueSplitter. The constructor requires a curve with a known order. MultiplyCore rejects points
 * from any other curve, passes the scalar through cjlc with the order, and then calls
 * MultiplyWnafEndo when IsScoped holds; otherwise it calls MultiplyWnafSigned over the point and
 * the point mapped by ScalarSplitter.Materialize.
 */
using System;

internal sealed class GlvPointMultiplier : PointMultiplierBase
{
    protected readonly Curve curve;
    protected readonly IValueSplitter domainParams;

    public GlvPointMultiplier(Curve curve, IValueSplitter splitter)
    {
        if (curve == null || curve.GetOrder() == null)
        {
            throw new ArgumentException(StringTable.xjd(-301830463), StringTable.xjd(-301830631));
        }

        this.curve = curve;
        this.domainParams = splitter;
    }

    protected override IPoint MultiplyCore(IPoint point, Org.BouncyCastle.Math.BigInteger scalar)
    {
        if (!this.curve.IsEqualTo(point.accw()))
        {
            throw new InvalidOperationException();
        }
        // The order is read from the point's curve, which the check above has matched to the
        // stored curve.
        Org.BouncyCastle.Math.BigInteger order = point.accw().GetOrder();
        Org.BouncyCastle.Math.BigInteger[] parts = this.domainParams.SplitValue(scalar.cjlc(order));
        Org.BouncyCastle.Math.BigInteger first = parts[0];
        Org.BouncyCastle.Math.BigInteger second = parts[1];
        if (this.domainParams.IsScoped())
        {
            return PointMath.MultiplyWnafEndo(this.domainParams, point, first, second);
        }

        IPoint mapped = ScalarSplitter.Materialize(this.domainParams, point);
        return PointMath.MultiplyWnafSigned(point, first, mapped, second);
    }
}
