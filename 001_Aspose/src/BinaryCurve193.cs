/*
 * Defines a curve with field size 193 whose field elements are BinaryFieldElement193 values and
 * whose points are ProjectivePoint2 objects bound to this curve. The constructor sets the fixed
 * parameters (193, 15, 0, 0) and fills Generator, Infinity and sim from hex strings in
 * StringTable. EncodeBatch turns a run of points into one flat ulong array with eight words per
 * point and wraps it in a PrecomputedTable.
 */
using Org.BouncyCastle.Math;
internal sealed class BinaryCurve193 : BinaryCurveBase
{
  /// <summary>
  /// Point with both coordinates null; it is what GetInfinity returns, not the Infinity property
  /// set in the constructor.
  /// </summary>
  protected readonly ProjectivePoint2 infinity;
  private static readonly FieldElement2[] oneElements = new FieldElement2[1]
  {
    (FieldElement2) new BinaryFieldElement193(BigInteger.cjkc)
  };

  public BinaryCurve193()
    : base(193, 15, 0, 0)
  {
    this.infinity = new ProjectivePoint2((Curve) this, (FieldElement2) null, (FieldElement2) null);
    // Each hex string is decoded to bytes and read as a non-negative big integer (sign argument 1)
    // before CreatePoint turns it into a field element.
    this.Generator = this.CreatePoint(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301744708))));
    this.Infinity = this.CreatePoint(new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301744645))));
    this.sim = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301744702)));
    this.sin = BigInteger.cjkd;
    // 6 is the only value IsZero accepts.
    this.CoordinateSystem = 6;
  }

  protected override Curve CloneCurve() => (Curve) new BinaryCurve193();

  public override bool IsZero(int c) => c == 6;

  public override IPoint GetInfinity() => (IPoint) this.infinity;

  public override int GetFieldSize() => 193;

  public override FieldElement2 CreatePoint(BigInteger c) => (FieldElement2) new BinaryFieldElement193(c);

  protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y) => (IPoint) new ProjectivePoint2((Curve) this, x, y);

  protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs) => (IPoint) new ProjectivePoint2((Curve) this, x, y, zs);

  public override bool HasValidParameters() => false;

  public int BitLength() => 193;

  public bool SupportsBinaryFields() => true;

  public int SeedLength() => 15;

  public int Parameter1() => 0;

  public int Parameter2() => 0;

  /// <summary>
  /// Reads points[offset] through points[offset + count - 1]; for count = 3 the table holds 24
  /// words, and point 1 starts at word 8 (x) and word 12 (y).
  /// </summary>
  public override ICurveMultiplier EncodeBatch(IPoint[] points, int offset, int count)
  {
    ulong[] table = new ulong[count * 4 * 2];
    int position = 0;
    for (int i = 0; i < count; ++i)
    {
      IPoint point = points[offset + i];
      // bajz is given the coordinate's word array and the current position, which then advances by
      // 4 words, x first and y second.
      ArrayUtil2.bajz(((BinaryFieldElement193) point.acdc()).abjr, 0, table, position);
      position += 4;
      ArrayUtil2.bajz(((BinaryFieldElement193) point.acdd()).abjr, 0, table, position);
      position += 4;
    }
    return (ICurveMultiplier) new BinaryCurve193.PrecomputedTable(this, table, count);
  }

  private sealed class PrecomputedTable : IPointTable
  {
    private readonly BinaryCurve193 curve;
    private readonly ulong[] table;
    private readonly int size;

    internal PrecomputedTable(BinaryCurve193 curve, ulong[] table, int size)
    {
      this.curve = curve;
      this.table = table;
      this.size = size;
    }
  }
}
