/*
 * Defines a 224-bit prime-field curve whose field elements are Field224Element values stored as
 * seven 32-bit limbs. The constructor sets the modulus through the base class and loads the curve
 * constants from hex strings in the string table. Points are created as CurvePoint8 values, and
 * CreatePrecomputed packs the x and y limbs of a run of points into one flat uint table for
 * PrecompTable.
 */
using Org.BouncyCastle.Math;

internal sealed class P224Curve
	: PrimeFieldBase
{
	public static readonly BigInteger Prime = Field224Element.Modulus;
	private static readonly FieldElement2[] DefaultZ = new FieldElement2[] { new Field224Element(BigInteger.cjkc) };
	protected readonly CurvePoint8 infinity;
	public P224Curve() :
		base(Prime, true)
	{
		infinity = new CurvePoint8(this, null, null);
		Generator = CreateElement(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301749097))));
		Infinity = CreateElement(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301749040))));
		sim = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301749231)));
		sin = BigInteger.cjkc;
		CoordinateSystem = 2;
	}

	protected override Curve CreateCurve()
	{
		return new P224Curve();
	}

	/// <summary>
	/// Returns true only for coordinate system 2, the one set in the constructor.
	/// </summary>
	public override bool IsKnownCofactor(int coordinateSystem)
	{
		if (coordinateSystem == 2)
		{
			return true;
		}

		return false;
	}

	public BigInteger GetOrder()
	{
		return Prime;
	}

	public override IPoint GetInfinity()
	{
		return infinity;
	}

	public override int GetByteLength()
	{
		// 28 bytes is 224 bits divided by 8.
		return 28;
	}

	public override int GetBitLength()
	{
		return 224;
	}

	public override FieldElement2 CreateElement(BigInteger x)
	{
		return new Field224Element(x);
	}

	protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
	{
		// Every point created this way shares the same static DefaultZ array.
		return new CurvePoint8(this, x, y, DefaultZ);
	}

	protected internal override IPoint CreatePointWithZ(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
	{
		return new CurvePoint8(this, x, y, zs);
	}

	public override ICurveMultiplier CreatePrecomputed(IPoint[] points, int offset, int len)
	{
		// Each point takes 14 uints, its x limbs then its y limbs: with len 3 the table has 42
		// entries, and point i's x starts at 14i and its y at 14i + 7.
		uint[] table = new uint[len * 7 * 2];
		int pos = 0;
		for (int i = 0; i < len; i++)
		{
			IPoint point = points[offset + i];
			Bits.lnq(((Field224Element)point.acdc()).Limbs, 0, table, pos);
			pos += 7;
			Bits.lnq(((Field224Element)point.acdd()).Limbs, 0, table, pos);
			pos += 7;
		}

		return new PrecompTable(this, table, len);
	}

	public override FieldElement2 RandomPoint(RandomSource3 random)
	{
		uint[] x = Bits.lnp();
		// RandomPoint and RandomCheckedPoint differ only in which FieldArithmetic3 routine fills
		// the limbs.
		FieldArithmetic3.bxle(random, x);
		return new Field224Element(x);
	}

	public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
	{
		uint[] x = Bits.lnp();
		FieldArithmetic3.bxlf(random, x);
		return new Field224Element(x);
	}

	private sealed class PrecompTable : IPointTable
	{
		private readonly P224Curve curve;
		private readonly uint[] table;
		private readonly int size;

		internal PrecompTable(P224Curve curve, uint[] table, int size)
		{
			this.curve = curve;
			this.table = table;
			this.size = size;
		}
	}
}
