/*
 * Implements group addition and doubling for points stored with an x, a y and one z coordinate,
 * whose values are Field224Element limbs worked on through FieldArithmetic3 and scratch arrays
 * from Bits. Add and Double return infinity or fall back to each other for the special cases. They
 * then build the result on reused scratch buffers, so the order of the field calls matters. A z of
 * one skips the scaling steps for that input.
 */
using System;


internal sealed class CurvePoint8 : EcPointBase {
    internal CurvePoint8(Curve c, FieldElement2 e, FieldElement2 g) : base(c, e, g) {
    }

    internal CurvePoint8(Curve c, FieldElement2 e, FieldElement2 g, FieldElement2[] i) : base(c, e, g, i) {
    }

    protected override IPoint CreateZero() {
        return new CurvePoint8(null, accy(), accz());
    }

    public override IPoint Add(IPoint c) {
        if (acdi()) {
            return c;
        }
        if (c.acdi()) {
            return this;
        }
        // Adding a point to itself by reference goes straight to Double; equal points held in
        // distinct objects are caught later by the h and r checks.
        if (object.ReferenceEquals(this, c)) {
            return Double();
        }
        Curve curve = accw();
        Field224Element x1 = (Field224Element)acdc();
        Field224Element y1 = (Field224Element)acdd();
        Field224Element x2 = (Field224Element)c.acdc();
        Field224Element y2 = (Field224Element)c.acdd();
        Field224Element z1 = (Field224Element)acde()[0];
        Field224Element z2 = (Field224Element)c.acde()[0];
        uint[] extended = Bits.lnq();
        uint[] temp1 = Bits.lnp();
        uint[] temp2 = Bits.lnp();
        uint[] temp3 = Bits.lnp();
        bool z1IsOne = z1.IsOne();
        uint[] u2;
        uint[] s2;
        // When z1 is one, x2 and y2 are read in place, so later writes to temp1 and temp2 never
        // touch the other point's limbs.
        if (z1IsOne) {
            u2 = x2.Limbs;
            s2 = y2.Limbs;
        } else {
            s2 = temp2;
            FieldArithmetic3.bxlj(z1.Limbs, s2);
            u2 = temp1;
            FieldArithmetic3.bxlg(s2, x2.Limbs, u2);
            FieldArithmetic3.bxlg(s2, z1.Limbs, s2);
            FieldArithmetic3.bxlg(s2, y2.Limbs, s2);
        }
        bool z2IsOne = z2.IsOne();
        uint[] u1;
        uint[] s1;
        if (z2IsOne) {
            u1 = x1.Limbs;
            s1 = y1.Limbs;
        } else {
            s1 = temp3;
            FieldArithmetic3.bxlj(z2.Limbs, s1);
            u1 = extended;
            FieldArithmetic3.bxlg(s1, x1.Limbs, u1);
            FieldArithmetic3.bxlg(s1, z2.Limbs, s1);
            FieldArithmetic3.bxlg(s1, y1.Limbs, s1);
        }
        uint[] h = Bits.lnp();
        FieldArithmetic3.bxli(u1, u2, h);
        // r reuses temp1, which works only because u2, held there when z1 is not one, was already
        // consumed into h on the line before.
        uint[] r = temp1;
        FieldArithmetic3.bxli(s1, s2, r);
        // A zero h with a zero r means the inputs coincide and Double is used; a zero h alone
        // gives the curve's infinity.
        if (Bits.lnq(h)) {
            if (Bits.lnq(r)) {
                return Double();
            }
            return curve.GetInfinity();
        }
        uint[] hSquared = temp2;
        FieldArithmetic3.bxlj(h, hSquared);
        uint[] hCubed = Bits.lnp();
        FieldArithmetic3.bxlg(hSquared, h, hCubed);
        uint[] v = temp2;
        FieldArithmetic3.bxlg(hSquared, u1, v);
        FieldArithmetic3.bxlh(hCubed, hCubed);
        // extended may hold u1, but v has already been formed from it, so the wide result here can
        // overwrite it.
        Bits.lnr(s1, hCubed, extended);
        FieldArithmetic3.bxle(Bits.lnq(v, v, hCubed), hCubed);
        // x3 is built on temp3, which held s1 when z2 is not one; s1 was last read just above.
        Field224Element x3 = new Field224Element(temp3);
        FieldArithmetic3.bxlj(r, x3.Limbs);
        FieldArithmetic3.bxli(x3.Limbs, hCubed, x3.Limbs);
        Field224Element y3 = new Field224Element(hCubed);
        FieldArithmetic3.bxli(v, x3.Limbs, y3.Limbs);
        FieldArithmetic3.bxlh(y3.Limbs, r, extended);
        FieldArithmetic3.bxli(extended, y3.Limbs);
        // z3 starts from h and is scaled by each input z that is not one.
        Field224Element z3 = new Field224Element(h);
        if (!z1IsOne) {
            FieldArithmetic3.bxlg(z3.Limbs, z1.Limbs, z3.Limbs);
        }
        if (!z2IsOne) {
            FieldArithmetic3.bxlg(z3.Limbs, z2.Limbs, z3.Limbs);
        }
        FieldElement2[] zs = new FieldElement2[] {
            z3
        };
        return new CurvePoint8(curve, x3, y3, zs);
    }

    public override IPoint Double() {
        if (acdi()) {
            return this;
        }
        Curve curve = accw();
        Field224Element y1 = (Field224Element)acdd();
        // A zero y doubles to infinity, so the later arithmetic never runs on that case.
        if (y1.IsZero()) {
            return curve.GetInfinity();
        }
        Field224Element x1 = (Field224Element)acdc();
        Field224Element z1 = (Field224Element)acde()[0];
        uint[] t1 = Bits.lnp();
        uint[] t2 = Bits.lnp();
        uint[] ySquared = Bits.lnp();
        FieldArithmetic3.bxlj(y1.Limbs, ySquared);
        uint[] yFourth = Bits.lnp();
        FieldArithmetic3.bxlj(ySquared, yFourth);
        bool z1IsOne = z1.IsOne();
        uint[] zSquared = z1.Limbs;
        if (!z1IsOne) {
            zSquared = t2;
            FieldArithmetic3.bxlj(z1.Limbs, zSquared);
        }
        FieldArithmetic3.bxli(x1.Limbs, zSquared, t1);
        uint[] m = t2;
        FieldArithmetic3.bxle(x1.Limbs, zSquared, m);
        FieldArithmetic3.bxlg(m, t1, m);
        FieldArithmetic3.bxle(Bits.lnq(m, m, m), m);
        // s reuses the ySquared buffer; yFourth was derived from it beforehand, so nothing else
        // still needs its value.
        uint[] s = ySquared;
        FieldArithmetic3.bxlg(ySquared, x1.Limbs, s);
        FieldArithmetic3.bxle(BinaryArrayEncoder.avrq(7, s, 2, 0), s);
        FieldArithmetic3.bxle(BinaryArrayEncoder.avrn(7, yFourth, 3, 0, t1), t1);
        Field224Element x3 = new Field224Element(yFourth);
        FieldArithmetic3.bxlj(m, x3.Limbs);
        FieldArithmetic3.bxli(x3.Limbs, s, x3.Limbs);
        FieldArithmetic3.bxli(x3.Limbs, s, x3.Limbs);
        Field224Element y3 = new Field224Element(s);
        FieldArithmetic3.bxli(s, x3.Limbs, y3.Limbs);
        FieldArithmetic3.bxlg(y3.Limbs, m, y3.Limbs);
        FieldArithmetic3.bxli(y3.Limbs, t1, y3.Limbs);
        // z3 takes over the m buffer after m's last use in y3, and is then formed from y1 and,
        // when it is not one, z1.
        Field224Element z3 = new Field224Element(m);
        FieldArithmetic3.bxlk(y1.Limbs, z3.Limbs);
        if (!z1IsOne) {
            FieldArithmetic3.bxlg(z3.Limbs, z1.Limbs, z3.Limbs);
        }
        return new CurvePoint8(curve, x3, y3, new FieldElement2[] { z3 });
    }

    public override IPoint Subtract(IPoint c) {
        if (object.ReferenceEquals(this, c)) {
            return Negate();
        }
        if (acdi()) {
            return c;
        }
        if (c.acdi()) {
            return Double();
        }
        if (acdd().IsZero()) {
            return c;
        }
        return Double().Add(c);
    }

    public override IPoint Negate() {
        if (acdi() || acdd().IsZero()) {
            return this;
        }
        return Double().Add(this);
    }

    public override IPoint Normalize() {
        if (acdi()) {
            return this;
        }
        return new CurvePoint8(accw()
            , acdc()
            , acdd().Invert()
            , acde());
    }
}
