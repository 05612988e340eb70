/*
 * Groups DER sequence value types with binary elliptic-curve point arithmetic. ExpressionPair and
 * FourPartExpression hold fixed non-null fields, and Open turns them into a DerSequence. Their
 * static helpers return an existing instance or build one from an Asn1Collection. ByteWriter
 * forwards byte arrays to a channel, and CurvePoint3 adds, doubles, subtracts and negates points
 * stored as x, L and one Z over SecT571 field elements. ByteBuffer6 is a small mutable holder, and
 * IndexedName maps a small integer to a display name.
 */
using System;
using System.Diagnostics;

internal sealed partial class ExpressionPair : WritableContent
{
    private readonly ObjectIdentifier identifier;
    private readonly WritableContent content;

    /// <summary>
    /// Both parts must be non-null, so GetFirst, GetSecond and Open use them without further
    /// checks.
    /// </summary>
    public ExpressionPair(ObjectIdentifier identifier, WritableContent content)
    {
        this.identifier = identifier ?? throw new ArgumentNullException(StringTable.Get(-301960469));
        this.content = content ?? throw new ArgumentNullException(StringTable.Get(-301960480));
    }

    /// <summary>
    /// Null maps to null and an existing ExpressionPair is returned as is. Any other object is
    /// converted through Asn1Collection.FromObject and passed to another constructor.
    /// </summary>
    public static ExpressionPair FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        ExpressionPair pair = obj as ExpressionPair;
        if (pair != null)
        {
            return pair;
        }
        return new ExpressionPair(Asn1Collection.FromObject(obj));
    }

    /// <summary>
    /// FromVariant reads through Asn1Collection.FromStream and FromVariantStrict through
    /// FromStreamOptional; explicitly is passed on unchanged in both.
    /// </summary>
    public static ExpressionPair FromVariant(CellRangeExpression source, bool explicitly)
    {
        return new ExpressionPair(Asn1Collection.FromStream(source, explicitly));
    }

    public static ExpressionPair FromVariantStrict(CellRangeExpression source, bool explicitly)
    {
        return new ExpressionPair(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public ObjectIdentifier GetFirst()
    {
        return identifier;
    }

    public WritableContent GetSecond()
    {
        return content;
    }

    /// <summary>
    /// Calls Open on the content every time rather than caching the result.
    /// </summary>
    public BinaryObject GetSecondValue()
    {
        return content.Open();
    }

    /// <summary>
    /// The identifier is encoded first, then the content, matching GetFirst and GetSecond.
    /// </summary>
    public override BinaryObject Open()
    {
        return new DerSequence(identifier, content);
    }
}

internal sealed partial class FourPartExpression : WritableContent
{
    private readonly BodyBlock body;
    private readonly FunctionWrapper firstFunction;
    private readonly Asn1Integer count;
    private readonly FunctionWrapper secondFunction;

    /// <summary>
    /// The bytes go through BigIntegerValue.FromBytes and are cast to BodyBlock, which throws
    /// InvalidCastException for any other result type; count is wrapped by Asn1Integer.Create.
    /// </summary>
    public FourPartExpression(byte[] data, FunctionWrapper firstFunction, int count, FunctionWrapper secondFunction)
        : this((BodyBlock)BigIntegerValue.FromBytes(data), firstFunction, Asn1Integer.Create(count), secondFunction)
    {
    }

    public FourPartExpression(BodyBlock body, FunctionWrapper firstFunction, Asn1Integer count, FunctionWrapper secondFunction)
    {
        this.body = body ?? throw new ArgumentNullException(StringTable.Get(-301987280));
        this.firstFunction = firstFunction ?? throw new ArgumentNullException(StringTable.Get(-301987283));
        this.count = count ?? throw new ArgumentNullException(StringTable.Get(-301987302));
        this.secondFunction = secondFunction ?? throw new ArgumentNullException(StringTable.Get(-301987305));
    }

    public static FourPartExpression FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        FourPartExpression expression = obj as FourPartExpression;
        if (expression != null)
        {
            return expression;
        }
        return new FourPartExpression(Asn1Collection.FromObject(obj));
    }

    public static FourPartExpression FromVariant(CellRangeExpression source, bool explicitly)
    {
        return new FourPartExpression(Asn1Collection.FromStream(source, explicitly));
    }

    public static FourPartExpression FromVariantStrict(CellRangeExpression source, bool explicitly)
    {
        return new FourPartExpression(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    /// <summary>
    /// Getter numbering differs from encoding order. Open writes body, firstFunction, count,
    /// secondFunction, but GetThird returns secondFunction and GetFourth returns count.
    /// </summary>
    public Asn1Integer GetFourth()
    {
        return count;
    }

    public FunctionWrapper GetThird()
    {
        return secondFunction;
    }

    public FunctionWrapper GetSecond()
    {
        return firstFunction;
    }

    public BodyBlock GetFirst()
    {
        return body;
    }

    public override BinaryObject Open()
    {
        return new DerSequence(new WritableContent[] { body, firstFunction, count, secondFunction });
    }
}

internal sealed class ByteWriter : Writer
{
    private readonly IBinaryChannel channel;

    public ByteWriter(IBinaryChannel channel)
    {
        this.channel = channel;
    }

    /// <summary>
    /// Returns whatever TryWrite reports, without retrying.
    /// </summary>
    public bool Write(byte[] data)
    {
        return channel.TryWrite(data);
    }

    /// <summary>
    /// Copies the slice into a new array with ArrayCopier.CopyRange, passing offset and offset +
    /// length as bounds (offset 2, length 3 gives 2 and 5), then writes it.
    /// </summary>
    public bool WriteRange(byte[] data, int offset, int length)
    {
        return Write(ArrayCopier.CopyRange(data, offset, offset + length));
    }
}

internal sealed class CurvePoint3 : EcPointBase2
{
    internal CurvePoint3(Curve curve, FieldElement2 x, FieldElement2 y) : base(curve, x, y)
    {
    }

    internal CurvePoint3(Curve curve, FieldElement2 x, FieldElement2 y, FieldElement2[] zs) : base(curve, x, y, zs)
    {
    }

    protected override IPoint CreateEmpty()
    {
        return new CurvePoint3(null, GetXCoord(), GetYCoord());
    }

    /// <summary>
    /// At infinity, or when x is one, the raw Y is returned as it stands. Otherwise the method
    /// computes L·X − X and, when Z is not zero, applies DivideByRoot with Z.
    /// </summary>
    public override FieldElement2 GetY()
    {
        FieldElement2 x = GetRawX();
        FieldElement2 l = GetRawY();
        if (IsInfinity() || x.IsOne())
        {
            return l;
        }
        FieldElement2 y = l.Multiply(x).Subtract(x);
        FieldElement2 z = GetRawZ()[0];
        if (!z.IsZero())
        {
            y = y.DivideByRoot(z);
        }
        return y;
    }

    /// <summary>
    /// Returns false when x is one; otherwise it reports whether bit zero of the raw Y differs from
    /// bit zero of the raw X.
    /// </summary>
    protected internal override bool IsOddY()
    {
        FieldElement2 x = GetRawX();
        if (x.IsOne())
        {
            return false;
        }
        return GetRawY().TestBitZero() != x.TestBitZero();
    }

    /// <summary>
    /// Infinity on either side returns the other operand. If this x is one, two such points give
    /// infinity; otherwise the call becomes other.Add(this), so the rest of the method only sees x1
    /// not equal to one.
    /// </summary>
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
        Curve curve = GetCurve();
        SecT571FieldElement x1 = (SecT571FieldElement)GetRawX();
        SecT571FieldElement x2 = (SecT571FieldElement)other.GetRawX();
        if (x1.IsOne())
        {
            if (x2.IsOne())
            {
                return curve.InfinityPoint();
            }
            return other.Add(this);
        }
        SecT571FieldElement l1 = (SecT571FieldElement)GetRawY();
        SecT571FieldElement z1 = (SecT571FieldElement)GetRawZ()[0];
        SecT571FieldElement l2 = (SecT571FieldElement)other.GetRawY();
        SecT571FieldElement z2 = (SecT571FieldElement)other.GetRawZ()[0];

        ulong[] t1 = NineLimbField.Create();
        ulong[] t2 = NineLimbField.Create();
        ulong[] t3 = NineLimbField.Create();
        ulong[] t4 = NineLimbField.Create();

        // Cross-scaling: u2 = x2·z1 and s2 = l2·z1, or the raw limbs when z1 is zero; the next
        // block does the same for u1 and s1 with z2. Each Z is precomputed once and used for both
        // of its products.
        ulong[] z1Precomp = z1.IsZero() ? null : SecT571FieldOps.Precompute(z1.Limbs);
        ulong[] u2, s2;
        if (z1Precomp == null)
        {
            u2 = x2.Limbs;
            s2 = l2.Limbs;
        }
        else
        {
            SecT571FieldOps.MultiplyPrecomputed(x2.Limbs, z1Precomp, u2 = t2);
            SecT571FieldOps.MultiplyPrecomputed(l2.Limbs, z1Precomp, s2 = t4);
        }

        ulong[] z2Precomp = z2.IsZero() ? null : SecT571FieldOps.Precompute(z2.Limbs);
        ulong[] u1, s1;
        if (z2Precomp == null)
        {
            u1 = x1.Limbs;
            s1 = l1.Limbs;
        }
        else
        {
            SecT571FieldOps.MultiplyPrecomputed(x1.Limbs, z2Precomp, u1 = t1);
            SecT571FieldOps.MultiplyPrecomputed(l1.Limbs, z2Precomp, s1 = t3);
        }

        // a = s1 + s2 and b = u1 + u2 are written into t3 and t4, which may already hold s1 and
        // s2.
        ulong[] a = t3;
        SecT571FieldOps.Add(s1, s2, a);
        ulong[] b = t4;
        SecT571FieldOps.Add(u1, u2, b);

        // A zero b means the scaled x values match. If a is zero as well the point is doubled;
        // otherwise the sum is infinity.
        if (NineLimbField.IsZero(b))
        {
            if (NineLimbField.IsZero(a))
            {
                return Double();
            }
            return curve.InfinityPoint();
        }

        SecT571FieldElement x3, l3, z3;
        // When the other point's x is one, this point is normalised and the work is done on affine
        // values; z3 comes from curve.CreatePoint with BigInteger.One.
        if (x2.IsOne())
        {
            IPoint normalized = Normalize();
            x1 = (SecT571FieldElement)normalized.GetAffineX();
            FieldElement2 y1 = normalized.GetY();
            FieldElement2 y2 = l2;
            FieldElement2 l = y1.Multiply(y2).DivideByRoot(x1);

            x3 = (SecT571FieldElement)l.Invert().Multiply(l).Multiply(x1).Square();
            if (x3.IsOne())
            {
                return new CurvePoint3(curve, x3, BinaryCurve571.NegatedGenerator);
            }
            l3 = (SecT571FieldElement)l.Subtract(x1.Multiply(x3)).Multiply(x3).Multiply(y1).DivideByRoot(x3).Multiply(x3);
            z3 = (SecT571FieldElement)curve.CreatePoint(Org.BouncyCastle.Math.BigInteger.One);
        }
        else
        {
            // b is squared in place and a is precomputed before t3 is reused for z3, so both steps
            // must stay ahead of the z3 construction.
            SecT571FieldOps.Square(b, b);

            ulong[] aPrecomp = SecT571FieldOps.Precompute(a);
            ulong[] au1 = t1;
            ulong[] au2 = t2;

            // au1 and au2 are written into t1 and t2, which may hold u1 and u2; each slot is read
            // only by its own product.
            SecT571FieldOps.MultiplyPrecomputed(u1, aPrecomp, au1);
            SecT571FieldOps.MultiplyPrecomputed(u2, aPrecomp, au2);

            x3 = new SecT571FieldElement(t1);
            SecT571FieldOps.Multiply(au1, au2, x3.Limbs);
            // An x3 of one returns at once, with BinaryCurve571.NegatedGenerator as the second
            // coordinate.
            if (x3.IsOne())
            {
                return new CurvePoint3(curve, x3, BinaryCurve571.NegatedGenerator);
            }

            z3 = new SecT571FieldElement(t3);
            SecT571FieldOps.MultiplyPrecomputed(b, aPrecomp, z3.Limbs);
            // z3 = b·a, times z2 when z2 is not zero. The z1 factor is applied only after l3 has
            // used this value.
            if (z2Precomp != null)
            {
                SecT571FieldOps.MultiplyPrecomputed(z3.Limbs, z2Precomp, z3.Limbs);
            }

            // l3 = (au2 + b)² + (l1 + z1)·z3, accumulated in a double-width buffer and reduced
            // once.
            ulong[] tt = NineLimbField.CreateWide();
            SecT571FieldOps.Add(au2, b, t4);
            SecT571FieldOps.SquareExt(t4, tt);
            SecT571FieldOps.Add(l1.Limbs, z1.Limbs, t4);
            SecT571FieldOps.MultiplyAddToExt(t4, z3.Limbs, tt);

            l3 = new SecT571FieldElement(t4);
            SecT571FieldOps.Reduce(tt, l3.Limbs);

            if (z1Precomp != null)
            {
                SecT571FieldOps.MultiplyPrecomputed(z3.Limbs, z1Precomp, z3.Limbs);
            }
        }

        return new CurvePoint3(curve, x3, l3, new FieldElement2[] { z3 });
    }

    /// <summary>
    /// Infinity stays infinity, and x equal to one doubles to infinity. With z1 not zero, l1z1 =
    /// l1·z1 and z1Sq = z1² go into t1 and t2; otherwise the raw limbs are used.
    /// </summary>
    public override IPoint Double()
    {
        if (IsInfinity())
        {
            return this;
        }
        Curve curve = GetCurve();
        SecT571FieldElement x1 = (SecT571FieldElement)GetRawX();
        if (x1.IsOne())
        {
            return curve.InfinityPoint();
        }
        SecT571FieldElement l1 = (SecT571FieldElement)GetRawY();
        SecT571FieldElement z1 = (SecT571FieldElement)GetRawZ()[0];

        ulong[] t1 = NineLimbField.Create();
        ulong[] t2 = NineLimbField.Create();

        ulong[] z1Precomp = z1.IsZero() ? null : SecT571FieldOps.Precompute(z1.Limbs);
        ulong[] l1z1, z1Sq;
        if (z1Precomp == null)
        {
            l1z1 = l1.Limbs;
            z1Sq = z1.Limbs;
        }
        else
        {
            SecT571FieldOps.MultiplyPrecomputed(l1.Limbs, z1Precomp, l1z1 = t1);
            SecT571FieldOps.Square(z1.Limbs, z1Sq = t2);
        }

        // t = l1² + l1z1 + z1Sq. A zero t returns a point built from t with NegatedGenerator
        // before any further work.
        ulong[] t = NineLimbField.Create();
        SecT571FieldOps.Square(l1.Limbs, t);
        SecT571FieldOps.AddBothTo(l1z1, z1Sq, t);

        if (NineLimbField.IsZero(t))
        {
            return new CurvePoint3(curve, new SecT571FieldElement(t), BinaryCurve571.NegatedGenerator);
        }

        // tt starts as t·l1z1 in double width. Then x3 = t² and z3 = t, times z1Sq when z1 is not
        // zero.
        ulong[] tt = NineLimbField.CreateWide();
        SecT571FieldOps.MultiplyAddToExt(t, l1z1, tt);

        SecT571FieldElement x3 = new SecT571FieldElement(t1);
        SecT571FieldOps.Square(t, x3.Limbs);

        SecT571FieldElement z3 = new SecT571FieldElement(t);
        if (z1Precomp != null)
        {
            SecT571FieldOps.Multiply(z3.Limbs, z1Sq, z3.Limbs);
        }

        ulong[] x1z1;
        if (z1Precomp == null)
        {
            x1z1 = x1.Limbs;
        }
        else
        {
            // x1z1 is written into t2, which held z1Sq, so the z3 product above has to come first.
            SecT571FieldOps.MultiplyPrecomputed(x1.Limbs, z1Precomp, x1z1 = t2);
        }

        // l3 = reduce(tt + x1z1²) + x3 + z3.
        SecT571FieldOps.SquareAddToExt(x1z1, tt);
        SecT571FieldOps.Reduce(tt, t2);
        SecT571FieldOps.AddBothTo(x3.Limbs, z3.Limbs, t2);
        SecT571FieldElement l3 = new SecT571FieldElement(t2);

        return new CurvePoint3(curve, x3, l3, new FieldElement2[] { z3 });
    }

    /// <summary>
    /// Infinity here returns other, and infinity there returns Double(); if this x is one, other is
    /// returned. If other's x is one or its Z is not zero, the work goes to Double().Add(other), so
    /// the rest assumes other has a zero Z.
    /// </summary>
    public override IPoint Subtract(IPoint other)
    {
        if (IsInfinity())
        {
            return other;
        }
        if (other.IsInfinity())
        {
            return Double();
        }
        Curve curve = GetCurve();
        FieldElement2 x1 = GetRawX();
        if (x1.IsOne())
        {
            return other;
        }
        FieldElement2 x2 = other.GetRawX();
        FieldElement2 z2 = other.GetRawZ()[0];
        if (x2.IsOne() || !z2.IsZero())
        {
            return Double().Add(other);
        }

        FieldElement2 l1 = GetRawY();
        FieldElement2 z1 = GetRawZ()[0];
        FieldElement2 l2 = other.GetRawY();

        // From here on only Invert, Subtract, Multiply and MultiplyAdd are used; x1Sq, l1Sq and
        // z1Sq hold inversions, not squares.
        FieldElement2 x1Sq = x1.Invert();
        FieldElement2 l1Sq = l1.Invert();
        FieldElement2 z1Sq = z1.Invert();
        FieldElement2 l1z1 = l1.Subtract(z1);
        FieldElement2 t = z1Sq.Multiply(l1Sq).Multiply(l1z1);

        FieldElement2 a = l2.Subtract(z1Sq).Multiply(l1Sq).MultiplyAdd(t, x1Sq, z1Sq);
        FieldElement2 x2z1Sq = x2.Subtract(z1Sq);
        FieldElement2 b = x2z1Sq.Multiply(t).Invert();

        // b one with a one gives other.Double(), and b one alone gives infinity. a one alone
        // returns a point with a as x and NegatedGenerator.
        if (b.IsOne())
        {
            if (a.IsOne())
            {
                return other.Double();
            }
            return curve.InfinityPoint();
        }

        if (a.IsOne())
        {
            return new CurvePoint3(curve, a, BinaryCurve571.NegatedGenerator);
        }

        FieldElement2 x3 = a.Invert().Subtract(x2z1Sq);
        FieldElement2 z3 = a.Subtract(b).Subtract(z1Sq);
        FieldElement2 l3 = a.Multiply(b).Invert().MultiplyAdd(t, l2.Square(), z3);

        return new CurvePoint3(curve, x3, l3, new FieldElement2[] { z3 });
    }

    /// <summary>
    /// Infinity, and points whose x is one, are returned unchanged; otherwise x and Z are kept and
    /// L becomes L·Z.
    /// </summary>
    public override IPoint Negate2()
    {
        if (IsInfinity())
        {
            return this;
        }
        FieldElement2 x = GetRawX();
        if (x.IsOne())
        {
            return this;
        }
        FieldElement2 l = GetRawY();
        FieldElement2 z = GetRawZ()[0];
        return new CurvePoint3(GetCurve(), x, l.Multiply(z), new FieldElement2[] { z });
    }
}

/// <summary>
/// As a struct it is copied on assignment, so setters on a copy leave the original unchanged,
/// though copies share the same data array. The default value has zero bytes and null data.
/// </summary>
internal struct ByteBuffer6
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte first;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte second;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] data;

    internal byte GetFirst()
    {
        return first;
    }

    internal void SetFirst(byte value)
    {
        first = value;
    }

    internal byte GetSecond()
    {
        return second;
    }

    internal void SetSecond(byte value)
    {
        second = value;
    }

    internal byte[] GetData()
    {
        return data;
    }

    internal void SetData(byte[] value)
    {
        data = value;
    }
}

internal sealed class IndexedName : IndexedValue
{
    public IndexedName(int value) : base(value)
    {
    }

    public IndexedName(IndexedValue other) : base(other.GetValue())
    {
    }

    private static readonly string[] Names = new string[]
    {
        StringTable.Get(-301728294), StringTable.Get(-301728312), StringTable.Get(-301728452),
        StringTable.Get(-301728479), StringTable.Get(-301728504), StringTable.Get(-301728385),
        StringTable.Get(-301728412), StringTable.Get(-301354850), StringTable.Get(-301728434),
        StringTable.Get(-301731150), StringTable.Get(-301731175)
    };

    public override string ToString()
    {
        int index = this.GetValue();
        // Values 0 to 10 index the eleven-entry Names table, and anything else, such as -1 or 11,
        // takes the fallback string; either result gets the same prefix.
        string name = index < 0 || index > 10 ? StringTable.Get(-301731186) : Names[index];
        return StringTable.Get(-301731080) + name;
    }
}
