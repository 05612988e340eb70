/// <summary>
/// Mutable pair of a token kind and its raw byte data.
/// </summary>
internal sealed class PayloadHolder
{
    public TokenKind Kind;
    public byte[] Data;
}
