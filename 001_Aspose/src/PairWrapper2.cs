internal sealed partial class PairWrapper2 : WritableContent
{
/// <summary>
/// The constructor rejects null for both elements, so they are never null here.
/// </summary>
private readonly FunctionWrapper first;
private readonly FunctionWrapper second;
public PairWrapper2(FunctionWrapper first, FunctionWrapper second)
{
    this.first = first ?? throw new System.ArgumentNullException(StringTable.GetString(-301976181));
    this.second = second ?? throw new System.ArgumentNullException(StringTable.GetString(-301976192));
}
/// <summary>
/// Returns null for null and returns an existing instance unchanged. Anything else is converted
/// with Asn1Collection.FromObject and passed to the constructor that takes a collection.
/// </summary>
public static PairWrapper2 FromObject(object value)
{
    if (value == null)
    {
        return null;
    }
    PairWrapper2 pair = value as PairWrapper2;
    if (pair != null)
    {
        return pair;
    }
    return new PairWrapper2(Asn1Collection.FromObject(value));
}
public static PairWrapper2 FromSource(CellRangeExpression source, bool isExplicit)
{
    return new PairWrapper2(Asn1Collection.FromStream(source, isExplicit));
}
/// <summary>
/// Differs from FromSource only in using Asn1Collection.FromStreamOptional instead of FromStream.
/// </summary>
public static PairWrapper2 FromSourceLenient(CellRangeExpression source, bool isExplicit)
{
    return new PairWrapper2(Asn1Collection.FromStreamOptional(source, isExplicit));
}
public FunctionWrapper GetFirst()
{
    return first;
}
public FunctionWrapper GetSecond()
{
    return second;
}
/// <summary>
/// Builds a new DerSequence on each call, with first always before second.
/// </summary>
public override BinaryObject Open()
{
    return new DerSequence((WritableContent)first, (WritableContent)second);
}
}
