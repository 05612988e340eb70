/*
 * Defines a binary-field elliptic curve with a 409-bit field, creating its points as
 * BinaryCurvePoint and its field elements as BinaryFieldElement4. The constructor passes the field
 * parameters to the base, then sets Generator, Infinity, sim, sin and coordinate system 6, the
 * only system IsValidCoordinate accepts. CreateTable packs points into a flat word array for a
 * precomputed table.
 */
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Math;

internal sealed class Sect409K1Curve : BinaryCurveBase
{
	protected readonly BinaryCurvePoint infinity;

	public Sect409K1Curve()
		: base(0x199, 0x57, 0, 0)
	{
		this.infinity = new BinaryCurvePoint(this, null, null);
		this.Generator = FromBigInteger(BigInteger.cjkc);
		this.Infinity = FromBigInteger(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301746898))));
		this.sim = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301757761)));
		this.sin = BigInteger.cjkd;
		this.CoordinateSystem = 6;
	}
	private static readonly FieldElement2[] unitElements = new FieldElement2[] { new BinaryFieldElement4(BigInteger.cjkc) };

	protected override Curve CreateInstance()
	{
		return new Sect409K1Curve();
	}

	public override bool IsValidCoordinate(int h)
	{
		return h == 0x6;
	}

	public override IPoint GetInfinity()
	{
		// Returns the point created with null coordinates in the constructor.
		return infinity;
	}

	public override int GetFieldSize()
	{
		return 0x199;
	}

	public override FieldElement2 FromBigInteger(BigInteger x)
	{
		return new BinaryFieldElement4(x);
	}

	protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
	{
		return new BinaryCurvePoint(this, x, y);
	}

	protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
	{
		return new BinaryCurvePoint(this, x, y, zs);
	}

	public override bool HasValidParameters()
	{
		return false;
	}

	public int GetFieldBits()
	{
		return 0x199;
	}

	public bool HasCofactor()
	{
		return true;
	}

	public int GetCurveA()
	{
		return 0x57;
	}

	public int GetCurveB()
	{
		return 0;
	}

	public int GetCofactor()
	{
		return 0;
	}

	public override ICurveMultiplier CreateTable(IPoint[] points, int offset, int count)
	{
		// Each point takes 14 words: its two coordinate elements as 7 64-bit words each, which
		// covers 448 bits. Three points therefore need 42 words, with point i starting at word 14
		// * i.
		ulong[] tempInts = new ulong[(count * 7) * 2];
		int pos = 0;
		for (int i = 0; i < count; i++)
		{
			IPoint b = points[offset + i];
			FieldElementOps.CopyRange(((BinaryFieldElement4)b.acdc()).bqdc, 0, tempInts, pos);
			pos += 7;
			FieldElementOps.CopyRange(((BinaryFieldElement4)b.acdd()).bqdc, 0, tempInts, pos);
			pos += 7;
		}
		return new PrecomputedTable(this, tempInts, count);
	}

	private sealed class PrecomputedTable : IPointTable
	{
		private readonly Sect409K1Curve outer;
		private readonly ulong[] table;
		private readonly int size;

		internal PrecomputedTable(Sect409K1Curve curve, ulong[] values, int count)
		{
			outer = curve;
			table = values;
			size = count;
		}
	}
}
