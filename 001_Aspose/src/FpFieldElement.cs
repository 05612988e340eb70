/*
 * Models a value x modulo q, and every operation returns a new FpFieldElement carrying the same q
 * and r. The operations funnel through AddModulus, SubtractModulus, MultiplyModulus and Reduce.
 * Reduce picks its method from r: plain Mod when r is null, folding high bits back in when r is
 * positive, and a quotient estimate when r is negative. The static CalculateSqrt derives such an r
 * from a modulus. Twice picks its method from the low bits of q and returns null when its check
 * fails.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class FpFieldElement
    : FormatPartBase
{
    /// <summary>
    /// Values under 96 bits give null. When the top 64 bits are all ones, the result is the small
    /// positive 2^bitLength − x. Otherwise, when bitLength is a multiple of 8, the result is minus
    /// floor(2^(2·bitLength) / x). Any other value gives null.
    /// </summary>
    internal static BigInteger CalculateSqrt(BigInteger x)
    {
        int bitLength = x.BitLength;

        if (bitLength < 96)
            return null;

        if (x.ShiftRight(bitLength - 64).LongValue == -1L)
        {
            return BigInteger.One.ShiftLeft(bitLength).Subtract(x);
        }

        if ((bitLength & 7) == 0)
        {
            return BigInteger.One.ShiftLeft(bitLength << 1).Divide(x).Negate();
        }

        return null;
    }

    private readonly BigInteger q;

    /// <summary>
    /// May be null; its sign selects the branch in Reduce and the pre-subtraction in the
    /// PlusProduct methods.
    /// </summary>
    private readonly BigInteger r;

    /// <summary>
    /// Stored as given, without reduction; the one-step helpers below expect it in [0, q).
    /// </summary>
    private readonly BigInteger x;

    internal FpFieldElement(BigInteger q, BigInteger r, BigInteger x)
    {
        this.q = q;
        this.r = r;
        this.x = x;
    }

    public override BigInteger ToBigInteger() => x;

    public override string GetName() => StringTable.GetString(-301830528);

    public override int GetFieldSize() => q.BitLength;

    public BigInteger GetModulus() => q;

    public override FieldElement2 Add(FieldElement2 b)
    {
        return new FpFieldElement(q, r, AddModulus(x, b.ToBigInteger()));
    }

    /// <summary>
    /// Returns x + 1, wrapping to zero when that reaches q, which relies on x being below q.
    /// </summary>
    public override FieldElement2 Negate()
    {
        BigInteger x2 = x.Add(BigInteger.One);
        if (x2.CompareTo(q) == 0)
        {
            x2 = BigInteger.Zero;
        }
        return new FpFieldElement(q, r, x2);
    }

    public override FieldElement2 Subtract(FieldElement2 b)
    {
        return new FpFieldElement(q, r, SubtractModulus(x, b.ToBigInteger()));
    }

    public override FieldElement2 Multiply(FieldElement2 b)
    {
        return new FpFieldElement(q, r, MultiplyModulus(x, b.ToBigInteger()));
    }

    public override FieldElement2 MultiplyMinusProduct(FieldElement2 b, FieldElement2 b2, FieldElement2 b3)
    {
        BigInteger X1 = this.x, X2 = b.ToBigInteger(), Y1 = b2.ToBigInteger(), Y2 = b3.ToBigInteger();
        BigInteger A = X1.Multiply(X2);
        BigInteger B = Y1.Multiply(Y2);
        return new FpFieldElement(q, r, Reduce(A.Subtract(B)));
    }

    public override FieldElement2 MultiplyPlusProduct(FieldElement2 b, FieldElement2 x, FieldElement2 y)
    {
        BigInteger x0 = this.x, x1 = b.ToBigInteger(), x2 = x.ToBigInteger(), x3 = y.ToBigInteger();
        BigInteger ax0x1 = x0.Multiply(x1);
        BigInteger x2x3 = x2.Multiply(x3);
        BigInteger gain = ax0x1.Add(x2x3);
        // Subtracting q shifted left by qLen removes a multiple of q. The value stays the same mod
        // q but drops back to about twice q's bit length, the width the negative-r branch of
        // Reduce works on.
        if (r != null && r.SignValue < 0 && gain.BitLength > q.BitLength << 1)
        {
            gain = gain.Subtract(q.ShiftLeft(q.BitLength));
        }
        return new FpFieldElement(q, r, Reduce(gain));
    }

    public override FieldElement2 Divide(FieldElement2 b)
    {
        return new FpFieldElement(q, r, MultiplyModulus(x, InvertModulus(b.ToBigInteger())));
    }

    /// <summary>
    /// Returns q − x for a nonzero value and this same instance for zero.
    /// </summary>
    public override FieldElement2 Invert()
    {
        if (x.SignValue != 0)
        {
            return new FpFieldElement(q, r, q.Subtract(x));
        }
        return this;
    }

    public override FieldElement2 Square()
    {
        return new FpFieldElement(q, r, MultiplyModulus(x, x));
    }

    public override FieldElement2 SquareMinusProduct(FieldElement2 b, FieldElement2 b2)
    {
        BigInteger X1 = this.x, X2 = b.ToBigInteger(), Y2 = b2.ToBigInteger();
        BigInteger A = X1.Multiply(X1);
        BigInteger B = X2.Multiply(Y2);
        return new FpFieldElement(q, r, Reduce(A.Subtract(B)));
    }

    public override FieldElement2 SquarePlusProduct(FieldElement2 b, FieldElement2 b2)
    {
        BigInteger X1 = this.x, X2 = b.ToBigInteger(), Y2 = b2.ToBigInteger();
        BigInteger A = X1.Multiply(X1);
        BigInteger B = X2.Multiply(Y2);
        BigInteger gain = A.Add(B);
        if (r != null && r.SignValue < 0 && gain.BitLength > q.BitLength << 1)
        {
            gain = gain.Subtract(q.ShiftLeft(q.BitLength));
        }
        return new FpFieldElement(q, r, Reduce(gain));
    }

    public override FieldElement2 Sqrt()
    {
        return new FpFieldElement(q, r, InvertModulus(x));
    }

    /// <summary>
    /// Example for q = 7: bits 0 and 1 are set, so theta = (7 &gt;&gt; 2) + 1 = 2. For x = 2 the
    /// candidate is 2^2 = 4, and 4·4 = 16 ≡ 2 mod 7, so TryCalculateSqrt accepts 4.
    /// </summary>
    public override FieldElement2 Twice()
    {
        if (IsZero() || IsOne())
            return this;

        if (!q.TestBit(0))
            throw new NotImplementedException(StringTable.GetString(-301830401));

        if (q.TestBit(1))
        {
            BigInteger theta = q.ShiftRight(2).Add(BigInteger.One);

            return TryCalculateSqrt(new FpFieldElement(q, r,
                this.x.ModPow(theta, q)));
        }

        if (q.TestBit(2))
        {
            BigInteger a = this.x.ModPow(q.ShiftRight(3), q);
            BigInteger a2 = MultiplyModulus(a, x);
            if (MultiplyModulus(a2, a).Equals(BigInteger.One))
            {
                return TryCalculateSqrt(new FpFieldElement(q, r, a2));
            }

            // When the first candidate fails its test, it is multiplied by 2^(q>>2) mod q and then
            // verified by squaring like the others.
            BigInteger b = BigInteger.Two.ModPow(q.ShiftRight(2), q);
            BigInteger c = MultiplyModulus(a2, b);
            return TryCalculateSqrt(new FpFieldElement(q, r, c));
        }

        // Remaining case, q ≡ 1 mod 8: if x^((q−1)/2) is not 1, null is returned before any search
        // starts.
        BigInteger t = q.ShiftRight(1);
        if (!this.x.ModPow(t, q).Equals(BigInteger.One))
            return null;

        BigInteger alpha = this.x;
        // k is 4x mod q, built from two modular doublings; n is (q+1)/2 because q is odd here.
        BigInteger k = Twice(Twice(alpha));
        BigInteger n = t.Add(BigInteger.One);
        BigInteger qMinusOne = q.Subtract(BigInteger.One);
        while (true)
        {
            // Candidates not below q are drawn again. The loop ends only by returning a value or
            // by the break, which leads to null.
            BigInteger p = BigInteger.Arbitrary(q.BitLength);
            if (p.CompareTo(q) >= 0)
                continue;

            // p is accepted only when (p² − k)^((q−1)/2) equals q − 1. If the Lucas V squared
            // equals k, HalveNegated(V) is the result; a U other than 1 or q − 1 stops the search.
            if (Reduce(p.Multiply(p).Subtract(k)).ModPow(t, q).Equals(qMinusOne))
            {
                BigInteger[] tmp = LucasSequence(p, alpha, n);
                BigInteger u = tmp[0], v = tmp[1];
                if (MultiplyModulus(v, v).Equals(k))
                {
                    return new FpFieldElement(q, r, HalveNegated(v));
                }
                if (!u.Equals(BigInteger.One) && !u.Equals(qMinusOne))
                    break;
            }
        }
        return null;
    }

    private FieldElement2 TryCalculateSqrt(FieldElement2 e)
    {
        return e.Square().EqualsElement(this) ? e : null;
    }

    /// <summary>
    /// Processes the bits of k2 from the top down to one above its lowest set bit, one branch per
    /// bit value, with Ql and Qh holding running products of powers of mm. One combined step
    /// follows, then s doubling steps for the trailing zero bits. The method returns Uh and Vl.
    /// </summary>
    private BigInteger[] LucasSequence(BigInteger Ps, BigInteger mm, BigInteger k2)
    {
        int len = k2.BitLength;
        int s = k2.GetLowestSetBit();

        BigInteger Uh = BigInteger.One;
        BigInteger Vl = BigInteger.Two;
        BigInteger Vh = Ps;
        BigInteger Ql = BigInteger.One;
        BigInteger Qh = BigInteger.One;

        for (int j = len - 1; j >= s + 1; --j)
        {
            Ql = MultiplyModulus(Ql, Qh);

            if (k2.TestBit(j))
            {
                Qh = MultiplyModulus(Ql, mm);
                Uh = MultiplyModulus(Uh, Vh);
                Vl = Reduce(Vh.Multiply(Vl).Subtract(Ps.Multiply(Ql)));
                Vh = Reduce(Vh.Multiply(Vh).Subtract(Qh.ShiftLeft(1)));
            }
            else
            {
                Qh = Ql;
                Uh = Reduce(Uh.Multiply(Vl).Subtract(Ql));
                Vh = Reduce(Vh.Multiply(Vl).Subtract(Ps.Multiply(Ql)));
                Vl = Reduce(Vl.Multiply(Vl).Subtract(Ql.ShiftLeft(1)));
            }
        }

        Ql = MultiplyModulus(Ql, Qh);
        Qh = MultiplyModulus(Ql, mm);
        Uh = Reduce(Uh.Multiply(Vl).Subtract(Ql));
        Vl = Reduce(Vh.Multiply(Vl).Subtract(Ps.Multiply(Ql)));
        Ql = MultiplyModulus(Ql, Qh);

        for (int j = 1; j <= s; ++j)
        {
            Uh = MultiplyModulus(Uh, Vl);
            Vl = Reduce(Vl.Multiply(Vl).Subtract(Ql.ShiftLeft(1)));
            Ql = MultiplyModulus(Ql, Ql);
        }

        return new BigInteger[]{ Uh, Vl };
    }

    /// <summary>
    /// Subtracts q at most once, so both inputs must be in [0, q) for the sum to end up there.
    /// </summary>
    protected BigInteger AddModulus(BigInteger x1, BigInteger x2)
    {
        BigInteger x3 = x1.Add(x2);
        if (x3.CompareTo(q) >= 0)
        {
            x3 = x3.Subtract(q);
        }
        return x3;
    }

    protected BigInteger Twice(BigInteger x)
    {
        BigInteger _2x = x.ShiftLeft(1);
        if (_2x.CompareTo(q) >= 0)
        {
            _2x = _2x.Subtract(q);
        }
        return _2x;
    }

    /// <summary>
    /// Adding q to an odd value makes it even before the shift: with q = 7 and x = 3,
    /// (7+3)&gt;&gt;1 = 5, and 2·5 = 10 ≡ 3.
    /// </summary>
    protected BigInteger HalfModulus(BigInteger x)
    {
        if (x.TestBit(0))
        {
            x = q.Add(x);
        }
        return x.ShiftRight(1);
    }

    /// <summary>
    /// Odd x gives (q − x)/2: with q = 7 and x = 3 that is 2, and 2·2 = 4 ≡ −3 mod 7. Even x is
    /// simply halved.
    /// </summary>
    protected BigInteger HalveNegated(BigInteger x)
    {
        if (x.TestBit(0))
        {
            x = q.Subtract(x);
        }
        return x.ShiftRight(1);
    }

    protected BigInteger InvertModulus(BigInteger x)
    {
        return BigIntegerGenerator.ModInverse(q, x);
    }

    protected BigInteger MultiplyModulus(BigInteger x1, BigInteger x2)
    {
        return Reduce(x1.Multiply(x2));
    }

    protected BigInteger Reduce(BigInteger x)
    {
        if (r == null)
        {
            x = x.Mod(q);
        }
        else
        {
            // A negative input is reduced as its absolute value and then mapped to q minus the
            // result, unless that result is zero.
            bool negative = x.SignValue < 0;
            if (negative)
            {
                x = x.Abs();
            }
            int qLen = q.BitLength;
            if (r.SignValue > 0)
            {
                // Each pass turns u·2^qLen + v into u·r + v. This stays congruent mod q when q =
                // 2^qLen − r, which is the r that CalculateSqrt's first branch returns for q.
                BigInteger pow2 = BigInteger.One.ShiftLeft(qLen);
                bool rIsOne = r.Equals(BigInteger.One);
                while (x.BitLength > (qLen + 1))
                {
                    BigInteger u = x.ShiftRight(qLen);
                    BigInteger v = x.Remainder(pow2);
                    if (!rIsOne)
                    {
                        u = u.Multiply(r);
                    }
                    x = u.Add(v);
                }
            }
            else
            {
                // pLen is in 1..32. h estimates the quotient of x by q from the top bits of x
                // times −r, then multiplies it by q. Both x and h are cut to qLen + pLen bits
                // before subtracting, and 2^(qLen+pLen) is added back if the difference is
                // negative.
                int pLen = ((qLen - 1) & 31) + 1;

                BigInteger h = r.Negate().Multiply(x.ShiftRight(qLen - pLen)).ShiftRight(qLen + pLen).Multiply(q);
                BigInteger pow2 = BigInteger.One.ShiftLeft(qLen + pLen);

                h = h.Remainder(pow2);
                x = x.Remainder(pow2);
                x = x.Subtract(h);
                if (x.SignValue < 0)
                {
                    x = x.Add(pow2);
                }
            }
            while (x.CompareTo(q) >= 0)
            {
                x = x.Subtract(q);
            }
            if (negative && x.SignValue != 0)
            {
                x = q.Subtract(x);
            }
        }
        return x;
    }

    protected BigInteger SubtractModulus(BigInteger x1, BigInteger x2)
    {
        BigInteger x3 = x1.Subtract(x2);
        if (x3.SignValue < 0)
        {
            x3 = x3.Add(q);
        }
        return x3;
    }

    public override bool Equals(object obj)
    {
        FpFieldElement other = obj as FpFieldElement;
        return other != null && IsEqualTo(other);
    }

    /// <summary>
    /// Compares q and x only; r plays no part, matching GetHashCode.
    /// </summary>
    public bool IsEqualTo(FpFieldElement other)
    {
        if ((object)this == (object)other)
            return true;

        return q.Equals(other.q) && x.Equals(other.x);
    }

    public override int GetHashCode()
    {
        return q.GetHashCode() ^ x.GetHashCode();
    }
}
