/*
 * Defines a curve over the 160-bit prime field given by FieldElement160.Prime, whose constructor
 * fills generator, infinity and order values from hex constants and fixes the cofactor at one and
 * the coordinate system at 2. Field elements are FieldElement160 values, affine points share a
 * single Z of one, and EncodeBatch packs point coordinates into a flat uint array for a lookup
 * table.
 */
using Org.BouncyCastle.Math;

internal sealed class Sect160R2Curve : PrimeFieldBase
{
	protected readonly EllipticCurvePoint infinityPoint;

	public Sect160R2Curve() : base(Order, true)
	{
		// This point with null coordinates is what GetInfinity returns; it is separate from the
		// Infinity property set below.
		this.infinityPoint = new EllipticCurvePoint(this, null, null);
		this.Generator = this.CreatePoint(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301968246))));
		this.Infinity = this.CreatePoint(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301968165))));
        this.CurveOrder = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301968332)));
		this.Cofactor = Org.BouncyCastle.Math.BigInteger.One;
		this.CoordinateSystem = 2;
	}

	public static readonly Org.BouncyCastle.Math.BigInteger Order = FieldElement160.Prime;

	/// <summary>
	/// One array is shared by all affine points made by CreateAffinePoint.
	/// </summary>
	private static readonly FieldElement2[] AffineZs = new FieldElement2[]
    {
        new FieldElement160(Org.BouncyCastle.Math.BigInteger.One)
    };

	protected override Curve CloneCurve()
	{
		return new Sect160R2Curve();
	}

	public override bool IsZero(int coordinateSystem)
	{
        bool flag;
        switch (coordinateSystem)
        {
            // Only system 2, the one set in the constructor, reports true.
            case 2: flag = true; break;
            default: flag = false; break;
        }
        return flag;
	}

	public Org.BouncyCastle.Math.BigInteger GetOrder()
	{
		return Sect160R2Curve.Order;
	}

	public override IPoint GetInfinity()
	{
		return this.infinityPoint;
	}

	public override int GetEncodedLength()
	{
		// 20 bytes is 160 bits divided by 8.
		return 20;
	}

	public override int GetFieldSize()
	{
		return 160;
	}

	public override FieldElement2 CreatePoint(Org.BouncyCastle.Math.BigInteger value)
	{
		return new FieldElement160(value);
	}

	protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y)
	{
		return new EllipticCurvePoint(this, x, y, Sect160R2Curve.AffineZs);
	}

	protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
	{
		return new EllipticCurvePoint(this, x, y, zs);
	}

	public override ICurveMultiplier EncodeBatch(IPoint[] points, int offset, int length)
	{
		// Each point takes 5 uints (160 bits) for x and 5 for y, so 3 points need 30 uints, with
		// point i's x at 10i and y at 10i + 5.
		var array = new uint[length * 5 * 2];
		var num = 0;
		for (var i = 0; i < length; i++)
		{
            var point = points[offset + i];
			NatHelper.Copy(((FieldElement160)point.GetRawXCoord()).limbs, 0, array, num);
			num += 5;
			NatHelper.Copy(((FieldElement160)point.GetRawYCoord()).limbs, 0, array, num);
			num += 5;
		}
		return new Sect160R2Curve.Sect160R2LookupTable(this, array, length);
	}

	public override FieldElement2 RandomPoint(RandomSource3 random)
	{
        var array = NatHelper.Create();
		NatMath.Random(random, array);
		return new FieldElement160(array);
	}

	public override FieldElement2 RandomCheckedPoint(RandomSource3 random)
	{
        var array = NatHelper.Create();
		// Unlike RandomPoint, this draws through RandomNonZero.
		NatMath.RandomNonZero(random, array);
		return new FieldElement160(array);
	}

	private sealed class Sect160R2LookupTable : IPointTable
	{
		private readonly Sect160R2Curve curve;

		private readonly uint[] table;

		private readonly int size;

		internal Sect160R2LookupTable(Sect160R2Curve curve, uint[] table, int size)
		{
			this.curve = curve;
			this.table = table;
			this.size = size;
		}
	}
}
