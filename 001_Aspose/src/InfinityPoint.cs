/// <summary>
/// Elliptic-curve point whose coordinates are kept as x, l and a single z value. It provides
/// addition, doubling, a combined double-and-add and negation. Each operation first handles the
/// infinity point (acdi()) and points whose x is zero, then works on the remaining cases. Add uses
/// word arrays and hqa routines on FieldElement4 values, while the other operations use
/// FieldElement2 methods. Results are new InfinityPoint instances on the same curve; where a
/// computed x3 is zero, the second coordinate comes from curve.GetInfinityPoint().
/// </summary>
internal sealed class InfinityPoint
    : EcPointBase2
{
    internal InfinityPoint(Curve c, FieldElement2 d, FieldElement2 e)
        : base(c, d, e)
    {
    }

    internal InfinityPoint(Curve c, FieldElement2 d, FieldElement2 e, FieldElement2[] f)
        : base(c, d, e, f)
    {
    }

    protected override IPoint CreateInstance()
    {
        // The copy keeps the values from accy() and accz() and has no curve.
        return new InfinityPoint(null, accy(), accz());
    }

    /// <summary>
    /// Derives y as (l + x)·x, divided by z when z is not one. For the infinity point, or when x is
    /// zero, it returns l unchanged.
    /// </summary>
    public override FieldElement2 Twice()
    {
        FieldElement2 x = acdc(), l = acdd();
        if (acdi() || x.IsZero())
            return l;

        FieldElement2 y = l.Add(x).Multiply(x);

        FieldElement2 z = acde()[0];
        if (!z.IsOne())
        {
            y = y.Divide(z);
        }

        return y;
    }

    /// <summary>
    /// Returns false when x is zero; otherwise returns true when the IsOdd results of l and x
    /// differ.
    /// </summary>
    protected internal override bool IsDoubleEqual()
    {
        FieldElement2 x = acdc();
        if (x.IsZero())
        {
            return false;
        }

        FieldElement2 l = acdd();

        return l.IsOdd() != x.IsOdd();
    }

    public override IPoint Add(IPoint b)
    {
        // If either operand is the infinity point, the other one is returned.
        if (acdi()) return b;
        if (b.acdi()) return this;

        Curve curve = accw();
        FieldElement4 x1 = (FieldElement4)acdc();
        FieldElement4 x2 = (FieldElement4)b.acdc();

        // If x1 is zero the operands are swapped. Both x values zero gives the curve's infinity;
        // otherwise b.Add(this) runs with this point as the argument, so the x2-zero branch below
        // handles it.
        if (x1.IsZero())
        {
            if (x2.IsZero())
                return curve.GetInfinity();

            return b.Add(this);
        }

        FieldElement4 l1 = (FieldElement4)acdd();
        FieldElement4 z1 = (FieldElement4)acde()[0];
        FieldElement4 l2 = (FieldElement4)b.acdd();
        FieldElement4 z2 = (FieldElement4)b.acde()[0];

        ulong[] tt0 = BinaryArrayEncoder.avrn(9);
        ulong[] u2 = FiveWordMath.Create();
        ulong[] s2 = FiveWordMath.Create();
        ulong[] u1 = FiveWordMath.Create();

        // When z1 is one, x2 and l2 are copied instead of going through hqa.bjem with z1. z2 gets
        // the same shortcut for x1 and l1.
        bool z1IsOne = z1.IsOne();
        if (z1IsOne)
        {
            FiveWordMath.Copy(x2.bruj, u2);
            FiveWordMath.Copy(l2.bruj, s2);
        }
        else
        {
            hqa.bjem(x2.bruj, z1.bruj, u2);
            hqa.bjem(l2.bruj, z1.bruj, s2);
        }

        bool z2IsOne = z2.IsOne();
        if (z2IsOne)
        {
            FiveWordMath.Copy(x1.bruj, u1);
            FiveWordMath.Copy(l1.bruj, tt0);
        }
        else
        {
            hqa.bjem(x1.bruj, z2.bruj, u1);
            hqa.bjem(l1.bruj, z2.bruj, tt0);
        }

        hqa.bjek(tt0, s2);
        hqa.bjej(u1, u2, tt0);

        // When tt0 comes out zero, the result is Double() if s2 is also zero, and the curve's
        // infinity otherwise.
        if (FiveWordMath.IsZero(tt0))
        {
            if (FiveWordMath.IsZero(s2))
                return Double();

            return curve.GetInfinity();
        }

        // With x2 zero, this point is replaced by acdh(), whose acda() value and Twice() give x1
        // and y1. The new l and x3 follow from them, and z3 is built from BigInteger.cjkc.
        if (x2.IsZero())
        {
            IPoint p = acdh();
            x1 = (FieldElement4)p.acda();
            FieldElement2 y1 = p.Twice();

            FieldElement2 l = y1.Add(l2).Divide(x1);
            FieldElement2 x3 = l.Square().Add(l).Add(x1);
            // An x3 of zero yields a point whose second coordinate is curve.GetInfinityPoint();
            // the word-array path below applies the same rule.
            if (x3.IsZero())
            {
                return new InfinityPoint(curve, x3, curve.GetInfinityPoint());
            }

            FieldElement2 l3 = l.Multiply(x1.Add(x3)).Add(x3).Add(y1).Divide(x3).Add(x3);
            FieldElement2 z3 = curve.CreatePoint(Org.BouncyCastle.Math.BigInteger.cjkc);

            return new InfinityPoint(curve, x3, l3, new FieldElement2[] { z3 });
        }

        hqa.bjep(tt0, tt0);
        hqa.bjem(u1, s2, u1);
        hqa.bjem(u2, s2, u2);

        // The result words reuse the input buffers: x3 lives in u1, z3 in s2 and l3 in u2. Each
        // input must therefore no longer be needed when its buffer is overwritten.
        ulong[] x3Words = u1;
        hqa.bjem(x3Words, u2, x3Words);
        if (FiveWordMath.IsZero(x3Words))
        {
            return new InfinityPoint(curve, new FieldElement4(x3Words), curve.GetInfinityPoint());
        }

        ulong[] z3Words = s2;
        hqa.bjem(z3Words, tt0, z3Words);
        // Extra z factors are applied only when the input's z is not one, matching the copy
        // shortcut above.
        if (!z2IsOne)
        {
            hqa.bjem(z3Words, z2.bruj, z3Words);
        }

        ulong[] l3Words = u2;
        hqa.bjek(tt0, l3Words);
        hqa.bjer(l3Words, tt0);
        hqa.bjej(l1.bruj, z1.bruj, l3Words);
        hqa.bjen(z3Words, l3Words, tt0);
        hqa.bjen(tt0, l3Words);

        if (!z1IsOne)
        {
            hqa.bjem(z3Words, z1.bruj, z3Words);
        }

        return new InfinityPoint(curve, new FieldElement4(x3Words), new FieldElement4(l3Words), new FieldElement2[] { new FieldElement4(z3Words) });
    }

    /// <summary>
    /// Infinity doubles to itself, and x zero gives the curve's infinity. With z one, z1Sq and t2
    /// reuse z1 and t is l1² + l1, which saves a square and a multiply.
    /// </summary>
    public override IPoint Double()
    {
        if (acdi()) return this;

        Curve curve = accw();
        FieldElement2 x1 = acdc();
        if (x1.IsZero())
            return curve.GetInfinity();

        FieldElement2 l1 = acdd(), z1 = acde()[0];
        bool z1IsOne = z1.IsOne();
        FieldElement2 z1Sq = z1IsOne ? z1 : z1.Square();
        FieldElement2 t;
        if (z1IsOne)
        {
            t = l1.Square().Add(l1);
        }
        else
        {
            t = l1.Add(z1).Multiply(l1);
        }

        // A zero t yields a point whose x3 is t and whose second coordinate comes from
        // curve.GetInfinityPoint().
        if (t.IsZero())
        {
            return new InfinityPoint(curve, t, curve.GetInfinityPoint());
        }

        FieldElement2 x3 = t.Square();
        FieldElement2 z3 = z1IsOne ? t : t.Multiply(z1Sq);

        FieldElement2 t1 = l1.Add(x1).Square();
        FieldElement2 t2 = z1IsOne ? z1 : z1Sq.Square();

        FieldElement2 l3 = t1.Add(t).Add(z1Sq).Multiply(t1).Add(t2).Add(x3).Add(z3);

        return new InfinityPoint(curve, x3, l3, new FieldElement2[] { z3 });
    }

    /// <summary>
    /// Combines doubling this point with adding b. If this point is at infinity it returns b, if b
    /// is at infinity it returns Double(), and if x1 is zero it returns b.
    /// </summary>
    public override IPoint Subtract(IPoint b)
    {
        if (acdi()) return b;
        if (b.acdi()) return Double();

        Curve curve = accw();
        FieldElement2 x1 = acdc();
        if (x1.IsZero())
            return b;

        FieldElement2 x2 = b.acdc();
        FieldElement2 z2 = b.acde()[0];
        // The single-pass formula below needs b to have a nonzero x and a z equal to one;
        // otherwise the method doubles and then adds.
        if (x2.IsZero() || !z2.IsOne())
            return Double().Add(b);

        FieldElement2 l1 = acdd(), z1 = acde()[0];
        FieldElement2 l2 = b.acdd();

        FieldElement2 x1Sq = x1.Square();
        FieldElement2 l1Sq = l1.Square();
        FieldElement2 z1Sq = z1.Square();
        FieldElement2 l1Z1 = l1.Multiply(z1);

        FieldElement2 t = l1Sq.Add(l1Z1);
        FieldElement2 l2Neg = l2.Negate();
        FieldElement2 a = l2Neg.Multiply(z1Sq).Add(l1Sq).MultiplyPlusProduct(t, x1Sq, z1Sq);
        FieldElement2 x2Z1Sq = x2.Multiply(z1Sq);
        FieldElement2 bb = x2Z1Sq.Add(t).Square();

        // When bb is zero, the result is b.Double() if a is also zero and infinity otherwise. When
        // only a is zero, the second coordinate comes from curve.GetInfinityPoint().
        if (bb.IsZero())
        {
            if (a.IsZero())
            {
                return b.Double();
            }

            return curve.GetInfinity();
        }
        if (a.IsZero())
        {
            return new InfinityPoint(curve, a, curve.GetInfinityPoint());
        }

        FieldElement2 x3 = a.Square().Multiply(x2Z1Sq);
        FieldElement2 z3 = a.Multiply(bb).Multiply(z1Sq);
        FieldElement2 l3 = a.Add(bb).Square().MultiplyPlusProduct(t, l2Neg, z3);

        return new InfinityPoint(curve, x3, l3, new FieldElement2[] { z3 });
    }

    /// <summary>
    /// Infinity and x-zero points are returned unchanged; otherwise x and z are kept and l becomes
    /// l + z.
    /// </summary>
    public override IPoint Negate12()
    {
        if (acdi()) return this;

        FieldElement2 x = acdc();
        if (x.IsZero())
            return this;

        FieldElement2 l = acdd(), z = acde()[0];
        return new InfinityPoint(accw(), x, l.Add(z), new FieldElement2[] { z });
    }
}
