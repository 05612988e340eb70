/*
 * Defines a curve over a 224-bit field whose elements are Vertices of seven 32-bit words, encoded
 * as 28 bytes. The constructor sets the curve's constants and a coordinate system of 2, affine
 * points share a Z of one, and CreateMultiplier flattens a list of points into one word table for
 * PrecomputedMultiplier.
 */
using Org.BouncyCastle.Math;

internal sealed class BinaryCurve224 : PrimeFieldBase
{
	protected readonly PolygonOperation infinity;

	public static readonly BigInteger CurveOrder = Vertices.Modulus;

	private static readonly FieldElement2[] unitZ = new FieldElement2[1]
	{
		new Vertices(BigInteger.One)
	};

	public BinaryCurve224()
		: base(CurveOrder, true)
	{
		// The infinity point has null coordinates and Infinity() returns this one shared instance.
		infinity = new PolygonOperation(this, null, null);
		Generator = CreateFieldElement(BigInteger.Zero);
		base.Infinity = CreateFieldElement(BigInteger.Five);
		Order = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.Get(-301749945)));
		Cofactor = BigInteger.One;
		CoordinateSystem = 2;
	}

	protected override Curve CloneCurve()
	{
		return new BinaryCurve224();
	}

	public override bool IsValidCofactor(int coordinateSystem)
	{
		// Only coordinate system 2, the one the constructor sets, is accepted.
		if (coordinateSystem != 2)
		{
			return false;
		}
		return true;
	}

	public BigInteger GetCurveOrder()
	{
		return CurveOrder;
	}

	public override IPoint Infinity()
	{
		return infinity;
	}

	public override int CoordinateLength()
	{
		return 28;
	}

	public override int FieldBits()
	{
		return 224;
	}

	public override FieldElement2 CreateFieldElement(BigInteger value)
	{
		return new Vertices(value);
	}

	protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
	{
		// All points made here share the static unitZ array, whose single element is one.
		return new PolygonOperation(this, x, y, unitZ);
	}

	protected internal override IPoint CreatePointWithPrecomp(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
	{
		return new PolygonOperation(this, x, y, zs);
	}

	public override ICurveMultiplier CreateMultiplier(IPoint[] points, int offset, int length)
	{
		// Each point takes 14 words, x then y, so point i starts at word 14*i; three points fill
		// 42 words.
		uint[] array = new uint[length * 7 * 2];
		int num = 0;
		for (int i = 0; i < length; i++)
		{
			IPoint obj = points[offset + i];
			Bits.Copy(((Vertices)obj.GetRawX()).Words, 0, array, num);
			num += 7;
			Bits.Copy(((Vertices)obj.GetRawY()).Words, 0, array, num);
			num += 7;
		}
		return new PrecomputedMultiplier(this, array, length);
	}

	public override FieldElement2 RandomPoint(RandomSource3 random)
	{
		uint[] array = Bits.Create();
		PrimeFieldMath.RandomElement(random, array);
		return new Vertices(array);
	}

	public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
	{
		uint[] array = Bits.Create();
		// Unlike RandomPoint, this draws through RandomNonZero.
		PrimeFieldMath.RandomNonZero(random, array);
		return new Vertices(array);
	}

	private sealed class PrecomputedMultiplier : IPointTable
	{
		private readonly BinaryCurve224 curve;

		private readonly uint[] table;

		private readonly int size;

		internal PrecomputedMultiplier(BinaryCurve224 curve, uint[] table, int size)
		{
			this.curve = curve;
			this.table = table;
			this.size = size;
		}
	}
}
