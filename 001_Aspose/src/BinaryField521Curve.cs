/*
 * Describes a curve over a 521-bit field whose elements are SecT521FieldElement values held as 17
 * 32-bit words. The constructor sets the curve constants from hex text and builds one infinity
 * point for the instance. The factory overrides then create field elements and points of these
 * concrete types, which is what the casts in CreateBatchNormalized depend on. Random elements are
 * filled directly into fresh 17-word arrays.
 */
using Org.BouncyCastle.Math;

internal sealed class BinaryField521Curve : PrimeFieldBase
{
    /// <summary>
    /// Built once per curve with null coordinates, and returned by every GetInfinity call on this
    /// instance.
    /// </summary>
    protected readonly SecT521Point infinityPoint;

    public static readonly BigInteger CurveOrder = SecT521FieldElement.FieldPrime;

    /// <summary>
    /// One shared array holding the element one. CreatePoint passes this same array to every point
    /// it builds, so changing its contents would change all of them.
    /// </summary>
    private static readonly FieldElement2[] DefaultZs = new FieldElement2[1]
    {
        new SecT521FieldElement(BigInteger.One)
    };

    public BinaryField521Curve()
        : base(CurveOrder, true)
    {
        infinityPoint = new SecT521Point(this, null, null);
        Generator = CreateFieldElement(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301751168))));
        Infinity = CreateFieldElement(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301751256))));
        Order = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301750875)));
        Cofactor = BigInteger.One;
        CoordinateSystem = 2;
    }

    protected override Curve CreateCurve()
    {
        return new BinaryField521Curve();
    }

    /// <summary>
    /// Only the value 2 is accepted; every other value gives false.
    /// </summary>
    public override bool IsValidCofactor(int value)
    {
        if (value == 2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the static CurveOrder that was also given to the base constructor, not the Order
    /// assigned in the constructor.
    /// </summary>
    public BigInteger GetOrder()
    {
        return CurveOrder;
    }

    public override IPoint GetInfinity()
    {
        return infinityPoint;
    }

    /// <summary>
    /// 66 bytes hold 528 bits, the smallest whole number of bytes that fits 521 bits.
    /// </summary>
    public override int ByteLength
    {
        get
        {
            return 66;
        }
    }

    public override int FieldSize
    {
        get
        {
            return 521;
        }
    }

    public override FieldElement2 CreateFieldElement(BigInteger value)
    {
        return new SecT521FieldElement(value);
    }

    protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
    {
        return new SecT521Point(this, x, y, DefaultZs);
    }

    protected internal override IPoint CreatePointWithZs(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new SecT521Point(this, x, y, zs);
    }

    public override ICurveMultiplier CreateBatchNormalized(IPoint[] points, int offset, int count)
    {
        // Each point takes two coordinates of 17 words. For count 3 the table has 102 words, with
        // point k's x at word 34k and its y at 34k + 17. Each coordinate must be a
        // SecT521FieldElement, or the cast throws.
        uint[] table = new uint[count * 17 * 2];
        int position = 0;
        for (int k = 0; k < count; k++)
        {
            IPoint point = points[offset + k];
            BinaryArrayEncoder.Copy(17, ((SecT521FieldElement)point.RawX()).Words, 0, table, position);
            position += 17;
            BinaryArrayEncoder.Copy(17, ((SecT521FieldElement)point.RawY()).Words, 0, table, position);
            position += 17;
        }
        return new PrecomputedPoints(this, table, count);
    }

    public override FieldElement2 RandomPoint(RandomSource3 random)
    {
        uint[] words = BinaryArrayEncoder.Create(17);
        FieldArithmetic2.RandomElement(random, words);
        return new SecT521FieldElement(words);
    }

    public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
    {
        uint[] words = BinaryArrayEncoder.Create(17);
        FieldArithmetic2.RandomNonZero(random, words);
        return new SecT521FieldElement(words);
    }

    private sealed class PrecomputedPoints : IPointTable
    {
        private readonly BinaryField521Curve curve;

        private readonly uint[] table;

        private readonly int size;

        internal PrecomputedPoints(BinaryField521Curve owner, uint[] values, int length)
        {
            curve = owner;
            table = values;
            size = length;
        }
    }
}
