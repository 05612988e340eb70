/*
 * Defines a characteristic-two binary curve of field degree 283 whose non-trinomial reduction
 * basis uses the exponents 5, 7 and 12. The same values are passed to the base constructor and
 * returned by the getters. The constructor fills the curve parameters, and only coordinate system
 * 6 is reported as supported. CreatePrecomputedBatch packs the affine x and y field words of a run
 * of points into one ulong table wrapped by BatchLookup. Margins, further down, is a plain holder
 * of four integer margins.
 */
using System.Diagnostics;
using Org.BouncyCastle.Math;

internal sealed class Sect283k1Curve : BinaryCurveBase
{
	protected readonly InfinityPoint infinity;

	public Sect283k1Curve()
		: base(283, 5, 7, 12)
	{
		// The infinity point is built with null coordinates and returned as-is by Infinity().
		infinity = new InfinityPoint(this, (FieldElement2)null, (FieldElement2)null);
		sik = FromBigInteger(BigInteger.cjkb);
		sil = FromBigInteger(BigInteger.cjkc);
		// sim is read as a positive BigInteger from the bytes of a string-table entry, and sio is
		// set to 6, the only value SupportsCoordinateSystem accepts.
		sim = new BigInteger(1, ByteEncoder.aung(StringTable.xjd(-301746454)));
		sin = BigInteger.cjkf;
		sio = 6;
	}

	private static readonly FieldElement2[] affineZs = new FieldElement2[1] { new FieldElement4(BigInteger.cjkc) };

	protected override Curve CloneCurve()
	{
		return new Sect283k1Curve();
	}

	public override bool SupportsCoordinateSystem(int c)
	{
		if (c == 6)
		{
			return true;
		}
		return false;
	}

	protected override IMultiplier CreateMultiplier()
	{
		return new WNafMultiplier();
	}

	public override IPoint Infinity()
	{
		return infinity;
	}

	public override int FieldSize()
	{
		return 283;
	}

	public override FieldElement2 FromBigInteger(BigInteger c)
	{
		return new FieldElement4(c);
	}

	protected internal override IPoint CreatePoint(FieldElement2 c, FieldElement2 e)
	{
		return new InfinityPoint(this, c, e);
	}

	protected internal override IPoint CreateProjectivePoint(FieldElement2 c, FieldElement2 e, FieldElement2[] g)
	{
		return new InfinityPoint(this, c, e, g);
	}

	public override bool IsCharTwo()
	{
		return true;
	}

	public int FieldDegree()
	{
		return 283;
	}

	public bool IsTrinomialBasis()
	{
		return false;
	}

	public int GetK1()
	{
		return 5;
	}

	public int GetK2()
	{
		return 7;
	}

	public int GetK3()
	{
		return 12;
	}

	public override ICurveMultiplier CreatePrecomputedBatch(IPoint[] c, int e, int g)
	{
		// Each point takes 10 ulongs: 5 words for x, then 5 for y. For example, g=3 gives 30
		// entries, and the point at c[e+1] fills indices 10-14 with x and 15-19 with y. The points
		// are read starting at offset e.
		ulong[] array = new ulong[g * 5 * 2];
		int num = 0;
		int num2 = 0;
		while (num2 < g)
		{
			IPoint point = c[e + num2];
			FiveWordMath.CopyFrom(((FieldElement4)point.acdc()).bruj, 0, array, num);
			num += 5;
			FiveWordMath.CopyFrom(((FieldElement4)point.acdd()).bruj, 0, array, num);
			num += 5;
			num2++;
		}
		return new BatchLookup(this, array, g);
	}

	private sealed class BatchLookup : IPointTable
	{
		private readonly Sect283k1Curve curve;

		private readonly ulong[] table;

		private readonly int size;

		internal BatchLookup(Sect283k1Curve c, ulong[] e, int g)
		{
			curve = c;
			table = e;
			size = g;
		}
	}
}

/// <summary>
/// The four ints are stored exactly as given, with no range checks, so negative values are kept.
/// </summary>
internal struct Margins
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int top;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int left;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int bottom;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int right;

	internal int Top()
	{
		return top;
	}

	internal void Top(int c)
	{
		top = c;
	}

	internal int Left()
	{
		return left;
	}

	internal void Left(int c)
	{
		left = c;
	}

	internal int Bottom()
	{
		return bottom;
	}

	internal void Bottom(int c)
	{
		bottom = c;
	}

	internal int Right()
	{
		return right;
	}

	internal void Right(int c)
	{
		right = c;
	}
}
