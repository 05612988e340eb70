/// <summary>
/// Describes an elliptic curve over a binary field of degree 131, with reduction exponents 2, 3 and
/// 8 passed to the base. The constructor sets the curve's parameters, builds a single point at
/// infinity and selects coordinate system 6. Factory methods turn BigIntegers into
/// BinaryFieldElement5 values and turn coordinates into CurvePoint9 points bound to this curve.
/// EncodeBatch packs the affine coordinates of a run of points into one flat ulong array, which the
/// nested PrecomputedPoints type wraps.
/// </summary>
internal sealed class BinaryFieldCurve2 : BinaryCurveBase
{
    protected readonly CurvePoint9 infinityPoint;
    private static readonly FieldElement2[] affineZs;
    static BinaryFieldCurve2()
    {
        BinaryFieldCurve2.affineZs = new FieldElement2[]
        {
            new BinaryFieldElement5(Org.BouncyCastle.Math.BigInteger.cjkc)
        };
    }
    public BinaryFieldCurve2()
        : base(131, 2, 3, 8)
    {
        // Built once per curve with null coordinates; GetInfinity returns this same instance on
        // every call.
        this.infinityPoint = new CurvePoint9(this, null, null);
        this.Generator = this.CreatePoint(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301745979))));
        this.Infinity = this.CreatePoint(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301746148))));
        this.sim = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301746069)));
        this.sin = Org.BouncyCastle.Math.BigInteger.cjkd;
        // Coordinate system 6 is the only value for which IsZero returns true.
        this.CoordinateSystem = 6;
    }
    protected override Curve CloneCurve()
    {
        return new BinaryFieldCurve2();
    }
    public override bool IsZero(int num)
    {
        return num == 6;
    }
    public override IPoint GetInfinity()
    {
        return this.infinityPoint;
    }
    public override int GetFieldSize()
    {
        return 131;
    }
    public override FieldElement2 CreatePoint(Org.BouncyCastle.Math.BigInteger bigInteger)
    {
        return new BinaryFieldElement5(bigInteger);
    }
    protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y)
    {
        return new CurvePoint9(this, x, y);
    }
    protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] array)
    {
        return new CurvePoint9(this, x, y, array);
    }
    public override bool HasValidParameters()
    {
        return false;
    }
    public int GetDegree()
    {
        return 131;
    }
    /// <summary>
    /// There are three reduction exponents rather than one, so the basis is not reported as a
    /// trinomial.
    /// </summary>
    public bool IsTrinomialBasis()
    {
        return false;
    }
    public int GetReductionK1()
    {
        return 2;
    }
    public int GetReductionK2()
    {
        return 3;
    }
    public int GetReductionK3()
    {
        return 8;
    }
    public override ICurveMultiplier EncodeBatch(IPoint[] array, int num, int num2)
    {
        // Each of the num2 points takes six words, three for x and three for y, because 131 bits
        // fit in three 64-bit words. With 4 points the array holds 24 words, and point i starts at
        // word 6*i.
        ulong[] array2 = new ulong[num2 * 3 * 2];
        int num3 = 0;
        for (int i = 0; i < num2; i++)
        {
            // Points are read from array starting at index num, so the caller must supply at least
            // num + num2 entries.
            IPoint point = array[num + i];
            NatMath2.bwuc(((BinaryFieldElement5)point.acdc()).yzm, 0, array2, num3);
            num3 += 3;
            NatMath2.bwuc(((BinaryFieldElement5)point.acdd()).yzm, 0, array2, num3);
            num3 += 3;
        }
        return new BinaryFieldCurve2.PrecomputedPoints(this, array2, num2);
    }
    /// <summary>
    /// Holds the owning curve, the packed words in EncodeBatch's x-then-y layout, and the number of
    /// points packed.
    /// </summary>
    private sealed class PrecomputedPoints : IPointTable
    {
        private readonly BinaryFieldCurve2 curve;
        private readonly ulong[] table;
        private readonly int size;
        internal PrecomputedPoints(BinaryFieldCurve2 parent, ulong[] array, int num)
        {
            this.curve = parent;
            this.table = array;
            this.size = num;
        }
    }
}
