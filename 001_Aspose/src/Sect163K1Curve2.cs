/*
 * Defines a binary-field elliptic curve of degree 163. The constructor passes 163, 3, 6 and 7 to
 * the base class, decodes the hex constants into m_a, m_b and m_n, and sets m_h to two and m_coord
 * to 6. Field elements are BinaryFieldElement and points are BinaryCurvePoint, and
 * CreateMultiplier packs a set of points' affine coordinates into one flat ulong table.
 */
using Org.BouncyCastle.Math;

internal sealed class Sect163K1Curve2 : BinaryCurveBase
{
    protected readonly BinaryCurvePoint infinity;


    public Sect163K1Curve2()
        : base(
            163,
            3,
            6,
            7)
	{
		// The infinity point has null coordinates and is created once per curve; GetInfinity
		// returns this same object.
		this.infinity = new BinaryCurvePoint(this, null, null);

		this.m_a = CreateFieldElement(new BigInteger(1,
			ByteEncoder.DecodeHex("07B6882CAAEFA84F9554FF8428BD88E246D2782AE2")));
		this.m_b = CreateFieldElement(new BigInteger(1,
			ByteEncoder.DecodeHex("713612DCDDCB40AAB946BDA29CA91F73AF958AFD9")));
		this.m_n = new BigInteger(1, ByteEncoder.DecodeHex("03FFFFFFFFFFFFFFFFFFFE8DF1C2340F177E30B2C53"));
		this.m_h = BigInteger.Two;
		this.m_coord = 6;
	}

    private static readonly FieldElement2[] unitElements =
        {
            new BinaryFieldElement(BigInteger.One)
        };

    protected override Curve CloneCurve()
	{
		// A clone is a new instance built by the same constructor, so it gets its own infinity
		// point.
		return new Sect163K1Curve2();
	}

    public override bool
    IsSupportedCofactor(int
    coord)
    {
        // Only coordinate system 6, the one set in the constructor, is accepted.
        return coord == 6;
    }

    public override IPoint GetInfinity()
	{
		return infinity;
	}

	public override int FieldSize()
	{
		return 163;
	}

	public override FieldElement2 CreateFieldElement(BigInteger x)
	{
		return new BinaryFieldElement(x);
	}

    protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
    {
        return new BinaryCurvePoint(this, x, y);
    }

	protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
	{
		return new BinaryCurvePoint(this, x, y, zs);
	}

	public override bool IsPrimeField()
	{
        return false;
	}


    /// <summary>
    /// GetM and GetK1 to GetK3 return the same numbers passed to the base constructor, so the two
    /// must be kept in step.
    /// </summary>
    public int GetM()
    {
        return 163;
    }

    public bool IsTrinomial()
    {
        return false;
    }

    public int GetK1()
    {
        return 3;
    }

    public int GetK2()
    {
        return 6;
    }

    public int GetK3()
    {
        return 7;
    }

    public override ICurveMultiplier CreateMultiplier(IPoint[] points, int offset, int count)
	{
        // Each point takes six words, its affine x then y, each in a three-word slot. For count 2
        // the table has 12 words, and point i starts at word 6 * i.
        ulong[] table = new ulong[count * 3 * 2];
        int pos = 0;
        for (int i = 0; i < count; i++)
        {
            IPoint p = points[offset + i];
            WordArrayHelper.Copy(((BinaryFieldElement)p.GetAffineX()).Words, 0, table, pos);
            pos += 3;
            WordArrayHelper.Copy(((BinaryFieldElement)p.GetAffineY()).Words, 0, table, pos);
            pos += 3;
        }
        return new PointTable(this, table, count);
    }

    private sealed class PointTable : IPointTable
    {
        private readonly Sect163K1Curve2 curve;

        private readonly ulong[] table;
        private readonly int count;

        internal PointTable(Sect163K1Curve2 curve, ulong[] table, int count)
        {
                this.curve = curve;
                this.table = table;
                this.count = count;
        }
    }
}
