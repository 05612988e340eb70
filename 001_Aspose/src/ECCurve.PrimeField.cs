/*
 * Describes one binary field curve with fixed parameters: field size 193, a trinomial basis with
 * k1 of 15, and cofactor two. Its generator, its order and a second point are built from hex
 * texts. Points are made as FpPoint over BinaryFieldElement193 values. EncodeBatch packs the raw
 * coordinates of a run of points into a flat word table.
 */
using Org.BouncyCastle.Math;

internal sealed class BinaryCurve193 : BinaryCurveBase
{
    protected readonly FpPoint infinityPoint;

    public BinaryCurve193() : base(193, 15, 0, 0)
    {
        // A point with null coordinates, returned as the same instance by each GetInfinity call.
        this.infinityPoint = new FpPoint(this, null, null);
        this.Generator = CreatePoint(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301747467))));
        this.Infinity = CreatePoint(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301747652))));
        this.Order = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301747589)));
        this.Cofactor = BigInteger.Two;

        // IsZero below returns true only for this same value.
        this.CoordinateSystem = 6;
    }

    protected override Curve CloneCurve()
    {
        // Clones by running the constructor again, so the copy gets the same fixed parameters.
        return new BinaryCurve193();
    }

    public override bool IsZero(int coordinateSystem)
    {
        switch (coordinateSystem)
        {
        case 6:
            return true;
        default:
            return false;
        }
    }

    public override IPoint GetInfinity()
    {
        return infinityPoint;
    }

    public override int GetFieldSize()
    {
        return 193;
    }

    public override FieldElement2 CreatePoint(BigInteger x)
    {
        return new BinaryFieldElement193(x);
    }

    protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y)
    {
        return new FpPoint(this, x, y);
    }

    protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new FpPoint(this, x, y, zs);
    }

    public override bool HasValidParameters()
    {
        return false;
    }

    public int GetM()
    {
        return 193;
    }

    public bool HasTrinomialBasis()
    {
        return true;
    }

    public int GetK1()
    {
        return 15;
    }

    public int GetK2()
    {
        return 0;
    }

    public int GetK3()
    {
        return 0;
    }
    /// <summary>
    /// A single field element holding one, shared by all instances.
    /// </summary>
    private static readonly FieldElement2[] affineZs = new FieldElement2[] { new BinaryFieldElement193(BigInteger.One) };

    /// <summary>
    /// Each point takes eight words, four for x then four for y. For count 2 the table has 16
    /// words, with the second point's x at 8 and its y at 12. Points are read from offset through
    /// offset plus count minus one, and their raw coordinates must be BinaryFieldElement193 values
    /// or the casts throw.
    /// </summary>
    public override ICurveMultiplier EncodeBatch(IPoint[] points, int offset, int count)
    {
        ulong[] table = new ulong[count * 4 * 2];
        int pos = 0;
        for (int i = 0; i < count; i++)
        {
            IPoint point = points[offset + i];
            ArrayUtil2.CopyWords(((BinaryFieldElement193)point.GetRawXCoord()).values, 0, table, pos);
            pos += 4;
            ArrayUtil2.CopyWords(((BinaryFieldElement193)point.GetRawYCoord()).values, 0, table, pos);
            pos += 4;
        }
        return new CurveLookupTable(this, table, count);
    }
    /// <summary>
    /// Holds the owning curve, the packed word table and the number of points in that table.
    /// </summary>
    private sealed class CurveLookupTable : IPointTable
    {
        private readonly BinaryCurve193 outer;
        private readonly ulong[] table;

        private readonly int size;

        internal CurveLookupTable(BinaryCurve193 outer, ulong[] table, int size)
        {
            this.outer = outer;
            this.table = table;
            this.size = size;
        }
    }
}
