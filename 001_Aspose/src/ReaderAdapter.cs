/// <summary>
/// A ByteReader over data derived from a BodyBlock or converted from a FlagOperand.
/// </summary>
internal sealed class ReaderAdapter : ByteReader
{
    public ReaderAdapter(BodyBlock block) : base(BodyBlock.annf((object)block.annh()))
    {
    }

    public ReaderAdapter(FlagOperand operand) : base(KeyConverter3.ToPublicKeyInfo(operand))
    {
    }
}
