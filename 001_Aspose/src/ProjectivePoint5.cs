/*
 * Point arithmetic on a curve in Jacobian-style coordinates: X and Y plus one Z element. The field
 * math is done by P256FieldOps over uint[] buffers from NatMath2. Add and Twice handle the
 * infinity and equal-point cases first, then compute the new coordinates while reusing a few
 * scratch buffers, so the order of steps decides which buffer is free. Subtract and Triple are
 * built from Twice and Add, and a Z of one skips multiplications.
 */
using System;

internal sealed class ProjectivePoint5 : EcPointBase
{
    internal ProjectivePoint5(Curve c, FieldElement2 e, FieldElement2 g)
        : base(c, e, g)
    {
    }

    internal ProjectivePoint5(Curve c, FieldElement2 e, FieldElement2 g, FieldElement2[] i)
        : base(c, e, g, i)
    {
    }

    /// <summary>
    /// Keeps the same X and Y with a null curve and passes no Z array.
    /// </summary>
    protected override IPoint WithoutCurve()
    {
        return new ProjectivePoint5(null, accy(), accz());
    }

    public override IPoint Add(IPoint c)
    {
        if (acdi())
        {
            return c;
        }
        if (c.acdi())
        {
            return this;
        }
        // This is reference equality only; equal coordinates held in different objects fall
        // through to the H = 0 check below.
        if (this == c)
        {
            return Twice();
        }
        Curve curve = accw();
        P192FieldElement2 x1 = (P192FieldElement2)acdc();
        P192FieldElement2 y1 = (P192FieldElement2)acdd();
        P192FieldElement2 x2 = (P192FieldElement2)c.acdc();
        P192FieldElement2 y2 = (P192FieldElement2)c.acdd();
        P192FieldElement2 z1 = (P192FieldElement2)acde()[0];
        P192FieldElement2 z2 = (P192FieldElement2)c.acde()[0];
        uint[] wide = NatMath2.bwud();
        uint[] temp1 = NatMath2.bwuc();
        uint[] temp2 = NatMath2.bwuc();
        uint[] temp3 = NatMath2.bwuc();
        bool z1IsOne = z1.IsOne();
        uint[] u2;
        uint[] s2;
        // When Z1 is one, U2 = X2 and S2 = Y2 are used directly; otherwise U2 = X2·Z1² and S2 =
        // Y2·Z1³ are built in temp1 and temp2.
        if (z1IsOne)
        {
            u2 = x2.buye;
            s2 = y2.buye;
        }
        else
        {
            s2 = temp2;
            P256FieldOps.SquareReduce(z1.buye, s2);
            u2 = temp1;
            P256FieldOps.MultiplyAndReduce(s2, x2.buye, u2);
            P256FieldOps.MultiplyAndReduce(s2, z1.buye, s2);
            P256FieldOps.MultiplyAndReduce(s2, y2.buye, s2);
        }
        bool z2IsOne = z2.IsOne();
        uint[] u1;
        uint[] s1;
        // Likewise U1 = X1·Z2² goes in wide and S1 = Y1·Z2³ in temp3, unless Z2 is one.
        if (z2IsOne)
        {
            u1 = x1.buye;
            s1 = y1.buye;
        }
        else
        {
            s1 = temp3;
            P256FieldOps.SquareReduce(z2.buye, s1);
            u1 = wide;
            P256FieldOps.MultiplyAndReduce(s1, x1.buye, u1);
            P256FieldOps.MultiplyAndReduce(s1, z2.buye, s1);
            P256FieldOps.MultiplyAndReduce(s1, y1.buye, s1);
        }
        uint[] h = NatMath2.bwuc();
        // H = U1 − U2 must be taken before R is written, since R reuses temp1, which may still
        // hold U2.
        P256FieldOps.Subtract(u1, u2, h);
        uint[] r = temp1;
        P256FieldOps.Subtract(s1, s2, r);
        // H = 0 means equal X: if R is also zero the points are equal and are doubled, otherwise
        // they are inverses and the sum is infinity.
        if (NatMath2.bwud(h))
        {
            if (NatMath2.bwud(r))
            {
                return Twice();
            }
            return curve.GetInfinity();
        }
        // temp2 held S2, last read for R, so it now takes H² and then, in place, V = H²·U1.
        uint[] hSquared = temp2;
        P256FieldOps.SquareReduce(h, hSquared);
        uint[] g = NatMath2.bwuc();
        P256FieldOps.MultiplyAndReduce(hSquared, h, g);
        uint[] v = temp2;
        P256FieldOps.MultiplyAndReduce(hSquared, u1, v);
        P256FieldOps.NegateIfOdd(g, g);
        // wide held U1, last read for V just above, so it can take the product of S1 and g here.
        NatMath2.bwuf(s1, g, wide);
        P256FieldOps.AddSmall(NatMath2.bwud(v, v, g), g);
        // temp3 held S1, already consumed, so X3 is built on it as R² minus the combined g.
        P192FieldElement2 x3 = new P192FieldElement2(temp3);
        P256FieldOps.SquareReduce(r, x3.buye);
        P256FieldOps.Subtract(x3.buye, g, x3.buye);
        P192FieldElement2 y3 = new P192FieldElement2(g);
        P256FieldOps.Subtract(v, x3.buye, y3.buye);
        P256FieldOps.Add(y3.buye, r, wide);
        P256FieldOps.ReduceWide(wide, y3.buye);
        // Z3 = H·Z1·Z2, skipping each factor that equals one.
        P192FieldElement2 z3 = new P192FieldElement2(h);
        if (!z1IsOne)
        {
            P256FieldOps.MultiplyAndReduce(z3.buye, z1.buye, z3.buye);
        }
        if (!z2IsOne)
        {
            P256FieldOps.MultiplyAndReduce(z3.buye, z2.buye, z3.buye);
        }
        FieldElement2[] zs = new FieldElement2[1] { z3 };
        return new ProjectivePoint5(curve, x3, y3, zs);
    }

    public override IPoint Twice()
    {
        if (acdi())
        {
            return this;
        }
        Curve curve = accw();
        P192FieldElement2 y1 = (P192FieldElement2)acdd();
        // A zero Y gives infinity on doubling.
        if (y1.IsZero())
        {
            return curve.GetInfinity();
        }
        P192FieldElement2 x1 = (P192FieldElement2)acdc();
        P192FieldElement2 z1 = (P192FieldElement2)acde()[0];
        uint[] t1 = NatMath2.bwuc();
        uint[] t2 = NatMath2.bwuc();
        uint[] y1Squared = NatMath2.bwuc();
        P256FieldOps.SquareReduce(y1.buye, y1Squared);
        uint[] t = NatMath2.bwuc();
        P256FieldOps.SquareReduce(y1Squared, t);
        bool z1IsOne = z1.IsOne();
        // With Z1 equal to one, z1Squared points at Z1's own buffer and is only read.
        uint[] z1Squared = z1.buye;
        if (!z1IsOne)
        {
            z1Squared = t2;
            P256FieldOps.SquareReduce(z1.buye, z1Squared);
        }
        P256FieldOps.Subtract(x1.buye, z1Squared, t1);
        uint[] m = t2;
        P256FieldOps.Multiply(x1.buye, z1Squared, m);
        P256FieldOps.MultiplyAndReduce(m, t1, m);
        P256FieldOps.AddSmall(NatMath2.bwud(m, m, m), m);
        uint[] s = y1Squared;
        P256FieldOps.MultiplyAndReduce(y1Squared, x1.buye, s);
        P256FieldOps.AddSmall(BinaryArrayEncoder.avrq(6, s, 2, 0u), s);
        P256FieldOps.AddSmall(BinaryArrayEncoder.avrn(6, t, 3, 0u, t1), t1);
        P192FieldElement2 x3 = new P192FieldElement2(t);
        P256FieldOps.SquareReduce(m, x3.buye);
        // X3 = M² − 2S, taken as two subtractions of S.
        P256FieldOps.Subtract(x3.buye, s, x3.buye);
        P256FieldOps.Subtract(x3.buye, s, x3.buye);
        P192FieldElement2 y3 = new P192FieldElement2(s);
        // Y3 = M·(S − X3) − t1.
        P256FieldOps.Subtract(s, x3.buye, y3.buye);
        P256FieldOps.MultiplyAndReduce(y3.buye, m, y3.buye);
        P256FieldOps.Subtract(y3.buye, t1, y3.buye);
        P192FieldElement2 z3 = new P192FieldElement2(m);
        // Z3 = 2·Y1, times Z1 unless Z1 is one.
        P256FieldOps.Double(y1.buye, z3.buye);
        if (!z1IsOne)
        {
            P256FieldOps.MultiplyAndReduce(z3.buye, z1.buye, z3.buye);
        }
        return new ProjectivePoint5(curve, x3, y3, new FieldElement2[1] { z3 });
    }

    /// <summary>
    /// Returns twice this point plus c. When this equals c that is Triple, infinity for this gives
    /// c, and infinity for c gives Twice. A zero Y makes twice this infinity, which leaves c.
    /// </summary>
    public override IPoint Subtract(IPoint c)
    {
        if (this == c)
        {
            return Triple();
        }
        if (acdi())
        {
            return c;
        }
        if (c.acdi())
        {
            return Twice();
        }
        if (acdd().IsZero())
        {
            return c;
        }
        return Twice().Add(c);
    }

    /// <summary>
    /// A zero Y makes twice the point infinity, so three times it is the point itself; otherwise it
    /// is Twice then Add.
    /// </summary>
    public override IPoint Triple()
    {
        if (acdi() || acdd().IsZero())
        {
            return this;
        }
        return Twice().Add(this);
    }

    public override IPoint Normalize()
    {
        if (acdi())
        {
            return this;
        }
        return new ProjectivePoint5(accw(), acdc(), acdd().Invert(), acde());
    }
}
