/*
 * Describes a binary curve over a field of 2^163 elements with pentanomial reduction by exponents
 * 163, 7, 6 and 3. It gives the base its constants, a point at infinity, and point and element
 * factories. Points use coordinate system 6, the only one it reports as supported.
 * CreateLookupTable packs the two field elements of each point in a run into one ulong array for
 * the nested table class.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class Sect163K1Curve : BinaryCurveBase
{
    /// <summary>
    /// The base receives the field degree 163 and the three middle exponents of its reduction
    /// pentanomial, matching GetM and GetTerm1 to GetTerm3.
    /// </summary>
    public Sect163K1Curve()
        : base(163, 3, 6, 7)
    {
        // Created once per instance with null coordinates and returned by Infinity.
        this.infinityPoint = new dhx(this, null, null);

        // The inherited values come from a BigInteger constant, two decoded strings and another
        // constant. sio is set to 6 to match IsCoordinateSystemSupported.
        this.sik = FromBigInteger(BigInteger.cjkc);
        this.sil = FromBigInteger(new BigInteger(1, ByteEncoder.aung(StringTable.xjd(-301744990))));
        this.sim = new BigInteger(1, ByteEncoder.aung(StringTable.xjd(-301744911)));
        this.sin = Org.BouncyCastle.Math.BigInteger.cjkd;
        this.sio = 6;
    }

    protected override Curve CreateCurve()
    {
        return new Sect163K1Curve();
    }

    private static readonly FieldElement2[] affineZs = new FieldElement2[]{ new fkb(Org.BouncyCastle.Math.BigInteger.cjkc) };

    public override bool IsCoordinateSystemSupported(int coordinateSystem)
    {
        if (6 == coordinateSystem)
        {
            return true;
        }

        return false;
    }

    public override IPoint Infinity
    {
        get
        {
            return infinityPoint;
        }
    }

    public override int FieldSize
    {
        get
        {
            return 163;
        }
    }

    public override FieldElement2 FromBigInteger(Org.BouncyCastle.Math.BigInteger value)
    {
        return new fkb(value);
    }

    protected internal override IPoint CreateRawPoint(FieldElement2 x, FieldElement2 y)
    {
        return new dhx(this, x, y);
    }

    protected internal override IPoint CreateRawPointWithZs(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new dhx(this, x, y, zs);
    }

    public override bool IsSupersingular
    {
        get
        {
            return false;
        }
    }

    public int GetM()
    {
        return 163;
    }

    public bool IsPentanomialBasis()
    {
        return true;
    }

    public int GetTerm1()
    {
        return 3;
    }

    public int GetTerm2()
    {
        return 6;
    }

    public int GetTerm3()
    {
        return 7;
    }

    public override ICurveMultiplier CreateLookupTable(IPoint[] points, int offset, int length)
    {
        // Each point takes six ulongs, three per element (192 bits, enough for 163). So 4 points
        // need 24, and point i starts at 6i with its second element at 6i+3. The casts require
        // each element to be an fkb, the type FromBigInteger makes.
        ulong[] table = new ulong[length * 3 * 2];
        int position = 0;
        for (int index = 0; index < length; index++)
        {
            IPoint point = points[offset + index];
            kbc.bwuc(((fkb)(point.acdc())).axmi, 0, table, position);
            position += 3;
            kbc.bwuc(((fkb)(point.acdd())).axmi, 0, table, position);
            position += 3;
        }
        return new Sect163K1Curve.Sect163K1LookupTable(this, table, length);
    }

    protected readonly dhx infinityPoint;

    /// <summary>
    /// Holds the packed elements built by CreateLookupTable; size is the number of points, so table
    /// has six times that many ulongs.
    /// </summary>
    private sealed class Sect163K1LookupTable : IPointTable
    {
        internal Sect163K1LookupTable(Sect163K1Curve outer, ulong[] table, int size)
        {
            this.outer = outer;
            this.table = table;
            this.size = size;
        }

        private readonly Sect163K1Curve outer;
        private readonly ulong[] table;
        private readonly int size;
    }
}
