/*
 * Describes a 192-bit prime-field curve whose elements are P192FieldElement2 values held in six
 * 32-bit words. The static constructor sets the order and a shared Z array before any instance
 * exists. Each instance then builds its point at infinity and fills Generator, Infinity, sim and
 * sin from hex text. Points made from two coordinates share that Z array, and CreateMultiplyTable
 * packs a run of points into one flat word array.
 */
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Math;

internal sealed class Field192Curve : PrimeFieldBase
{
	private sealed class PrecomputedTable : IPointTable
	{
		private readonly Field192Curve curve;

		private readonly uint[] table;

		private readonly int size;

		internal PrecomputedTable(Field192Curve c, uint[] e, int g)
		{
			curve = c;
			table = e;
			size = g;
		}
	}

	public static readonly BigInteger Order;

	/// <summary>
	/// Holds one element equal to one. Every point made by CreatePointFromCoords shares this array,
	/// so it must not be changed in place.
	/// </summary>
	private static readonly FieldElement2[] AffineZs;

	protected readonly ProjectivePoint5 infinity;

	static Field192Curve()
	{
		Order = P192FieldElement2.buyd;
		AffineZs = new FieldElement2[1]
		{
			new P192FieldElement2(BigInteger.One)
		};
	}

	public Field192Curve()
		: base(Order, true)
	{
		// This point, with null coordinates, is what GetInfinity returns. It is separate from the
		// Infinity element assigned two lines below.
		infinity = new ProjectivePoint5((Curve)this, (FieldElement2)null, (FieldElement2)null);
		Generator = CreateFieldElement(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301750213))));
		Infinity = CreateFieldElement(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301750260))));
		sim = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301750187)));
		sin = BigInteger.One;
		CoordinateSystem = 2;
	}

	protected override Curve CreateCurve()
	{
		return new Field192Curve();
	}

	/// <summary>
	/// Accepts only the value 2; any other input returns false.
	/// </summary>
	public override bool IsSupportedCofactor(int c)
	{
		if (c != 2)
		{
			return false;
		}
		return true;
	}

	public BigInteger GetOrder()
	{
		return Order;
	}

	[SpecialName]
	public override IPoint GetInfinity()
	{
		return infinity;
	}

	[SpecialName]
	public override int GetDimension()
	{
		// 24 bytes match the 192 bits reported by GetFieldSize.
		return 24;
	}

	[SpecialName]
	public override int GetFieldSize()
	{
		return 192;
	}

	public override FieldElement2 CreateFieldElement(BigInteger c)
	{
		return new P192FieldElement2(c);
	}

	protected internal override IPoint CreatePointFromCoords(FieldElement2 c, FieldElement2 e)
	{
		return new ProjectivePoint5((Curve)this, c, e, AffineZs);
	}

	protected internal override IPoint CreatePointWithZs(FieldElement2 c, FieldElement2 e, FieldElement2[] g)
	{
		return new ProjectivePoint5((Curve)this, c, e, g);
	}

	public override ICurveMultiplier CreateMultiplyTable(IPoint[] c, int e, int g)
	{
		// Points are read from c[e] through c[e + g - 1]. Each point takes 12 words: six from
		// acdc, then six from acdd. With g = 3 the array holds 36 words, and point i starts at
		// offset 12 * i.
		uint[] array = new uint[g * 6 * 2];
		int offset = 0;
		for (int i = 0; i < g; i++)
		{
			IPoint point = c[e + i];
			NatMath2.bwud(((P192FieldElement2)(object)point.acdc()).buye, 0, array, offset);
			offset += 6;
			NatMath2.bwud(((P192FieldElement2)(object)point.acdd()).buye, 0, array, offset);
			offset += 6;
		}
		return new PrecomputedTable(this, array, g);
	}

	public override FieldElement2 RandomPoint(RandomSource3 c)
	{
		// Fills a fresh six-word array with GenerateRandom. RandomCheckedPoint differs only in
		// calling GenerateNonZeroRandom.
		uint[] array = NatMath2.bwuc();
		P256FieldOps.GenerateRandom(c, array);
		return new P192FieldElement2(array);
	}

	public override FieldElement2 RandomCheckedPoint(RandomSource3 c)
	{
		uint[] array = NatMath2.bwuc();
		P256FieldOps.GenerateNonZeroRandom(c, array);
		return new P192FieldElement2(array);
	}
}
