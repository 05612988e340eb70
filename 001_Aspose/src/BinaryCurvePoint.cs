/// <summary>
/// Performs point arithmetic on a binary-field elliptic curve. Each point keeps X, a second
/// coordinate L (returned by GetRawY) and one Z coordinate, and every result is a new point rather
/// than a change to an operand. Add, Twice and Subtract share the same special cases: an infinity
/// operand passes the other operand through, and the point whose X is zero behaves as a point of
/// order two, since Twice maps it to infinity. Whenever the computed X would be zero, the result is
/// the point (0, √b) of the curve. A Z equal to one skips multiplications, so normalized inputs are
/// cheaper.
/// </summary>
internal sealed class BinaryCurvePoint : EcPointBase2
{
    internal BinaryCurvePoint(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
    {

    }

    internal BinaryCurvePoint(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
    {

    }

    /// <summary>
    /// Returns a copy that holds the affine coordinates and has no curve attached.
    /// </summary>
    protected override IPoint CreateEmpty()
    {
        return new BinaryCurvePoint(null, GetAffineX(), GetAffineY());
    }

    /// <summary>
    /// Computes (L + X)·X, divided by Z unless Z is one; for infinity or a zero X it returns the
    /// raw L unchanged. Add uses this value of a normalized point as its y.
    /// </summary>
    public override FieldElement2 Negation
    {
        get
        {
            FieldElement2 x = GetRawX();
            FieldElement2 lambda = GetRawY();
            if (IsInfinity() || x.IsZero())
            {
                return lambda;
            }

            FieldElement2 y = lambda.Add(x).Multiply(x);
            FieldElement2 z = GetRawZCoords()[0];
            if (!z.IsOne())
            {
                y = y.Divide(z);
            }

            return y;
        }
    }

    protected internal override bool IsNotSingular
    {
        get
        {
            FieldElement2 x = GetRawX();
            if (x.IsZero())
            {
                return false;
            }

            // True only when X is nonzero and bit zero of X differs from bit zero of the raw L.
            return !(GetRawY().TestBitZero() == x.TestBitZero());
        }
    }

    public override IPoint Add(IPoint other)
    {
        if (IsInfinity())
        {
            return other;
        }

        if (other.IsInfinity())
        {
            return this;
        }

        FieldElement2 x3;
        Curve curve = GetCurve();
        FieldElement2 x1 = GetRawX();
        FieldElement2 z1, b, z2, u2, u1, a, z3, abProduct;
        FieldElement2 x2 = other.GetRawX();
        // A zero X on this side swaps the operands, so the zero-X point is handled as the second
        // operand below; two zero-X points cancel to infinity.
        if (x1.IsZero())
        {
            if (x2.IsZero())
            {
                return curve.GetInfinity();
            }

            return other.Add(this);
        }

        FieldElement2 s2, s1, lambda;
        FieldElement2 l1 = GetRawY();
        z1 = GetRawZCoords()[0];
        FieldElement2 l2 = other.GetRawY();
        z2 = other.GetRawZCoords()[0];
        // Each side's X and L are scaled by the other side's Z so that both are compared over a
        // common denominator; a Z of one skips the multiplication.
        bool z1IsOne = z1.IsOne();
        u2 = x2;
        s2 = l2;
        if (!z1IsOne)
        {
            u2 = u2.Multiply(z1);
            s2 = s2.Multiply(z1);
        }

        bool z2IsOne = z2.IsOne();
        u1 = x1;
        s1 = l1;
        if (!z2IsOne)
        {
            u1 = u1.Multiply(z2);
            s1 = s1.Multiply(z2);
        }

        a = s1.Add(s2);
        b = u1.Add(u2);
        // Equal scaled X means the points are either equal (L also matches, so the result is the
        // double) or negatives of each other (so the result is infinity).
        if (b.IsZero())
        {
            if (a.IsZero())
            {
                return Twice();
            }

            return curve.GetInfinity();
        }

        FieldElement2 y1, l3, au2;
        // Adding the zero-X point goes through affine values: this point is normalized, and the
        // result has Z set to one.
        if (x2.IsZero())
        {
            IPoint normalized = GetNormalized();
            x1 = normalized.GetX();
            y1 = normalized.Negation;
            FieldElement2 l2Value = l2;
            lambda = y1.Add(l2Value).Divide(x1);
            x3 = lambda.Square().Add(lambda).Add(x1).AddOne();
            if (x3.IsZero())
            {
                return new BinaryCurvePoint(curve, x3, curve.GetB().Sqrt());
            }

            l3 = lambda.Multiply(x1.Add(x3)).Add(x3).Add(y1).Divide(x3).Add(x3);
            z3 = curve.FromBigInteger(Org.BouncyCastle.Math.BigInteger.One);
        }
        else
        {
            // General case: X3 = (A·U1)·(A·U2), and B is squared for the later terms; Z3 is A·B²,
            // multiplied by each Z that is not one.
            b = b.Square();
            FieldElement2 au1 = a.Multiply(u1);
            au2 = a.Multiply(u2);
            x3 = au1.Multiply(au2);
            if (x3.IsZero())
            {
                return new BinaryCurvePoint(curve, x3, curve.GetB().Sqrt());
            }

            abProduct = a.Multiply(b);
            if (!z2IsOne)
            {
                abProduct = abProduct.Multiply(z2);
            }

            l3 = au2.Add(b).SquarePlusProduct(abProduct, l1.Add(z1));
            z3 = abProduct;
            if (!z1IsOne)
            {
                z3 = z3.Multiply(z1);
            }
        }

        return new BinaryCurvePoint(curve, x3, l3, new FieldElement2[]
        {
            z3
        });
    }

    /// <summary>
    /// Computes T = L² + L·Z + Z². A zero T yields (0, √b); otherwise X3 = T² and Z3 = T·Z².
    /// </summary>
    public override IPoint Twice()
    {
        if (IsInfinity())
        {
            return this;
        }

        FieldElement2 t, z1;
        Curve curve = GetCurve();
        bool z1IsOne;
        FieldElement2 x1 = GetRawX();
        if (x1.IsZero())
        {
            return curve.GetInfinity();
        }

        FieldElement2 l1 = GetRawY();
        z1 = GetRawZCoords()[0];
        z1IsOne = z1.IsOne();
        FieldElement2 l1z1 = z1IsOne ? l1 : l1.Multiply(z1);
        FieldElement2 z1Squared = z1IsOne ? z1 : z1.Square();
        t = l1.Square().Add(l1z1).Add(z1Squared);
        if (t.IsZero())
        {
            return new BinaryCurvePoint(curve, t, curve.GetB().Sqrt());
        }

        FieldElement2 x3 = t.Square();
        FieldElement2 z3 = z1IsOne ? t : t.Multiply(z1Squared);
        FieldElement2 l3 = (z1IsOne ? x1 : x1.Multiply(z1)).SquarePlusProduct(t, l1z1).Add(x3).Add(z3);
        return new BinaryCurvePoint(curve, x3, l3, new FieldElement2[]
        {
            z3
        });
    }

    /// <summary>
    /// Computes twice this point plus other, as the fallback to Twice().Add(other) shows. It
    /// returns other when this is infinity and Twice() when other is infinity. The direct formulas
    /// need other to have a nonzero X and a Z of one.
    /// </summary>
    public override IPoint Subtract(IPoint other)
    {
        if (IsInfinity())
        {
            return other;
        }

        if (other.IsInfinity())
        {
            return Twice();
        }

        FieldElement2 a, z1Squared;
        Curve curve = GetCurve();
        FieldElement2 t, b;
        FieldElement2 x1 = GetRawX();
        // With this point's X zero, doubling gives infinity, so the sum is just other.
        if (x1.IsZero())
        {
            return other;
        }

        FieldElement2 x2 = other.GetRawX();
        FieldElement2 z1, l2, l1Squared, x2z1Squared, z3;
        FieldElement2 z2 = other.GetRawZCoords()[0];
        if (x2.IsZero() || !z2.IsOne())
        {
            return Twice().Add(other);
        }

        FieldElement2 l1 = GetRawY();
        z1 = GetRawZCoords()[0];
        l2 = other.GetRawY();
        FieldElement2 x1Squared = x1.Square();
        l1Squared = l1.Square();
        z1Squared = z1.Square();
        FieldElement2 l1z1 = l1.Multiply(z1);
        t = z1Squared.Add(l1Squared).Add(l1z1);
        a = l2.AddOne().Multiply(z1Squared).Add(l1Squared).MultiplyPlusProduct(t, x1Squared, z1Squared);
        x2z1Squared = x2.Multiply(z1Squared);
        b = x2z1Squared.Add(t).Square();
        // A zero B means 2·this and other share X: they are equal when A is also zero, so other is
        // doubled, and negatives otherwise.
        if (b.IsZero())
        {
            if (a.IsZero())
            {
                return other.Twice();
            }

            return curve.GetInfinity();
        }

        if (a.IsZero())
        {
            return new BinaryCurvePoint(curve, a, curve.GetB().Sqrt());
        }

        FieldElement2 x3 = a.Square().Multiply(x2z1Squared);
        z3 = a.Multiply(b).Multiply(z1Squared);
        FieldElement2 l3 = a.Add(b).Square().MultiplyPlusProduct(t, l2.AddOne(), z3);
        return new BinaryCurvePoint(curve, x3, l3, new FieldElement2[]
        {
            z3
        });
    }

    /// <summary>
    /// Builds a point from X, L + Z and Z; infinity and points with zero X come back as this same
    /// instance.
    /// </summary>
    public override IPoint Normalize()
    {
        if (IsInfinity())
        {
            return this;
        }

        FieldElement2 x = GetRawX();
        if (x.IsZero())
        {
            return this;
        }

        FieldElement2 lambda = GetRawY();
        FieldElement2 z = GetRawZCoords()[0];
        return new BinaryCurvePoint(GetCurve(), x, lambda.Add(z), new FieldElement2[]
        {
            z
        });
    }
}
