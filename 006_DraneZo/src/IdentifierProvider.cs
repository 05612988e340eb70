/// <summary>
/// Returns an identifier string that StringDecoder2 produces from a fixed numeric key.
/// </summary>
internal sealed class IdentifierProvider : Strategy
{
    public override string GetIdentifier()
    {
        return StringDecoder2.GetString(1579421487);
    }
}
