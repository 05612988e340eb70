/// <summary>
/// Elliptic-curve point in Jacobian coordinates, where the affine point is X / Z² and Y / Z³, with
/// group operations built on raw uint arrays through Fixed256BitField. Add and Double reuse a few
/// scratch buffers and return new points that carry a single Z. Combine and Triple are composed
/// from Add and Double. Points whose acdi() check is true act as the identity: Add returns the
/// other operand, and Double and Negate return the point itself.
/// </summary>
internal sealed class ProjectivePoint3 : EcPointBase
{
    internal ProjectivePoint3(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
    {
    }

    internal ProjectivePoint3(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
    {
    }

    protected override IPoint Clone()
    {
        return new ProjectivePoint3(null, accy(), accz());
    }

    /// <summary>
    /// Reference-equal operands are doubled at once. Value-equal ones are caught later, when both h
    /// and r come out zero.
    /// </summary>
    public override IPoint Add(IPoint other)
    {
        if (acdi())
        {
            return other;
        }

        if (other.acdi())
        {
            return this;
        }

        if (this == other)
        {
            return Double();
        }

        Curve curve = accw();
        BinaryFieldElement3 x1 = (BinaryFieldElement3)acdc();
        BinaryFieldElement3 y1 = (BinaryFieldElement3)acdd();
        BinaryFieldElement3 x2 = (BinaryFieldElement3)other.acdc();
        BinaryFieldElement3 y2 = (BinaryFieldElement3)other.acdd();
        BinaryFieldElement3 z1 = (BinaryFieldElement3)acde()[0];
        BinaryFieldElement3 z2 = (BinaryFieldElement3)other.acde()[0];
        uint[] wide = ByteArrayUtil.acie();
        uint[] buffer2 = ByteArrayUtil.acid();
        uint[] buffer3 = ByteArrayUtil.acid();
        uint[] buffer4 = ByteArrayUtil.acid();
        bool z1IsOne = z1.IsOne();
        uint[] u2;
        uint[] s2;
        // When Z1 is 1, the second point's coordinates are used unchanged. Otherwise u2 = x2 · z1²
        // and s2 = y2 · z1³ bring it onto the first point's scale, and the block below does the
        // same for u1 and s1 with z2.
        if (z1IsOne)
        {
            u2 = x2.aplc;
            s2 = y2.aplc;
        }
        else
        {
            s2 = buffer3;
            Fixed256BitField.Square(z1.aplc, s2);
            u2 = buffer2;
            Fixed256BitField.Multiply(s2, x2.aplc, u2);
            Fixed256BitField.Multiply(s2, z1.aplc, s2);
            Fixed256BitField.Multiply(s2, y2.aplc, s2);
        }

        bool z2IsOne = z2.IsOne();
        uint[] u1;
        uint[] s1;
        if (z2IsOne)
        {
            u1 = x1.aplc;
            s1 = y1.aplc;
        }
        else
        {
            s1 = buffer4;
            Fixed256BitField.Square(z2.aplc, s1);
            u1 = wide;
            Fixed256BitField.Multiply(s1, x1.aplc, u1);
            Fixed256BitField.Multiply(s1, z2.aplc, s1);
            Fixed256BitField.Multiply(s1, y1.aplc, s1);
        }

        // h = u1 − u2 and r = s1 − s2. A zero h means equal x: a zero r then means the same point,
        // which is doubled, while a nonzero r means opposite points, whose sum is the curve's
        // infinity.
        uint[] h = ByteArrayUtil.acid();
        Fixed256BitField.Subtract(u1, u2, h);
        uint[] r = buffer2;
        Fixed256BitField.Subtract(s1, s2, r);
        if (ByteArrayUtil.acie(h))
        {
            if (ByteArrayUtil.acie(r))
            {
                return Double();
            }

            return curve.GetInfinity();
        }

        // Scratch arrays are reused once their values are consumed: hSquared and v share buffer3,
        // and the multiply writes in place. v = h² · u1 must be computed before wide, which may
        // hold u1, is overwritten by acig.
        uint[] hSquared = buffer3;
        Fixed256BitField.Square(h, hSquared);
        uint[] g = ByteArrayUtil.acid();
        Fixed256BitField.Multiply(hSquared, h, g);
        uint[] v = buffer3;
        Fixed256BitField.Multiply(hSquared, u1, v);
        Fixed256BitField.NegateCanonical(g, g);
        ByteArrayUtil.acig(s1, g, wide);
        Fixed256BitField.AddSmall(ByteArrayUtil.acie(v, v, g), g);
        // x3 = r² − g, and y3 is (v − x3) · r reduced out of the wide buffer. z3 = h · z1 · z2,
        // skipping the multiplication by any Z equal to 1.
        BinaryFieldElement3 x3 = new BinaryFieldElement3(buffer4);
        Fixed256BitField.Square(r, x3.aplc);
        Fixed256BitField.Subtract(x3.aplc, g, x3.aplc);
        BinaryFieldElement3 y3 = new BinaryFieldElement3(g);
        Fixed256BitField.Subtract(v, x3.aplc, y3.aplc);
        Fixed256BitField.MultiplyOrder(y3.aplc, r, wide);
        Fixed256BitField.ReduceWide(wide, y3.aplc);
        BinaryFieldElement3 z3 = new BinaryFieldElement3(h);
        if (!z1IsOne)
        {
            Fixed256BitField.Multiply(z3.aplc, z1.aplc, z3.aplc);
        }

        if (!z2IsOne)
        {
            Fixed256BitField.Multiply(z3.aplc, z2.aplc, z3.aplc);
        }

        return new ProjectivePoint3(curve, x3, y3, new FieldElement2[1] { z3 });
    }

    public override IPoint Double()
    {
        if (acdi())
        {
            return this;
        }

        Curve curve = accw();
        BinaryFieldElement3 y1 = (BinaryFieldElement3)acdd();
        // A point with zero y doubles to the curve's infinity.
        if (y1.IsZero())
        {
            return curve.GetInfinity();
        }

        BinaryFieldElement3 x1 = (BinaryFieldElement3)acdc();
        BinaryFieldElement3 z1 = (BinaryFieldElement3)acde()[0];
        uint[] difference = ByteArrayUtil.acid();
        uint[] buffer2 = ByteArrayUtil.acid();
        uint[] ySquared = ByteArrayUtil.acid();
        Fixed256BitField.Square(y1.aplc, ySquared);
        uint[] yFourth = ByteArrayUtil.acid();
        Fixed256BitField.Square(ySquared, yFourth);
        bool z1IsOne = z1.IsOne();
        uint[] z1Squared = z1.aplc;
        if (!z1IsOne)
        {
            z1Squared = buffer2;
            Fixed256BitField.Square(z1.aplc, z1Squared);
        }

        // m starts as (x1 − z1²)(x1 + z1²), the factored tangent slope for curve coefficient a =
        // −3, before the helper call scales it. Then x3 = m² − 2s, y3 = (s − x3) · m minus the
        // scaled y⁴ held in difference, and z3 = 2 · y1 · z1.
        Fixed256BitField.Subtract(x1.aplc, z1Squared, difference);
        uint[] m = buffer2;
        Fixed256BitField.AddModulus(x1.aplc, z1Squared, m);
        Fixed256BitField.Multiply(m, difference, m);
        Fixed256BitField.AddSmall(ByteArrayUtil.acie(m, m, m), m);
        uint[] s = ySquared;
        Fixed256BitField.Multiply(ySquared, x1.aplc, s);
        Fixed256BitField.AddSmall(BinaryArrayEncoder.avrq(4, s, 2, 0u), s);
        Fixed256BitField.AddSmall(BinaryArrayEncoder.avrn(4, yFourth, 3, 0u, difference), difference);
        BinaryFieldElement3 x3 = new BinaryFieldElement3(yFourth);
        Fixed256BitField.Square(m, x3.aplc);
        Fixed256BitField.Subtract(x3.aplc, s, x3.aplc);
        Fixed256BitField.Subtract(x3.aplc, s, x3.aplc);
        BinaryFieldElement3 y3 = new BinaryFieldElement3(s);
        Fixed256BitField.Subtract(s, x3.aplc, y3.aplc);
        Fixed256BitField.Multiply(y3.aplc, m, y3.aplc);
        Fixed256BitField.Subtract(y3.aplc, difference, y3.aplc);
        BinaryFieldElement3 z3 = new BinaryFieldElement3(m);
        Fixed256BitField.Double(y1.aplc, z3.aplc);
        if (!z1IsOne)
        {
            Fixed256BitField.Multiply(z3.aplc, z1.aplc, z3.aplc);
        }

        return new ProjectivePoint3(curve, x3, y3, new FieldElement2[1] { z3 });
    }

    /// <summary>
    /// Computes 2 · this + other. Equal references give 3 · this, an identity operand yields the
    /// other operand or the double, and a zero y makes the double vanish, so only other remains.
    /// </summary>
    public override IPoint Combine(IPoint other)
    {
        if (this == other)
        {
            return Triple();
        }

        if (acdi())
        {
            return other;
        }

        if (other.acdi())
        {
            return Double();
        }

        if (acdd().IsZero())
        {
            return other;
        }

        return Double().Add(other);
    }

    /// <summary>
    /// A zero y makes 2P the identity, so 3P equals P and the point itself is returned.
    /// </summary>
    public override IPoint Triple()
    {
        if (acdi() || acdd().IsZero())
        {
            return this;
        }

        return Double().Add(this);
    }

    /// <summary>
    /// Keeps x and the Z array and replaces y with its Invert() result.
    /// </summary>
    public override IPoint Negate()
    {
        if (acdi())
        {
            return this;
        }

        return new ProjectivePoint3(accw(), acdc(), acdd().Invert(), acde());
    }
}
