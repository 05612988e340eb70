/*
 * Describes an elliptic curve over a 256-bit prime field with coefficients a = 0 and b = 7,
 * cofactor 1 and coordinate system 2, and creates its field elements, points and precomputation
 * tables. Field elements are stored as eight 32-bit words, and CreatePrecompTable packs points
 * into one flat array in that layout.
 */
using Org.BouncyCastle.Math;

internal sealed class PrimeFieldCurve : PrimeFieldBase
{
    protected readonly CurvePoint4 infinity;

    /// <summary>
    /// Order is a static field, so it is initialized before this constructor runs and the base
    /// receives the field modulus.
    /// </summary>
    public PrimeFieldCurve() : base(Order, true)
    {
        // The point at infinity has both coordinates null.
        infinity = new CurvePoint4(this, null, null);
        coefficientA = FromBigInteger(BigInteger.Zero);
        coefficientB = FromBigInteger(BigInteger.Seven);
        curveOrder = new BigInteger(1, ByteEncoder.Decode(StringTable.GetString(-301748893)));
        cofactor = BigInteger.One;
        coordinateSystem = 2;
    }

    public static readonly BigInteger Order = FieldElementImpl.Modulus;

    private static readonly FieldElement2[] DefaultZCoordinates = new FieldElement2[] { new FieldElementImpl(BigInteger.One) };

    protected override Curve CreateCurve()
    {
        return new PrimeFieldCurve();
    }

    public override bool IsSupportedCoefficient(int coordinateSystem)
    {
        return coordinateSystem == 2;
    }

    /// <summary>
    /// Returns the field modulus held in Order, not the curveOrder value set in the constructor.
    /// </summary>
    public BigInteger GetOrder()
    {
        return Order;
    }

    public override IPoint Infinity
    {
        get { return infinity; }
    }

    public override int CoordinateSize
    {
        get { return 32; }
    }

    public override int FieldSize
    {
        get { return 256; }
    }

    public override FieldElement2 FromBigInteger(BigInteger value)
    {
        return new FieldElementImpl(value);
    }

    protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
    {
        // Every point created here shares the single static DefaultZCoordinates array, which holds
        // Z = 1.
        return new CurvePoint4(this, x, y, DefaultZCoordinates);
    }

    protected internal override IPoint CreatePointWithPrecomp(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new CurvePoint4(this, x, y, zs);
    }

    public override ICurveMultiplier CreatePrecompTable(IPoint[] points, int offset, int length)
    {
        // Each point takes 16 words: 8 for X, then 8 for Y. For 3 points the table has 48 words,
        // with point i's X starting at 16i and its Y at 16i + 8.
        uint[] table = new uint[length * 8 * 2];
        int position = 0;
        for (int i = 0; i < length; i++)
        {
            IPoint point = points[offset + i];
            ArrayUtil2.Copy(((FieldElementImpl)point.GetRawX()).Words, 0, table, position);
            position += 8;
            ArrayUtil2.Copy(((FieldElementImpl)point.GetRawY()).Words, 0, table, position);
            position += 8;
        }
        return new PrecompTable(this, table, length);
    }

    public override FieldElement2 RandomPoint(RandomSource3 random)
    {
        uint[] words = ArrayUtil2.Create();
        FieldOps.Random(random, words);
        return new FieldElementImpl(words);
    }

    public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
    {
        uint[] words = ArrayUtil2.Create();
        FieldOps.RandomChecked(random, words);
        return new FieldElementImpl(words);
    }

    private sealed class PrecompTable : IPointTable
    {
        private readonly PrimeFieldCurve curve;
        private readonly uint[] table;
        private readonly int size;

        internal PrecompTable(PrimeFieldCurve curve, uint[] table, int size)
        {
            this.curve = curve;
            this.table = table;
            this.size = size;
        }
    }
}
