/*
 * Point arithmetic on a binary-field curve where each point holds X, a stored L value and a single
 * Z. By the comment in Negate5, L holds Y in lambda form. Add, Twice and AddTwice build new points
 * in these projective coordinates and leave their inputs untouched. Negate5 and IsYCoordinateOdd
 * read affine information back out. Add's main path works on raw ulong word buffers through
 * BinaryFieldMath2 and FieldElementOps; the other methods use FieldElement2 operations.
 */
using System;

internal sealed class CurvePointImpl : EcPointBase2
{
    internal CurvePointImpl(Curve curve, FieldElement2 x, FieldElement2 y)
        : base(curve, x, y)
    {
    }

    internal CurvePointImpl(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
        : base(curve, x, y, zs)
    {
    }

    /// <summary>
    /// Builds the new point from accy() and accz() with a null curve reference.
    /// </summary>
    protected override IPoint CreateCopy()
    {
        return new CurvePointImpl(null, accy(), accz());
    }

    public override FieldElement2 Negate5()
    {
        FieldElement2 x = acdc();
        FieldElement2 l = acdd();

        // When acdi() is true or X is zero, the stored L is returned as it is, without conversion.
        if (acdi() || x.IsZero())
        {
            return l;
        }

        // Y is stored as lambda (X + Y/X); convert to the affine value
        FieldElement2 y = l.Add(x).Multiply(x);
        // Only the first Z is used. The division is skipped when Z is one, because dividing by one
        // would leave y unchanged.
        FieldElement2 z = acde()[0];
        if (!z.IsOne())
        {
            y = y.Divide(z);
        }

        return y;
    }

    /// <summary>
    /// In a binary field, addition is bitwise XOR. Comparing the low bits of L and X therefore
    /// gives the low bit of L + X, which under the storage rule in Negate5 is the low bit of Y/X. A
    /// zero X gives false.
    /// </summary>
    protected internal override bool IsYCoordinateOdd()
    {
        FieldElement2 x = acdc();
        if (x.IsZero())
        {
            return false;
        }

        return acdd().IsOdd() != x.IsOdd();
    }

    public override IPoint Add(IPoint b)
    {
        // When either operand reports acdi() true, the other operand is returned unchanged and no
        // arithmetic is done.
        if (acdi())
        {
            return b;
        }

        if (b.acdi())
        {
            return this;
        }

        Curve curve = accw();
        BinaryFieldElement4 x1 = (BinaryFieldElement4)acdc();
        BinaryFieldElement4 x2 = (BinaryFieldElement4)b.acdc();

        // If this point's X is zero, the operands are swapped so the x2-zero branch below handles
        // the case. If both X values are zero, the result comes from GetInfinity().
        if (x1.IsZero())
        {
            if (x2.IsZero())
            {
                return curve.GetInfinity();
            }
            return b.Add(this);
        }

        BinaryFieldElement4 l1 = (BinaryFieldElement4)acdd();
        BinaryFieldElement4 z1 = (BinaryFieldElement4)acde()[0];
        BinaryFieldElement4 l2 = (BinaryFieldElement4)b.acdd();
        BinaryFieldElement4 z2 = (BinaryFieldElement4)b.acde()[0];

        // u2 and s2 receive b's X and L multiplied by Z1. u1 and buffer receive this point's X and
        // L multiplied by Z2. Both points then share the factor Z1*Z2, and a plain copy replaces
        // the multiply whenever that Z is one.
        ulong[] buffer = BinaryArrayEncoder.avrn(13);
        ulong[] u2 = FieldElementOps.Create();
        ulong[] s2 = FieldElementOps.Create();
        ulong[] u1 = FieldElementOps.Create();

        bool z1IsOne = z1.IsOne();
        if (z1IsOne)
        {
            FieldElementOps.Copy(x2.bqdc, u2);
            FieldElementOps.Copy(l2.bqdc, s2);
        }
        else
        {
            BinaryFieldMath2.Multiply(x2.bqdc, z1.bqdc, u2);
            BinaryFieldMath2.Multiply(l2.bqdc, z1.bqdc, s2);
        }

        bool z2IsOne = z2.IsOne();
        if (z2IsOne)
        {
            FieldElementOps.Copy(x1.bqdc, u1);
            FieldElementOps.Copy(l1.bqdc, buffer);
        }
        else
        {
            BinaryFieldMath2.Multiply(x1.bqdc, z2.bqdc, u1);
            BinaryFieldMath2.Multiply(l1.bqdc, z2.bqdc, buffer);
        }

        // XorAssign folds this point's scaled L into s2, and XorTo writes u1 + u2 into buffer. A
        // zero X sum means the scaled X values match. If the L sum is also zero, the points
        // coincide and Twice() is used; otherwise the result is GetInfinity().
        BinaryFieldMath2.XorAssign(buffer, s2);
        BinaryFieldMath2.XorTo(u1, u2, buffer);
        if (FieldElementOps.IsZero(buffer))
        {
            if (FieldElementOps.IsZero(s2))
            {
                return Twice();
            }

            return curve.GetInfinity();
        }

        // When b's X is zero, the lambda formulas are bypassed. This point is normalized, its
        // affine x and y are taken from acda() and Negate5(), and the slope l = (y1 + L2) / x1
        // gives x3 = l^2 + l + x1. The affine y3 is converted back to stored form as y3 / x3 + x3,
        // with z3 from curve.CreatePoint.
        if (x2.IsZero())
        {
            IPoint normalized = acdh();
            x1 = (BinaryFieldElement4)normalized.acda();
            FieldElement2 y1 = normalized.Negate5();
            FieldElement2 l = y1.Add(l2).Divide(x1);
            FieldElement2 x3 = l.Square().Add(l).Add(x1);
            if (x3.IsZero())
            {
                return new CurvePointImpl(curve, x3, curve.GetInfinityPoint());
            }

            FieldElement2 y3 = l.Multiply(x1.Add(x3)).Add(x3).Add(y1).Divide(x3).Add(x3);
            FieldElement2 z3 = curve.CreatePoint(Org.BouncyCastle.Math.BigInteger.cjkc);
            return new CurvePointImpl(curve, x3, y3, new FieldElement2[] { z3 });
        }

        // From here, buffer holds the square of the X sum. u1 and u2 are each multiplied by the L
        // sum, and their product becomes X3. A zero X3 yields a point whose second coordinate is
        // curve.GetInfinityPoint().
        BinaryFieldMath2.Square(buffer, buffer);
        BinaryFieldMath2.Multiply(u1, s2, u1);
        BinaryFieldMath2.Multiply(u2, s2, u2);
        ulong[] x3Buffer = u1;
        BinaryFieldMath2.Multiply(x3Buffer, u2, x3Buffer);
        if (FieldElementOps.IsZero(x3Buffer))
        {
            return new CurvePointImpl(curve, new BinaryFieldElement4(x3Buffer), curve.GetInfinityPoint());
        }

        // Z3 is s2 times buffer, times Z2 when Z2 is not one. The Z1 factor is applied only after
        // the MultiplyAccumulate step for L3, which must use Z3 without it.
        ulong[] z3Buffer = s2;
        BinaryFieldMath2.Multiply(z3Buffer, buffer, z3Buffer);
        if (!z2IsOne)
        {
            BinaryFieldMath2.Multiply(z3Buffer, z2.bqdc, z3Buffer);
        }

        // The rescaled u2 plus buffer is squared into buffer, and Z3 times (L1 + Z1) is
        // accumulated onto it. Reduce then writes the result into l3Buffer. The u1, s2 and u2
        // buffers are reused in place for X3, Z3 and L3.
        ulong[] l3Buffer = u2;
        BinaryFieldMath2.XorAssign(buffer, l3Buffer);
        BinaryFieldMath2.SquareInto(l3Buffer, buffer);
        BinaryFieldMath2.XorTo(l1.bqdc, z1.bqdc, l3Buffer);
        BinaryFieldMath2.MultiplyAccumulate(z3Buffer, l3Buffer, buffer);
        BinaryFieldMath2.Reduce(buffer, l3Buffer);
        if (!z1IsOne)
        {
            BinaryFieldMath2.Multiply(z3Buffer, z1.bqdc, z3Buffer);
        }

        return new CurvePointImpl(curve, new BinaryFieldElement4(x3Buffer), new BinaryFieldElement4(l3Buffer),
            new FieldElement2[] { new BinaryFieldElement4(z3Buffer) });
    }

    public override IPoint Twice()
    {
        if (acdi())
        {
            return this;
        }

        Curve curve = accw();
        FieldElement2 x1 = acdc();
        if (x1.IsZero())
        {
            return curve.GetInfinity();
        }

        FieldElement2 l1 = acdd();
        FieldElement2 z1 = acde()[0];

        // With Z1 equal to one, Z1 squared and Z1 to the fourth are just Z1. The term t also
        // simplifies from (L1 + Z1) * L1 to L1^2 + L1, which saves multiplications.
        bool z1IsOne = z1.IsOne();
        FieldElement2 z1Squared = z1IsOne ? z1 : z1.Square();
        FieldElement2 t;
        if (z1IsOne)
        {
            t = l1.Square().Add(l1);
        }
        else
        {
            t = l1.Add(z1).Multiply(l1);
        }

        // A zero t yields a point whose second coordinate is GetInfinityPoint(). Otherwise X3 =
        // t^2, Z3 = t * Z1^2, and L3 = S * (S + t + Z1^2) + Z1^4 + X3 + Z3, where S = (L1 + X1)^2.
        if (t.IsZero())
        {
            return new CurvePointImpl(curve, t, curve.GetInfinityPoint());
        }

        FieldElement2 x3 = t.Square();
        FieldElement2 z3 = z1IsOne ? t : t.Multiply(z1Squared);
        FieldElement2 sumSquared = l1.Add(x1).Square();
        FieldElement2 z1Pow4 = z1IsOne ? z1 : z1Squared.Square();
        FieldElement2 l3 = sumSquared.Add(t).Add(z1Squared).Multiply(sumSquared).Add(z1Pow4).Add(x3).Add(z3);
        return new CurvePointImpl(curve, x3, l3, new FieldElement2[] { z3 });
    }

    public override IPoint AddTwice(IPoint b)
    {
        if (acdi())
        {
            return b;
        }
        if (b.acdi())
        {
            return Twice();
        }

        Curve curve = accw();
        FieldElement2 x1 = acdc();
        // Returns b here because Twice() of a point with zero X gives GetInfinity(), and adding b
        // to that yields b.
        if (x1.IsZero())
        {
            return b;
        }

        FieldElement2 x2 = b.acdc();
        FieldElement2 z2 = b.acde()[0];
        // The combined formula requires b to have a nonzero X and a Z of one. Any other b falls
        // back to Twice().Add(b).
        if (x2.IsZero() || !z2.IsOne())
        {
            return Twice().Add(b);
        }

        FieldElement2 l1 = acdd();
        FieldElement2 z1 = acde()[0];
        FieldElement2 l2 = b.acdd();

        FieldElement2 x1Squared = x1.Square();
        FieldElement2 l1Squared = l1.Square();
        FieldElement2 z1Squared = z1.Square();
        FieldElement2 l1z1 = l1.Multiply(z1);

        // t is the same term Twice() computes, written as L1^2 + L1*Z1. When bb is zero, a decides
        // between b.Twice() and GetInfinity().
        FieldElement2 t = l1Squared.Add(l1z1);
        FieldElement2 l2Plus1 = l2.Negate();
        FieldElement2 a = l2Plus1.Multiply(z1Squared).Add(l1Squared).MultiplyPlusProduct(t, x1Squared, z1Squared);
        FieldElement2 x2z1Squared = x2.Multiply(z1Squared);
        FieldElement2 bb = x2z1Squared.Add(t).Square();

        if (bb.IsZero())
        {
            if (a.IsZero())
            {
                return b.Twice();
            }
            return curve.GetInfinity();
        }

        if (a.IsZero())
        {
            return new CurvePointImpl(curve, a, curve.GetInfinityPoint());
        }

        // X3 = a^2 * X2 * Z1^2 and Z3 = a * bb * Z1^2. L3 squares a + bb and folds in t, l2Plus1
        // and z3 through MultiplyPlusProduct.
        FieldElement2 x3 = a.Square().Multiply(x2z1Squared);
        FieldElement2 z3 = a.Multiply(bb).Multiply(z1Squared);
        FieldElement2 l3 = a.Add(bb).Square().MultiplyPlusProduct(t, l2Plus1, z3);

        return new CurvePointImpl(curve, x3, l3, new FieldElement2[] { z3 });
    }

    public override IPoint Normalize()
    {
        if (acdi())
        {
            return this;
        }

        FieldElement2 x = acdc();
        if (x.IsZero())
        {
            return this;
        }

        // Keeps X and Z and replaces the stored L with L + Z in a new point. Points with acdi()
        // true or zero X are returned themselves.
        FieldElement2 l = acdd();
        FieldElement2 z = acde()[0];
        return new CurvePointImpl(accw(), x, l.Add(z), new FieldElement2[] { z });
    }
}
