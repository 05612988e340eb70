/*
 * Defines a curve over a binary field of degree 409, passing 409, 87, 0, 0 to the base and
 * returning the same numbers from its getters. The constructor sets generator and infinity values
 * from zero and one, the order from a hex constant, cofactor four and coordinate system 6;
 * EncodeBatch packs coordinates as 7 ulong limbs each for a lookup table.
 */
using Org.BouncyCastle.Math;

internal sealed class Sect409K1Curve2 : BinaryCurveBase
{
    protected readonly CurvePointImpl infinity;

    public Sect409K1Curve2() : base(409, 87, 0, 0)
	{
        // GetInfinity returns this coordinate-less point, not the Infinity property.
        this.infinity = new CurvePointImpl(this, null, null);
        this.Generator = this.CreatePoint(Org.BouncyCastle.Math.BigInteger.Zero);
        this.Infinity = this.CreatePoint(Org.BouncyCastle.Math.BigInteger.One);
        this.CurveOrder = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301747000)));
        this.Cofactor = Org.BouncyCastle.Math.BigInteger.Four;
        this.CoordinateSystem = 6;
    }

	private static readonly FieldElement2[] AffineZs = new FieldElement2[]
    {
        new BinaryFieldElement4(Org.BouncyCastle.Math.BigInteger.One) 
    };

    protected override Curve CloneCurve()
    {
        return new Sect409K1Curve2();
    }

    public override bool IsZero(int coordinateSystem)
    {
        bool flag;
        switch (coordinateSystem)
        {
            // Only system 6, matching the constructor, reports true.
            case 6: flag = true; break;
            default: flag = false; break;
        }
        return flag;
    }

    protected override IMultiplier CreateMultiplier()
    {
        // Each call builds a new WNafMultiplier.
        return new WNafMultiplier();
    }

    public override IPoint GetInfinity()
    {
        return this.infinity;
    }

    public override int GetFieldSize()
    {
        return 409;
    }

    public override FieldElement2 CreatePoint(Org.BouncyCastle.Math.BigInteger value)
    {
        return new BinaryFieldElement4(value);
    }

    protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y)
    {
        // Affine points are built here without a Z array.
        return new CurvePointImpl(this, x, y);
    }

    protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new CurvePointImpl(this, x, y, zs);
    }

    public override bool HasValidParameters()
    {
        // Always true, without inspecting any parameter.
        return true;
    }

	public int GetFieldBitLength()
	{
		return 409;
	}

	public bool IsBinaryField()
	{
		return true;
	}

	public int GetMiddleTerm()
	{
		return 87;
	}

	public int GetSecondTerm()
	{
		return 0;
	}

	public int GetThirdTerm()
	{
		return 0;
	}

	public override ICurveMultiplier EncodeBatch(IPoint[] points, int offset, int length)
	{
		// 7 ulongs hold 448 bits, enough for 409; each point uses 14, so 2 points need 28, with
		// the second point's x at 14 and y at 21.
		var num = new ulong[length * 7 * 2];
		var num2 = 0;
		for (var i = 0; i < length; i++)
		{
            var point = points[offset + i];
			FieldElementOps.CopyRange(((BinaryFieldElement4)point.GetRawXCoord()).limbs, 0, num, num2);
			num2 += 7;
			FieldElementOps.CopyRange(((BinaryFieldElement4)point.GetRawYCoord()).limbs, 0, num, num2);
			num2 += 7;
		}
		return new Sect409K1Curve2.Sect409K1LookupTable(this, num, length);
	}

	private sealed class Sect409K1LookupTable : IPointTable
	{
		private readonly Sect409K1Curve2 curve;

		private readonly ulong[] table;

		private readonly int size;

		internal Sect409K1LookupTable(Sect409K1Curve2 curve, ulong[] table, int size)
		{
            this.curve = curve;
			this.table = table;
			this.size = size;
		}
	}
}
