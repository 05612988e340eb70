/// <summary>
/// Defines a binary-field curve with field size 283 and reduction exponents 5, 7 and 12
/// (IsTrinomial is false). Its field elements are FieldElement4 and its points CurvePoint7. The
/// constructor sets Generator, Infinity, Order, Cofactor and CoordinateSystem from library
/// constants and hex strings. EncodeBatch packs the coordinates of a run of points into a ulong
/// table wrapped in Sect283K1LookupTable, and CloneCurve returns a new instance built the same way.
/// </summary>
internal sealed class Sect283K1Curve : BinaryCurveBase
{
protected readonly CurvePoint7 infinity;
public Sect283K1Curve() : base(283, 5, 7, 12)
{
    // A point with null coordinates, created once and returned by GetInfinity.
    infinity = new CurvePoint7((Curve)this, (FieldElement2)null, (FieldElement2)null);
    Generator = CreatePoint(Org.BouncyCastle.Math.BigInteger.BaseConstant);
    Infinity = CreatePoint(new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301746280))));
    Order = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301746231)));
    Cofactor = Org.BouncyCastle.Math.BigInteger.CofactorConstant;
    CoordinateSystem = 6;
}
private static readonly FieldElement2[] affineZs = new FieldElement2[] {
    new FieldElement4(Org.BouncyCastle.Math.BigInteger.BaseConstant)
};
protected override Curve CloneCurve()
{
    return new Sect283K1Curve();
}
public override bool IsZero(int coordinateSystem)
{
    // True only for 6, the value the constructor assigns to CoordinateSystem.
    if (coordinateSystem == 6)
    {
        return true;
    }
    return false;
}
public override IPoint GetInfinity()
{
    return infinity;
}
public override int GetFieldSize()
{
    return 283;
}
public override FieldElement2 CreatePoint(Org.BouncyCastle.Math.BigInteger value)
{
    return new FieldElement4(value);
}
protected internal override IPoint CreateAffinePoint(FieldElement2 x, FieldElement2 y)
{
    return new CurvePoint7((Curve)this, x, y);
}
protected internal override IPoint CreateProjectivePoint(FieldElement2 x, FieldElement2 y, FieldElement2[] zs)
{
    return new CurvePoint7((Curve)this, x, y, zs);
}
public override bool HasValidParameters()
{
    return false;
}
public int GetM()
{
    return 283;
}
public bool IsTrinomial()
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
public override ICurveMultiplier EncodeBatch(IPoint[] points, int offset, int count)
{
    // Each point takes 10 words, 5 for x and then 5 for y. Three points need 30 ulongs, and point
    // i starts at word 10·i.
    ulong[] table = new ulong[count * 5 * 2];
    int position = 0;
    for (int index = 0; index < count; index++)
    {
        IPoint point = points[offset + index];
        // Coordinates must be FieldElement4, as CreatePoint produces; any other element type makes
        // the cast throw.
        FiveWordMath.CopyFrom(((FieldElement4)(object)point.GetRawX()).words, 0, table, position);
        position += 5;
        FiveWordMath.CopyFrom(((FieldElement4)(object)point.GetRawY()).words, 0, table, position);
        position += 5;
    }
    return new Sect283K1Curve.Sect283K1LookupTable(this, table, count);
}
private sealed class Sect283K1LookupTable : IPointTable
{
    private readonly Sect283K1Curve outer;
    private readonly ulong[] table;
    private readonly int size;
    /// <summary>
    /// Keeps the table array by reference; it is not copied.
    /// </summary>
    internal Sect283K1LookupTable(Sect283K1Curve outer, ulong[] table, int size)
    {
        this.outer = outer;
        this.table = table;
        this.size = size;
    }
}
}
