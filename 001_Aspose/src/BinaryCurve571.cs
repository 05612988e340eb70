/// <summary>
/// Defines a binary-field curve with field size 571 and base parameters 2, 5 and 10. Its field
/// elements are SecT571FieldElement values and its points are CurvePoint10 objects. The constructor
/// builds a shared infinity point with null coordinates and sets the order, a cofactor of four and
/// coordinate system 6. CreatePoint, CreateAffinePoint and CreateProjectivePoint are the factories
/// the base class calls. EncodeBatch packs the raw X and Y limbs of a run of points into one flat
/// ulong array for PrecomputedPoints.
/// </summary>
internal sealed class BinaryCurve571 : BinaryCurveBase
{

    public BinaryCurve571()
        : base(571, 2, 5, 10)
    {
        // Built once per curve and returned by every GetInfinity call, so all infinity results
        // share this instance.
        this.InfinityPoint = new CurvePoint10(this, null, null);
        this.Generator = this.CreatePoint(Org.BouncyCastle.Math.BigInteger.Zero);
        this.Infinity = this.CreatePoint(Org.BouncyCastle.Math.BigInteger.One);
        this.Order = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301757459)));
        this.Cofactor = Org.BouncyCastle.Math.BigInteger.Four;
        this.CoordinateSystem = 6;
    }

    private static readonly FieldElement2[] UnitElements = new FieldElement2[] { new SecT571FieldElement(Org.BouncyCastle.Math.BigInteger.One) };

    protected override Curve CloneCurve()
    {
        return new BinaryCurve571();
    }

    /// <summary>
    /// Returns true only for 6, which is the value the constructor assigns to CoordinateSystem.
    /// </summary>
    public override bool IsZero(int c)
    {
        if (c == 6)
        {
            return true;
        }
        return false;
    }
    protected readonly CurvePoint10 InfinityPoint;
    protected override IMultiplier CreateMultiplier()
    {
        return new WNafMultiplier();
    }
    public override IPoint GetInfinity()
    {
        return InfinityPoint;
    }
    public override int GetFieldSize()
    {
        return 571;
    }

    public override FieldElement2 CreatePoint(Org.BouncyCastle.Math.BigInteger c)
    {
        return new SecT571FieldElement(c);
    }

    protected internal override IPoint CreateAffinePoint(FieldElement2 c, FieldElement2 e)
    {
        return new CurvePoint10(this, c, e);
    }

    protected internal override IPoint CreateProjectivePoint(FieldElement2 c, FieldElement2 e, FieldElement2[] g)
    {
        return new CurvePoint10(this, c, e, g);
    }
    public override bool HasValidParameters()
    {
        return true;
    }

    public int GetDimension()
    {
        return 571;
    }

    public bool IsTrinomial()
    {
        return false;
    }

    public int GetK1()
    {
        return 2;
    }

    public int GetK2()
    {
        return 5;
    }

    public int GetK3()
    {
        return 10;
    }

    public override ICurveMultiplier EncodeBatch(IPoint[] c, int e, int g)
    {
        // Reads g points starting at index e. Each point takes 18 ulongs, 9 limbs for X and then 9
        // for Y, so point k starts at offset 18k; with g = 2 the array holds 36 values.
        ulong[] i = new ulong[g * 9 * 2];
        int o = 0;
        for (int v = 0; v < g; ++v)
        {
            IPoint x = c[e + v];
            NineLimbField.CopyAt(((SecT571FieldElement)x.GetRawXCoord()).Limbs, 0, i, o);
            o += 9;
            NineLimbField.CopyAt(((SecT571FieldElement)x.GetRawYCoord()).Limbs, 0, i, o);
            o += 9;
        }
        return new PrecomputedPoints(this, i, g);
    }

    private sealed class PrecomputedPoints : IPointTable
    {
        private readonly BinaryCurve571 curve;

        private readonly ulong[] table;

        private readonly int size;

        internal PrecomputedPoints(BinaryCurve571 c, ulong[] e, int g)
        {
            this.curve = c;
            this.table = e;
            this.size = g;
        }
    }
}
