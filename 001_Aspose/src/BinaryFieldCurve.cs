using System;
using Org.BouncyCastle.Math;

internal sealed class BinaryFieldCurve : BinaryCurveBase
{
    private readonly ReductionParams reduction;
    protected readonly CurvePoint InfinityPoint;

    /// <summary>
    /// Constructor for Trinomial Polynomial Basis (TPB).
    /// </summary>
    /// <param name="m">The exponent <code>m</code> of
    /// <code>F<sub>2<sup>m</sup></sub></code>.
    /// </param>
    /// <param name="k">TPB: The integer <code>k</code> where <code>x<sup>m</sup> +
    /// x<sup>k</sup> + 1</code> represents the reduction polynomial
    /// <code>f(z)</code>.
    /// </param>
    /// <param name="a">The coefficient <code>a</code> in the Weierstrass equation
    /// for non-supersingular elliptic curves (y<sup>2</sup> + xy =
    /// x<sup>3</sup> + ax<sup>2</sup> + b).
    /// </param>
    /// <param name="b">The coefficient <code>b</code> in the Weierstrass equation
    /// for non-supersingular elliptic curves (y<sup>2</sup> + xy =
    /// x<sup>3</sup> + ax<sup>2</sup> + b).
    /// </param>
    [Obsolete("Use constructor taking order/cofactor")]
    public BinaryFieldCurve(int m, int k, BigInteger a, BigInteger b)
        : this(m, k, 0, 0, a, b, null, null)
    {
    }

    /// <summary>
    /// Trinomial form: k2 and k3 are passed as 0, which is what IsTrinomial tests for.
    /// </summary>
    public BinaryFieldCurve(int m, int k, BigInteger a, BigInteger b, BigInteger order, BigInteger cofactor)
        : this(m, k, 0, 0, a, b, order, cofactor)
    {
    }

    /// <summary>
    /// Constructor for Pentanomial Polynomial Basis (PPB).
    /// </summary>
    /// <param name="m">The exponent <code>m</code> of
    /// <code>F<sub>2<sup>m</sup></sub></code>.</param>
    /// <param name="k1">PPB: The integer <code>k1</code> where <code>x<sup>m</sup> +
    /// x<sup>k3</sup> + x<sup>k2</sup> + x<sup>k1</sup> + 1</code>
    /// represents the reduction polynomial <code>f(z)</code>.</param>
    /// <param name="k2">PPB: The integer <code>k2</code> where <code>x<sup>m</sup> +
    /// x<sup>k3</sup> + x<sup>k2</sup> + x<sup>k1</sup> + 1</code>
    /// represents the reduction polynomial <code>f(z)</code>.</param>
    /// <param name="k3">PPB: The integer <code>k3</code> where <code>x<sup>m</sup> +
    /// x<sup>k3</sup> + x<sup>k2</sup> + x<sup>k1</sup> + 1</code>
    /// represents the reduction polynomial <code>f(z)</code>.</param>
    /// <param name="a">The coefficient <code>a</code> in the Weierstrass equation
    /// for non-supersingular elliptic curves (y<sup>2</sup> + xy =
    /// x<sup>3</sup> + ax<sup>2</sup> + b).</param>
    /// <param name="b">The coefficient <code>b</code> in the Weierstrass equation
    /// for non-supersingular elliptic curves (y<sup>2</sup> + xy =
    /// x<sup>3</sup> + ax<sup>2</sup> + b).</param>
    [Obsolete("Use constructor taking order/cofactor")]
    public BinaryFieldCurve(int m, int k1, int k2, int k3, BigInteger a, BigInteger b)
        : this(m, k1, k2, k3, a, b, null, null)
    {
    }

    public BinaryFieldCurve(int m, int k1, int k2, int k3, BigInteger a, BigInteger b, BigInteger order, BigInteger cofactor)
        : base(m, k1, k2, k3)
    {
        // Must be set before FromBigInteger is called in the public constructor, because
        // FromBigInteger builds elements over this reduction.
        this.reduction = ReductionParams.lzf(m, k1, k2, k3);
        this.sim = order;
        this.sin = cofactor;
        // The point at infinity is built once per curve with null coordinates, and Infinity()
        // always returns this same instance.
        this.InfinityPoint = new CurvePoint(this, null, null);
        this.sik = FromBigInteger(a);
        this.sil = FromBigInteger(b);
        // The coordinate system is 6 for every constructor, and IsValidCoordinateSystem accepts 6,
        // so each curve starts in a supported system.
        this.sio = 6;
    }

    /// <summary>
    /// Takes a and b already as field elements, so no range check through FromBigInteger is applied
    /// to them.
    /// </summary>
    internal BinaryFieldCurve(int m, int k1, int k2, int k3, FieldElement2 a, FieldElement2 b, BigInteger order, BigInteger cofactor)
        : base(m, k1, k2, k3)
    {
        this.reduction = ReductionParams.lzf(m, k1, k2, k3);
        this.sim = order;
        this.sin = cofactor;
        this.InfinityPoint = new CurvePoint(this, null, null);
        this.sik = a;
        this.sil = b;
        this.sio = 6;
    }

    /// <summary>
    /// Used by CloneCurve so the copy shares the existing reduction parameters and field elements
    /// instead of rebuilding them from m and k values.
    /// </summary>
    private BinaryFieldCurve(ReductionParams reductionParams, FieldElement2 a, FieldElement2 b, BigInteger order, BigInteger cofactor)
        : base(reductionParams.lzb, reductionParams.lzf(), reductionParams.lzg(), reductionParams.lzh())
    {
        this.reduction = reductionParams;
        this.sim = order;
        this.sin = cofactor;
        this.InfinityPoint = new CurvePoint(this, null, null);
        this.sik = a;
        this.sil = b;
        this.sio = 6;
    }

    protected override Curve CloneCurve()
    {
        return new BinaryFieldCurve(reduction, sik, sil, sim, sin);
    }

    public override bool IsValidCoordinateSystem(int coord)
    {
        switch (coord)
        {
            case 0:
            case 1:
            case 6:
                return true;
            default:
                return false;
        }
    }

    protected override IMultiplier CreateMultiplier()
    {
        // The windowed NAF multiplier is chosen only when ppp() holds; otherwise the base class
        // decides.
        if (ppp())
            return new WNafMultiplier();

        return base.CreateMultiplier();
    }

    public override int FieldSize()
    {
        return Dimension();
    }

    public override FieldElement2 FromBigInteger(BigInteger value)
    {
        // Rejects null, negative values, and values wider than the field degree m, since a field
        // element holds at most m bits.
        if (value == null || value.cjlm() < 0 || value.cjlc() > Dimension())
        {
            throw new ArgumentException(StringTable.xjd(-301831748), StringTable.xjd(-301831798));
        }

        ulong[] words = BinaryArrayEncoder.avrn(Dimension(), value);
        return new BinaryFieldElement(reduction, words);
    }

    protected internal override IPoint CreatePoint(FieldElement2 x, FieldElement2 y)
    {
        // Each input point adds its x words and then its y words, so a point's pair sits at pos =
        // index * 2 * wordCount in the flat table.
        return new CurvePoint(this, x, y);
    }

    protected internal override IPoint CreatePointWithZs(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
    {
        return new CurvePoint(this, x, y, zs);
    }

    public override IPoint Infinity()
    {
        return InfinityPoint;
    }

    public int Dimension()
    {
        return reduction.lzb;
    }

    /// <summary>
    /// True when the reduction polynomial has the three-term form x^m + x^k1 + 1.
    /// </summary>
    public bool IsTrinomial()
    {
        return K2() == 0 && K3() == 0;
    }

    public int K1()
    {
        return reduction.lzf();
    }

    public int K2()
    {
        return reduction.lzg();
    }

    public int K3()
    {
        return reduction.lzh();
    }


    /// <summary>
    /// Copies each point's x and y words into one flat array for table lookup; the points are cast
    /// to BinaryFieldElement, so they must come from a binary-field curve.
    /// </summary>
    public override ICurveMultiplier CreatePointBatch(IPoint[] points, int offset, int len)
    {
        int wordCount = BitSetHelper.WordCount(Dimension());
        // Two field elements per point, each stored in wordCount 64-bit words; len of zero gives
        // an empty table.
        ulong[] table = new ulong[len * wordCount * 2];
        int pos = 0;
        for (int index = 0; index < len; ++index)
        {
            IPoint point = points[offset + index];
            BitSetHelper.CopyWords(wordCount, ((BinaryFieldElement)point.acdc()).baxr, 0, table, pos); pos += wordCount;
            BitSetHelper.CopyWords(wordCount, ((BinaryFieldElement)point.acdd()).baxr, 0, table, pos); pos += wordCount;
        }
        return new PointBatch(this, table, len);
    }

    private sealed class PointBatch : IPointTable
    {
        private readonly BinaryFieldCurve curve;
        private readonly ulong[] table;
        private readonly int size;

        internal PointBatch(BinaryFieldCurve curve, ulong[] table, int size)
        {
            this.curve = curve;
            this.table = table;
            this.size = size;
        }
    }
}
