/*
 * Implements point operations for a curve whose coordinates are SecT521FieldElement values held as
 * x, y and a single z. Add and Double work on raw uint arrays through FieldArithmetic2, using
 * scratch arrays from BinaryArrayEncoder.avrm: 17 words for values and 33 for the scratch tt that
 * every multiply and square takes. Several scratch arrays are reused for successive intermediates,
 * so the order of steps decides what each array holds at any moment. Subtract and Halve are
 * expressed through Double and Add, and ToProjective rebuilds the point with an inverted y.
 */
using System;

internal sealed class BinaryCurvePoint5 : EcPointBase
{
    internal BinaryCurvePoint5(Curve curve, FieldElement2 x, FieldElement2 y)
        : base(curve, x, y)
    {
    }

    internal BinaryCurvePoint5(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
        : base(curve, x, y, zs)
    {
    }

    protected override IPoint CreateInfinity()
    {
        // The infinity point has no curve attached; its coordinates come from accy() and accz().
        return new BinaryCurvePoint5(null, accy(), accz());
    }

    public override IPoint Add(IPoint e)
    {
        if (acdi())
        {
            return e;
        }

        if (e.acdi())
        {
            return this;
        }

        // This compares references, so an equal point held in another object takes the general
        // path and is caught later by the t and r tests.
        if (this == e)
        {
            return Double();
        }

        Curve curve = accw();
        SecT521FieldElement x1 = (SecT521FieldElement)acdc();
        SecT521FieldElement y1 = (SecT521FieldElement)acdd();
        SecT521FieldElement x2 = (SecT521FieldElement)e.acdc();
        SecT521FieldElement y2 = (SecT521FieldElement)e.acdd();
        SecT521FieldElement z1 = (SecT521FieldElement)acde()[0];
        SecT521FieldElement z2 = (SecT521FieldElement)e.acde()[0];

        uint[] tt = BinaryArrayEncoder.avrm(33);
        uint[] t1 = BinaryArrayEncoder.avrm(17);
        uint[] t2 = BinaryArrayEncoder.avrm(17);
        uint[] t3 = BinaryArrayEncoder.avrm(17);
        uint[] t4 = BinaryArrayEncoder.avrm(17);

        bool z1Flag = z1.IsZero();
        uint[] u2;
        uint[] s2;
        // When z1 reports zero, x2 and y2 are used as they are; otherwise u2 = z1²·x2 and s2 =
        // z1³·y2 are built in t2 and t3.
        if (z1Flag)
        {
            u2 = x2.Words;
            s2 = y2.Words;
        }
        else
        {
            s2 = t3;
            FieldArithmetic2.SquareWithTemp(z1.Words, s2, tt);
            u2 = t2;
            FieldArithmetic2.MultiplyUsing(s2, x2.Words, u2, tt);
            FieldArithmetic2.MultiplyUsing(s2, z1.Words, s2, tt);
            FieldArithmetic2.MultiplyUsing(s2, y2.Words, s2, tt);
        }

        bool z2Flag = z2.IsZero();
        uint[] u1;
        uint[] s1;
        // This mirrors the step above for the other operand: u1 = z2²·x1 and s1 = z2³·y1 are built
        // in t1 and t4, unless z2 reports zero.
        if (z2Flag)
        {
            u1 = x1.Words;
            s1 = y1.Words;
        }
        else
        {
            s1 = t4;
            FieldArithmetic2.SquareWithTemp(z2.Words, s1, tt);
            u1 = t1;
            FieldArithmetic2.MultiplyUsing(s1, x1.Words, u1, tt);
            FieldArithmetic2.MultiplyUsing(s1, z2.Words, s1, tt);
            FieldArithmetic2.MultiplyUsing(s1, y1.Words, s1, tt);
        }

        uint[] t = BinaryArrayEncoder.avrm(17);
        FieldArithmetic2.Subtract(u1, u2, t);
        // r reuses t2, which held u2. u2 was already consumed by the subtraction into t, so
        // overwriting t2 does not disturb t.
        uint[] r = t2;
        FieldArithmetic2.Subtract(s1, s2, r);
        // avrw is applied to t and then to r. When it holds for both, the call falls back to
        // Double(); when it holds for t alone, the curve's infinity is returned.
        if (BinaryArrayEncoder.avrw(17, t))
        {
            if (BinaryArrayEncoder.avrw(17, r))
            {
                return Double();
            }

            return curve.GetInfinity();
        }

        // hSquared takes over t3, whose s2 value was last read by the subtraction into r.
        uint[] hSquared = t3;
        FieldArithmetic2.SquareWithTemp(t, hSquared, tt);
        uint[] tVT = BinaryArrayEncoder.avrm(17);
        FieldArithmetic2.MultiplyUsing(hSquared, t, tVT, tt);
        uint[] tVS = t3;
        FieldArithmetic2.MultiplyUsing(hSquared, u1, tVS, tt);
        // t1 may be u1's array, but u1 was last read in the line above, so t1 can now receive
        // s1·tVT.
        FieldArithmetic2.MultiplyUsing(s1, tVT, t1, tt);
        SecT521FieldElement x3 = new SecT521FieldElement(t4);
        // x3 = r² + tVT − 2·tVS, with tVS subtracted twice in place.
        FieldArithmetic2.SquareWithTemp(r, x3.Words, tt);
        FieldArithmetic2.Add(x3.Words, tVT, x3.Words);
        FieldArithmetic2.Subtract(x3.Words, tVS, x3.Words);
        FieldArithmetic2.Subtract(x3.Words, tVS, x3.Words);
        SecT521FieldElement y3 = new SecT521FieldElement(tVT);
        // y3 = (tVS − x3)·r − t1; the product passes through t2 before the final subtraction.
        FieldArithmetic2.Subtract(tVS, x3.Words, y3.Words);
        FieldArithmetic2.MultiplyUsing(y3.Words, r, t2, tt);
        FieldArithmetic2.Subtract(t2, t1, y3.Words);
        // z3 starts from t and is multiplied by each input z that did not report zero.
        SecT521FieldElement z3 = new SecT521FieldElement(t);
        if (!z1Flag)
        {
            FieldArithmetic2.MultiplyUsing(z3.Words, z1.Words, z3.Words, tt);
        }

        if (!z2Flag)
        {
            FieldArithmetic2.MultiplyUsing(z3.Words, z2.Words, z3.Words, tt);
        }

        FieldElement2[] zs = new FieldElement2[] { z3 };
        return new BinaryCurvePoint5(curve, x3, y3, zs);
    }

    public override IPoint Double()
    {
        if (acdi())
        {
            return this;
        }

        Curve curve = accw();
        uint[] tt = BinaryArrayEncoder.avrm(33);
        uint[] t1 = BinaryArrayEncoder.avrm(17);
        uint[] t2 = BinaryArrayEncoder.avrm(17);
        SecT521FieldElement y1 = (SecT521FieldElement)acdd();
        // When y1 reports one, doubling returns the curve's infinity.
        if (y1.IsOne())
        {
            return curve.GetInfinity();
        }

        SecT521FieldElement x1 = (SecT521FieldElement)acdc();
        SecT521FieldElement z1 = (SecT521FieldElement)acde()[0];
        uint[] t3 = BinaryArrayEncoder.avrm(17);
        uint[] y1Squared = t3;
        // y1Squared holds y1², and t then holds y1⁴; t feeds t1 later in the method.
        FieldArithmetic2.SquareWithTemp(y1.Words, y1Squared, tt);
        uint[] t = BinaryArrayEncoder.avrm(17);
        FieldArithmetic2.SquareWithTemp(y1Squared, t, tt);
        // When z1 reports zero, the sum and difference below use z1's own words instead of z1².
        bool z1Flag = z1.IsZero();
        uint[] z1Squared = z1.Words;
        if (!z1Flag)
        {
            z1Squared = t2;
            FieldArithmetic2.SquareWithTemp(z1.Words, z1Squared, tt);
        }

        // m = (x1 + z1²)(x1 − z1²) before avrn and ReduceInPlace process it further in place.
        FieldArithmetic2.Subtract(x1.Words, z1Squared, t1);
        uint[] m = t2;
        FieldArithmetic2.Add(x1.Words, z1Squared, m);
        FieldArithmetic2.MultiplyUsing(m, t1, m, tt);
        BinaryArrayEncoder.avrn(17, m, m, m);
        FieldArithmetic2.ReduceInPlace(m);
        // s shares y1Squared's array, and this multiply consumes that value: s = y1²·x1, which is
        // then passed to avrq with 2 and reduced.
        uint[] s = y1Squared;
        FieldArithmetic2.MultiplyUsing(y1Squared, x1.Words, s, tt);
        BinaryArrayEncoder.avrq(17, s, 2, 0u);
        FieldArithmetic2.ReduceInPlace(s);
        // t1 is rebuilt from t (y1⁴) through avrn with 3 and reduced, replacing the x1 − z1² value
        // that is no longer needed.
        BinaryArrayEncoder.avrn(17, t, 3, 0u, t1);
        FieldArithmetic2.ReduceInPlace(t1);
        SecT521FieldElement x3 = new SecT521FieldElement(t);
        // x3 = m² − 2s; y3 = (s − x3)·m − t1; z3 is y1 doubled, multiplied by z1 unless z1 reports
        // zero.
        FieldArithmetic2.SquareWithTemp(m, x3.Words, tt);
        FieldArithmetic2.Subtract(x3.Words, s, x3.Words);
        FieldArithmetic2.Subtract(x3.Words, s, x3.Words);
        SecT521FieldElement y3 = new SecT521FieldElement(s);
        FieldArithmetic2.Subtract(s, x3.Words, y3.Words);
        FieldArithmetic2.MultiplyUsing(y3.Words, m, y3.Words, tt);
        FieldArithmetic2.Subtract(y3.Words, t1, y3.Words);
        SecT521FieldElement z3 = new SecT521FieldElement(m);
        FieldArithmetic2.Double(y1.Words, z3.Words);
        if (!z1Flag)
        {
            FieldArithmetic2.MultiplyUsing(z3.Words, z1.Words, z3.Words, tt);
        }

        FieldElement2[] zs = new FieldElement2[] { z3 };
        return new BinaryCurvePoint5(curve, x3, y3, zs);
    }

    public override IPoint Subtract(IPoint e)
    {
        // Subtracting a point from itself is routed to Halve(). The remaining cases check acdi()
        // on each side, then a zero y on this point, before falling back to Double().Add(e).
        if (this == e)
        {
            return Halve();
        }

        if (acdi())
        {
            return e;
        }

        if (e.acdi())
        {
            return Double();
        }

        if (acdd().IsZero())
        {
            return e;
        }

        return Double().Add(e);
    }

    public override IPoint Halve()
    {
        // When acdi() is true or y is zero, the point is returned unchanged; otherwise the result
        // is Double() of this point added to the point itself.
        if (acdi() || acdd().IsZero())
        {
            return this;
        }

        return Double().Add(this);
    }

    public override IPoint ToProjective()
    {
        if (acdi())
        {
            return this;
        }

        // x and the z array are passed on unchanged, and only y is replaced by its inverse; a
        // point with acdi() true is returned as itself.
        BinaryCurvePoint5 v = new BinaryCurvePoint5(accw(), acdc(), acdd().Invert(), acde());
        return v;
    }
}
