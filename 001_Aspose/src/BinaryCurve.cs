internal sealed partial class BinaryCurve : PrimeFieldBase
{
	/// <summary>
	/// Field modulus taken from BinaryFieldElement2; the constructor passes it to the base class as
	/// the field size, and GetOrder returns it.
	/// </summary>
	public static readonly Org.BouncyCastle.Math.BigInteger Order = BinaryFieldElement2.Modulus;

	/// <summary>
	/// One shared Z coordinate equal to one, so every point built by CreatePoint from plain x and y
	/// carries Z = 1.
	/// </summary>
	private static readonly FieldElement2[] DefaultZs = new FieldElement2[1]
	{
		new BinaryFieldElement2(Org.BouncyCastle.Math.BigInteger.One)
	};

	/// <summary>
	/// Point at infinity, built with null x and y; the Infinity property returns this same instance
	/// each time.
	/// </summary>
	protected readonly ProjectivePoint InfinityPoint;

	/// <summary>
	/// 32 bytes matches BitLength: 32 × 8 = 256.
	/// </summary>
	public override int ByteLength
	{
		get
		{
			return 32;
		}
	}

	public override int BitLength
	{
		get
		{
			return 256;
		}
	}

	public override IPoint Infinity
	{
		get
		{
			return InfinityPoint;
		}
	}

	/// <summary>
	/// Coefficients and subgroup order are read as unsigned big-endian hex from table strings; the
	/// cofactor is fixed at one.
	/// </summary>
	public BinaryCurve()
		: base(Order, true)
	{
		// Created first so that Infinity is usable as soon as construction ends.
		InfinityPoint = new ProjectivePoint(this, null, null);
		CoefficientA = CreateFieldElement(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.FromHex(StringTable.Get(-301752079))));
		CoefficientB = CreateFieldElement(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.FromHex(StringTable.Get(-301752278))));
		SubgroupOrder = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.FromHex(StringTable.Get(-301752221)));
		Cofactor = Org.BouncyCastle.Math.BigInteger.One;
		CoordinateSystem = 2;
	}

	protected override Curve CloneCurve()
	{
		return new BinaryCurve();
	}

	public override bool IsCofactorTwo(int value)
	{
		return value == 2;
	}

	public Org.BouncyCastle.Math.BigInteger GetOrder()
	{
		return Order;
	}

	public override FieldElement2 CreateFieldElement(Org.BouncyCastle.Math.BigInteger value)
	{
		return new BinaryFieldElement2(value);
	}

	protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
	{
		return new ProjectivePoint(this, x, y, DefaultZs);
	}

	protected internal override IPoint CreatePointWithPrecomp(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
	{
		return new ProjectivePoint(this, x, y, zs);
	}

	public override ICurveMultiplier CreateMultiplier(IPoint[] points, int offset, int count)
	{
		// Each point takes 16 words: 8 for X, then 8 for Y. For count = 3 the table holds 48
		// words, and point i starts at 16 × i.
		uint[] table = new uint[count * 8 * 2];
		int position = 0;
		for (int i = 0; i < count; i++)
		{
			IPoint point = points[offset + i];
			// Copies the raw coordinate words as stored, without any conversion; each coordinate
			// is assumed to be 8 words long.
			ArrayUtil2.Copy(((BinaryFieldElement2)point.GetRawX()).Words, 0, table, position);
			position += 8;
			ArrayUtil2.Copy(((BinaryFieldElement2)point.GetRawY()).Words, 0, table, position);
			position += 8;
		}
		// The table keeps the curve and the point count, so lookups know how many 16-word entries
		// are valid.
		return new PrecomputedTable(this, table, count);
	}

	public override FieldElement2 RandomPoint(RandomSource3 random)
	{
		// Returns a field element, not a point: a fresh word array is filled with random words by
		// FieldReducer.
		uint[] words = ArrayUtil2.Create();
		FieldReducer.FillRandom(random, words);
		return new BinaryFieldElement2(words);
	}

	public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
	{
		uint[] words = ArrayUtil2.Create();
		// Same as RandomPoint, except the words come from FieldReducer's non-zero fill.
		FieldReducer.FillRandomNonZero(random, words);
		return new BinaryFieldElement2(words);
	}

	private sealed partial class PrecomputedTable : IPointTable
	{
		private readonly BinaryCurve curve;

		private readonly uint[] table;

		/// <summary>
		/// Number of points packed in table, which is count from CreateMultiplier.
		/// </summary>
		private readonly int size;

		internal PrecomputedTable(BinaryCurve curve, uint[] table, int size)
		{
			this.curve = curve;
			this.table = table;
			this.size = size;
		}
	}
}
