/// <summary>
/// Immutable pair written to a BigEndianWriter as the unsigned code, then the signed weight.
/// </summary>
internal sealed class EncodedPair
{
    internal readonly ushort Code;
    internal readonly short Weight;

    internal EncodedPair(ushort code, short weight)
    {
        this.Code = code;
        this.Weight = weight;
    }

    internal void Write(BigEndianWriter writer)
    {
        writer.borw(Code);
        writer.borx(Weight);
    }
}
