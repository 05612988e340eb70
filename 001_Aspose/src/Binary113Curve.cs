/*
 * Defines an elliptic curve over the binary field of degree 113 with a trinomial reduction whose
 * middle exponent is 9, and creates its points and field elements. The constructor passes the
 * degree and exponents to the base class, then reads the two curve coefficients and a further big
 * integer from string table entries decoded by ByteEncoder.aung. Every point is a
 * BinaryCurvePoint3 bound to this curve, and CreatePrecomputedTable flattens a run of points into
 * a word array held by the nested PrecomputedPointTable.
 */
using Org.BouncyCastle.Math;

internal sealed class Binary113Curve : BinaryCurveBase
{
    /// <summary>
    /// Shared point at infinity, built once in the constructor with null coordinates and returned
    /// by every Infinity call.
    /// </summary>
    protected readonly BinaryCurvePoint3 infinity;
    private static readonly FieldElement2[] affineZs = new FieldElement2[1] {new FieldElement3(BigInteger.cjkc)};
    public Binary113Curve() : base(113, 9, 0, 0)
    {
        infinity = new BinaryCurvePoint3((Curve)this, (FieldElement2)null, (FieldElement2)null);
        // Each value is read as a non-negative big integer, because the sign argument passed to
        // BigInteger is 1.
        sik = CreateFieldElement(new BigInteger(1, ByteEncoder.aung(StringTable.xjd(-301745661))));
        sil = CreateFieldElement(new BigInteger(1, ByteEncoder.aung(StringTable.xjd(-301745562))));
        sim = new BigInteger(1, ByteEncoder.aung(StringTable.xjd(-301745223)));
        sin = BigInteger.cjkd;
        sio = 6;
    }
    protected override Curve CreateCurve()
    {
        return new Binary113Curve();
    }
    public override bool IsValidCofactor(int coordinateSystem)
    {
        // Only coordinate system 6, the value the constructor stores in sio, is accepted; every
        // other value returns false.
        if(coordinateSystem == 6)
        {
            return true;
        }
        return false;
    }
    public override IPoint Infinity()
    {
        return infinity;
    }
    public override int FieldSize()
    {
        return 113;
    }
    public override FieldElement2 CreateFieldElement(BigInteger value)
    {
        return new FieldElement3(value);
    }
    protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y)
    {
        return new BinaryCurvePoint3((Curve)this, x, y);
    }
    protected internal override IPoint CreatePointWithZs(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new BinaryCurvePoint3((Curve)this, x, y, zs);
    }
    public override bool IsKoblitz()
    {
        return false;
    }
    public int GetFieldDegree()
    {
        return 113;
    }
    public bool IsTrinomial()
    {
        return true;
    }
    public int GetMiddleExponent()
    {
        return 9;
    }
    public int GetSecondExponent()
    {
        return 0;
    }
    public int GetThirdExponent()
    {
        return 0;
    }
    public override ICurveMultiplier CreatePrecomputedTable(IPoint[] points, int offset, int length)
    {
        // Each point takes four words, two for the element from acdc and two for the element from
        // acdd, so length 3 gives a 12-word table and point i starts at word 4 * i.
        ulong[] table = new ulong[length * 2 * 2];
        var position = 0;
        for(var index = 0; index < length; index++)
        {
            // Points are read from offset onward, so offset + length must not exceed the array
            // length or the indexer throws.
            IPoint point = points[offset + index];
            ByteArrayUtil.acid(((FieldElement3)point.acdc()).blfg, 0, table, position);
            position += 2;
            ByteArrayUtil.acid(((FieldElement3)point.acdd()).blfg, 0, table, position);
            position += 2;
        }

        return new PrecomputedPointTable(this, table, length);
    }
    private sealed class PrecomputedPointTable : IPointTable
    {
        private readonly Binary113Curve outer;
        private readonly ulong[] table;
        private readonly int size;
        internal PrecomputedPointTable(Binary113Curve outer, ulong[] table, int size)
        {
            this.outer = outer;
            this.table = table;
            this.size = size;
        }
    }
}
