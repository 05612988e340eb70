/*
 * Describes a binary-field elliptic curve of degree 233 whose reduction term is 74, as passed to
 * the base constructor. The constructor sets Generator, Infinity, sim, sin and CoordinateSystem.
 * The overrides create BinaryField233Element values, BinaryCurvePoint4 points, a WNafMultiplier
 * and packed point tables.
 */
using Org.BouncyCastle.Math;

internal sealed class Sect233Curve : BinaryCurveBase
{
    private static readonly FieldElement2[] SecT233K1_Z = {new BinaryField233Element(BigInteger.cjkc)};

    protected override Curve CloneCurve()
    {
        return new Sect233Curve();
    }

    /// <summary>
    /// Returns true only for 6, the value the constructor stores in CoordinateSystem; every other
    /// code gives false.
    /// </summary>
    public override bool IsZero(int c)
    {
        if (c == 6)
            return true;            
        else
            return false;
    }

    protected override IMultiplier CreateMultiplier()
    {
        return new WNafMultiplier();
    }
	    
	    [System.Runtime.CompilerServices.SpecialName]
public override int GetFieldSize()
    {
        return 233;
    }


    public override FieldElement2 CreatePoint(BigInteger c)
    {
        return new BinaryField233Element(c);
    }

        protected internal override IPoint CreateAffinePoint(FieldElement2 c, FieldElement2 e)
    {
        return new BinaryCurvePoint4(this, c, e);
    }

    protected internal override IPoint CreateProjectivePoint(FieldElement2 c, FieldElement2 e, FieldElement2[] g)
    {
        return new BinaryCurvePoint4(this, c, e, g);
    }

    /// <summary>
    /// Returns Generator2, the point built in the constructor with null coordinates, not the
    /// Infinity field set there.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
public override IPoint GetInfinity()
    {
        return Generator2;
    }
    
    /// <summary>
    /// Packs g points, starting at index e of c, into one ulong array, eight words per point: four
    /// from acdc() then four from acdd(). Example: g = 3 gives 24 words, with point v filling words
    /// 8v to 8v+7. c must hold at least e + g entries, and each coordinate must be a
    /// BinaryField233Element or the cast throws InvalidCastException.
    /// </summary>
    public override ICurveMultiplier EncodeBatch(IPoint[] c, int e, int g)
    {
        ulong[] i = new ulong[g * 4 * 2];
        int o = 0;
        for (int v = 0; v < g; ++v)
        {
            IPoint x = c[e + v];
            ArrayUtil2.bajz(((BinaryField233Element)x.acdc()).words, 0, i, o); o += 4;
            ArrayUtil2.bajz(((BinaryField233Element)x.acdd()).words, 0, i, o); o += 4;
        }

        return new PrecomputedTable(this, i, g);
    }

        [System.Runtime.CompilerServices.SpecialName]
    public override bool HasValidParameters()
    {
        return true;
    }

           public int GetDimension() {
		return 233;
	}

	public bool IsSpecialCurve() {
		return true;
	}

	/**
	 * Return the first reduction term, or 0.
	 * 
	 * @return k1 from a trinomial, or k1 from a pentanomial, or 0 from a pentanomial
	 */
	public int GetK1() {
		return 74;
	}

	/**
	 * Return the second reduction term, or 0.
	 * 
	 * @return k2 from a pentanomial, or 0 from a trinomial
	 */
	public int GetK2() {
		return 0;
	}

	/**
	 * Return the third reduction term, or 0.
	 * 
	 * @return k3 from a pentanomial, or 0 from a trinomial
	 */
	public int GetK3() {
		return 0;
	}
    

    /// <summary>
    /// Assigned once in the constructor and returned by GetInfinity.
    /// </summary>
    protected readonly BinaryCurvePoint4 Generator2;

    
    public Sect233Curve()
        : base(233, 74, 0, 0)
    {
        Generator2 = new BinaryCurvePoint4(this, null, null);
        Generator = CreatePoint(BigInteger.cjkb);
        Infinity = CreatePoint(BigInteger.cjkc);
        // The leading 1 tells BigInteger to read the decoded bytes as a positive magnitude.
        sim = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301747410)));
        sin = BigInteger.cjkf;
        CoordinateSystem = 6;
    }

    private sealed class PrecomputedTable : IPointTable
    {
        private readonly Sect233Curve curve;
        private readonly ulong[] table;
        private readonly int size;

        internal PrecomputedTable(Sect233Curve curve, ulong[] table, int size)
        {
            this.curve = curve;
            this.table = table;
            this.size = size;
        }
    }
}
