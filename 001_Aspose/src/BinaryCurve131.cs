/*
 * Binary-field curve of degree 131, with exponents 2, 3 and 8 passed to the base. Field elements
 * are created as BinaryFieldElement5 and points as hdu. The constructor fills the curve constants
 * from hex text and sets CoordinateSystem to 6, the only value IsZero accepts. EncodeBatch packs
 * the two coordinates of a run of points into a flat ulong table wrapped in PrecomputedTable.
 */
using Org.BouncyCastle.Math;

internal sealed class BinaryCurve131 : BinaryCurveBase
{
    private static readonly FieldElement2[] AffineZs = new FieldElement2[1]
    {
        new BinaryFieldElement5(BigInteger.cjkc)
    };

    /// <summary>
    /// Point with null coordinates, created once per curve and returned by GetInfinity.
    /// </summary>
    protected readonly hdu curveInfo;

    public BinaryCurve131() : base(131, 2, 3, 8)
    {
        curveInfo = new hdu(this, null, null);
        Generator = CreatePoint(new BigInteger(1, ByteEncoder.DecodeHexText("3ce62e0cfabd49d0032a785caa2018644277de791b")));
        Infinity = CreatePoint(new BigInteger(1, ByteEncoder.DecodeHexText("024af2544a975eca3a661be7d8d72362335cd2b015d9")));
        sim =
            new BigInteger(1, ByteEncoder.DecodeHexText(
                "4000000000000000000020108A2E0CC0D99F8A5EF"));
        sin = BigInteger.cjkd;
        CoordinateSystem = 6;
    }

    protected override Curve CloneCurve()
    {
        return new BinaryCurve131();
    }

    /// <summary>
    /// True only for 6, the value the constructor stores in CoordinateSystem.
    /// </summary>
    public override bool IsZero(int c)
    {
        if (c == 6)
        {
            return true;
        }

        return false;
    }

    public override int GetFieldSize()
    {
        return 131;
    }

    public override FieldElement2 CreatePoint(BigInteger c)
    {
        return new BinaryFieldElement5(c);
    }

    protected internal override IPoint CreateAffinePoint(FieldElement2 c, FieldElement2 e)
    {
        return new hdu(this, c, e);
    }

    protected internal override IPoint CreateProjectivePoint(FieldElement2 c, FieldElement2 e, FieldElement2[] g)
    {
        return new hdu(this, c, e, g);
    }

    public override IPoint GetInfinity()
    {
        return curveInfo;
    }

    public override bool HasValidParameters()
    {
        return false;
    }

    public int GetDegree()
    {
        return 131;
    }

    public bool IsSupersingular()
    {
        return false;
    }

    public int GetK1()
    {
        return 2;
    }

    public int GetK2()
    {
        return 3;
    }

    public int GetK3()
    {
        return 8;
    }

    /// <summary>
    /// Copies g points starting at c[e]. Each point's acdc() and acdd() elements take three ulongs
    /// each, so one point uses six. Example: g=2 gives a 12-entry array, with the second point at
    /// indexes 6 to 11.
    /// </summary>
    public override ICurveMultiplier EncodeBatch(IPoint[] c, int e, int g)
    {
        // Size is g points × 3 words × 2 coordinates.
        ulong[] array = new ulong[(g * 3) * 2];
        int num = 0;
        for (int i = 0; i < g; i++)
        {
            IPoint point = c[e + i];
            NatMath2.bwuc(((BinaryFieldElement5)point.acdc()).yzm, 0, array, num);
            num += 3;
            NatMath2.bwuc(((BinaryFieldElement5)point.acdd()).yzm, 0, array, num);
            num += 3;
        }

        return new PrecomputedTable(this, array, g);
    }

    /// <summary>
    /// Keeps the curve, the packed coordinate array and the point count together. The array layout
    /// is the six-ulongs-per-point order written by EncodeBatch.
    /// </summary>
    private sealed class PrecomputedTable : IPointTable
    {
        private readonly BinaryCurve131 curve;

        private readonly ulong[] table;

        private readonly int size;

        internal PrecomputedTable(BinaryCurve131 c, ulong[] e, int g)
        {
            curve = c;
            table = e;
            size = g;
        }
    }
}
