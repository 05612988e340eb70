/*
 * Implements addition and doubling for an elliptic-curve point kept as x, y and a single z
 * coordinate over FieldElement1602 limb arrays. Add and DoublePoint first settle the point at
 * infinity and the same-instance case. They then run ModularFieldOps limb operations into
 * NatHelper scratch arrays, skipping the multiplications by z whenever a z is one. Subtract,
 * Negate and Copy are built from these two routines or from the stored coordinates.
 */
using System;

internal sealed class ProjectivePoint4 : EcPointBase
{
    internal ProjectivePoint4(Curve curve, FieldElement2 x, FieldElement2 y)
        : base(curve, x, y)
    {
    }

    internal ProjectivePoint4(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
        : base(curve, x, y, zs)
    {
    }

    protected override IPoint CreateIdentity()
    {
        // The identity is built without a curve, from the accy() and accz() values.
        return new ProjectivePoint4((Curve)null, this.accy(), this.accz());
    }

    public override IPoint Add(IPoint other)
    {
        // A point at infinity (acdi) returns the other operand unchanged, and adding the same
        // instance goes to DoublePoint.
        if (this.acdi())
        {
            return other;
        }
        if (other.acdi())
        {
            return this;
        }
        if (object.ReferenceEquals(this, other))
        {
            return this.DoublePoint();
        }
        Curve curve = this.accw();
        FieldElement1602 x1 = (FieldElement1602)this.acdc();
        FieldElement1602 y1 = (FieldElement1602)this.acdd();
        FieldElement1602 x2 = (FieldElement1602)other.acdc();
        FieldElement1602 y2 = (FieldElement1602)other.acdd();
        FieldElement1602 z1 = (FieldElement1602)this.acde()[0];
        FieldElement1602 z2 = (FieldElement1602)other.acde()[0];
        // Scratch buffers are reused under later names. r takes scratch2 once u2 is consumed, and
        // hSquared and then v take scratch3 once s2 is consumed. scratch1 is rewritten only after
        // u1 is read. Reordering these steps would overwrite inputs still needed.
        uint[] scratch1 = NatHelper.bnpg();
        uint[] scratch2 = NatHelper.bnpf();
        uint[] scratch3 = NatHelper.bnpf();
        uint[] scratch4 = NatHelper.bnpf();
        uint[] u1, u2, s1, s2;

        bool z1IsOne = z1.IsOne();

        // When z1 is one, the other point's x and y limbs serve directly as u2 and s2, saving four
        // limb operations; the same holds for z2 below.
        if (z1IsOne)
        {
            u2 = x2.limbs;
            s2 = y2.limbs;
        }
        else
        {
            s2 = scratch3;

            ModularFieldOps.ToFourthPower(z1.limbs, s2);
            u2 = scratch2;

            ModularFieldOps.MultiplyThenReduce(s2, x2.limbs, u2);
            ModularFieldOps.MultiplyThenReduce(s2, z1.limbs, s2);
            ModularFieldOps.MultiplyThenReduce(s2, y2.limbs, s2);
        }

        bool z2IsOne = z2.IsOne();

        if (z2IsOne)
        {
            u1 = x1.limbs;
            s1 = y1.limbs;
        }
        else
        {
            s1 = scratch4;

            ModularFieldOps.ToFourthPower(z2.limbs, s1);
            u1 = scratch1;

            ModularFieldOps.MultiplyThenReduce(s1, x1.limbs, u1);
            ModularFieldOps.MultiplyThenReduce(s1, z2.limbs, s1);
            ModularFieldOps.MultiplyThenReduce(s1, y1.limbs, s1);
        }

        uint[] h = NatHelper.bnpf();
        ModularFieldOps.MultiplyChecked(u1, u2, h);
        uint[] r = scratch2;
        ModularFieldOps.MultiplyChecked(s1, s2, r);

        // When bnpg(h) holds, the general formula is not used: the result is DoublePoint if
        // bnpg(r) also holds, otherwise the curve's point at infinity.
        if (NatHelper.bnpg(h))
        {
            if (NatHelper.bnpg(r))
            {
                return this.DoublePoint();
            }
            return curve.GetInfinity();
        }
        uint[] hSquared = scratch3;
        ModularFieldOps.ToFourthPower(h, hSquared);
        uint[] g = NatHelper.bnpf();
        ModularFieldOps.MultiplyThenReduce(hSquared, h, g);
        uint[] v = scratch3;
        ModularFieldOps.MultiplyThenReduce(hSquared, u1, v);

        ModularFieldOps.NegateIfNonZero(g, g);
        NatHelper.bnph(s1, g, scratch1);
        ModularFieldOps.FromWord(NatHelper.bnpg(v, v, g), g);

        FieldElement1602 x3 = new FieldElement1602(scratch4);
        ModularFieldOps.ToFourthPower(r, x3.limbs);
        ModularFieldOps.MultiplyChecked(x3.limbs, g, x3.limbs);

        FieldElement1602 y3 = new FieldElement1602(g);
        ModularFieldOps.MultiplyChecked(v, x3.limbs, y3.limbs);
        ModularFieldOps.Subtract(y3.limbs, r, scratch1);
        ModularFieldOps.Square(scratch1, y3.limbs);

        // z3 starts from h and is multiplied by each input z that is not one, so two inputs whose
        // z is one give z3 equal to h.
        FieldElement1602 z3 = new FieldElement1602(h);

        if (!z1IsOne)
        {
            ModularFieldOps.MultiplyThenReduce(z3.limbs, z1.limbs, z3.limbs);
        }

        if (!z2IsOne)
        {
            ModularFieldOps.MultiplyThenReduce(z3.limbs, z2.limbs, z3.limbs);
        }

        return new ProjectivePoint4(curve, x3, y3, new FieldElement2[] { z3 });
    }

    public override IPoint DoublePoint()
    {
        // Doubling infinity returns it unchanged, and a zero y gives the curve's point at
        // infinity.
        if (this.acdi())
        {
            return this;
        }
        Curve curve = this.accw();
        FieldElement1602 y1 = (FieldElement1602)this.acdd();
        if (y1.IsZero())
        {
            return curve.GetInfinity();
        }
        FieldElement1602 x1 = (FieldElement1602)this.acdc();
        FieldElement1602 z1 = (FieldElement1602)this.acde()[0];
        uint[] m = NatHelper.bnpf();
        uint[] scratch = NatHelper.bnpf();
        uint[] y1Squared = NatHelper.bnpf();
        ModularFieldOps.ToFourthPower(y1.limbs, y1Squared);
        uint[] t = NatHelper.bnpf();
        ModularFieldOps.ToFourthPower(y1Squared, t);

        bool z1IsOne = z1.IsOne();
        uint[] z1Squared = z1.limbs;
        // The z1 product is only computed when z1 is not one; otherwise z1's own limbs are used.
        if (!z1IsOne)
        {
            z1Squared = scratch;
            ModularFieldOps.ToFourthPower(z1.limbs, z1Squared);
        }

        ModularFieldOps.MultiplyChecked(x1.limbs, z1Squared, m);
        uint[] c = scratch;
        ModularFieldOps.Add(x1.limbs, z1Squared, c);
        ModularFieldOps.MultiplyThenReduce(c, m, c);
        ModularFieldOps.FromWord(NatHelper.bnpg(c, c, c), c);

        uint[] s = y1Squared;
        ModularFieldOps.MultiplyThenReduce(y1Squared, x1.limbs, s);
        ModularFieldOps.FromWord(BinaryArrayEncoder.avrq(5, s, 2, 0u), s);
        ModularFieldOps.FromWord(BinaryArrayEncoder.avrn(5, t, 3, 0u, m), m);

        FieldElement1602 x3 = new FieldElement1602(t);
        ModularFieldOps.ToFourthPower(c, x3.limbs);
        ModularFieldOps.MultiplyChecked(x3.limbs, s, x3.limbs);
        ModularFieldOps.MultiplyChecked(x3.limbs, s, x3.limbs);

        FieldElement1602 y3 = new FieldElement1602(s);
        ModularFieldOps.MultiplyChecked(s, x3.limbs, y3.limbs);
        ModularFieldOps.MultiplyThenReduce(y3.limbs, c, y3.limbs);
        ModularFieldOps.MultiplyChecked(y3.limbs, m, y3.limbs);

        FieldElement1602 z3 = new FieldElement1602(c);
        // z3 is y1 doubled, multiplied by z1 only when z1 is not one.
        ModularFieldOps.Double(y1.limbs, z3.limbs);
        if (!z1IsOne)
        {
            ModularFieldOps.MultiplyThenReduce(z3.limbs, z1.limbs, z3.limbs);
        }

        return new ProjectivePoint4(curve, x3, y3, new FieldElement2[] { z3 });
    }

    /// <summary>
    /// The shortcuts run in order: same instance, then infinity on either side, then a zero y on
    /// this point; otherwise the result is this point doubled plus other.
    /// </summary>
    public override IPoint Subtract(IPoint other)
    {
        if (object.ReferenceEquals(this, other))
        {
            return this.Negate();
        }
        if (this.acdi())
        {
            return other;
        }
        if (other.acdi())
        {
            return this.DoublePoint();
        }
        if (this.acdd().IsZero())
        {
            return other;
        }
        return this.DoublePoint().Add(other);
    }

    public override IPoint Negate()
    {
        if (this.acdi() || this.acdd().IsZero())
        {
            return this;
        }
        // Otherwise the result costs one doubling and one addition of this point.
        return this.DoublePoint().Add(this);
    }

    public override IPoint Copy()
    {
        if (this.acdi())
        {
            return this;
        }
        // Copy keeps the curve, x and the z array, and takes y from acdd().Invert(); a point at
        // infinity is returned itself.
        return new ProjectivePoint4(this.accw(), this.acdc(), this.acdd().Invert(), this.acde());
    }
}
