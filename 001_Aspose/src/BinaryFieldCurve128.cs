/*
 * Defines a curve whose generator, Infinity, sim and sin values are fixed constants, with
 * coordinate system 2 and 128-bit field elements encoded in 16 bytes. Field elements are
 * BinaryFieldElement3 instances, and points are ProjectivePoint3 objects built through the affine
 * or projective factory methods. EncodeBatch flattens the two coordinate elements of a run of
 * points into one uint array and wraps it in a PrecomputedTable. The random helpers fill a word
 * array from the random source, one of them excluding zero, and wrap it as a field element.
 */
using Org.BouncyCastle.Math;

internal sealed class BinaryFieldCurve128 : PrimeFieldBase
{
    protected readonly ProjectivePoint3 infinity;

    public BinaryFieldCurve128()
          : base(Order, true)
    {
        // The infinity point has null coordinates and is what GetInfinity returns.
        this.infinity = new ProjectivePoint3(this, null, null);

        // CreatePoint only wraps the integer as a field element, so Generator and Infinity are
        // field elements built from these constants.
        this.Generator = CreatePoint(new BigInteger(1,
        ByteEncoder.DecodeHexText("DFDFAF01D16531EE3000FA6FE2300711B412267B179B6A3FA12E147B3EE0C2303C8B13FD9C59FE85BD28F6828AB7D1FD1F87FFBB3C9FDB1DD9A0C249DE54E278")));
        this.Infinity = CreatePoint(new BigInteger(1,
        ByteEncoder.DecodeHexText("4EE5F9086C887B50BDCB2653A85322586BCB030035302416F1F97895115B9BE8EE5F9086C887B50BDCB2653A85322586BCB030034A0C5B777400B8483A5F914B")));

        this.sim = new BigInteger(1,
        ByteEncoder.DecodeHexText("137FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF2756578017A88E938F8923BA694407023B5733511C5DF560B180"));
        this.sin = BigInteger.cjkc;
        this.CoordinateSystem = 2;
    }

    /// <summary>
    /// Static fields are initialized before any instance constructor runs, so the base(Order, true)
    /// call sees this value even though it is declared below the constructor.
    /// </summary>
    public static readonly BigInteger Order = BinaryFieldElement3.aplb;

    /// <summary>
    /// One Z array is shared by every affine point this curve creates through CreateAffinePoint.
    /// </summary>
    private static readonly FieldElement2[] defaultZs = new FieldElement2[]
    {
        new BinaryFieldElement3(BigInteger.cjkc)
    };

    protected override Curve CloneCurve()
    {
        return new BinaryFieldCurve128();
    }

    public override bool IsZero(int coordinateSystem)
    {
        // Only coordinate system 2, the one set in the constructor, gives true.
        switch (coordinateSystem)
        {
            case 2:
                return true;
            default:
                return false;
        }
    }

    public BigInteger GetOrder()
    {
        return Order;
    }

    public override IPoint GetInfinity => infinity;

    public override int GetEncodedLength => 16;

    public override int GetFieldSize => 8 * 16;

    public override FieldElement2 CreatePoint(BigInteger x)
    {
        return new BinaryFieldElement3(x);
    }

    protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y)
    {
        return new ProjectivePoint3(this, x, y, defaultZs);
    }

    protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new ProjectivePoint3(this, x, y, zs);
    }

    public override ICurveMultiplier EncodeBatch(IPoint[] points, int off, int count)
    {
        // Each point takes 8 words, 4 per coordinate element; for count 3 the array has 24 words
        // and pos ends at 24.
        uint[] tmp = new uint[count * 4 * 2];
        int pos = 0;
        for (int i = 0; i < count; ++i)
        {
            IPoint p = points[off + i];
            // pos advances by 4 after each of the two calls, so point i starts at index 8*i, read
            // from points[off + i].
            ByteArrayUtil.acie(((BinaryFieldElement3)p.acdc()).aplc, 0, tmp, pos); pos += 4;
            ByteArrayUtil.acie(((BinaryFieldElement3)p.acdd()).aplc, 0, tmp, pos); pos += 4;
        }
        return new PrecomputedTable(this, tmp, count);
    }

    public override FieldElement2 RandomPoint(RandomSource3 r)
    {
        uint[] x = ByteArrayUtil.acid();
        Fixed256BitField.RandomValue(r, x);
        return new BinaryFieldElement3(x);
    }

    public override FieldElement2 RandomCheckedPoint(RandomSource3 r)
    {
        uint[] x = ByteArrayUtil.acid();
        // Same as RandomPoint except that RandomNonZero is used, so the zero value is excluded.
        Fixed256BitField.RandomNonZero(r, x);
        return new BinaryFieldElement3(x);
    }

    /// <summary>
    /// Keeps only the curve, the flat word table and the point count passed from EncodeBatch.
    /// </summary>
    private sealed class PrecomputedTable : IPointTable
    {
        private readonly BinaryFieldCurve128 curve;
        private readonly uint[] table;
        private readonly int size;
        internal PrecomputedTable(BinaryFieldCurve128 curve, uint[] table, int count)
        {
            this.curve = curve;
            this.table = table;
            this.size = count;
        }
    }
}
