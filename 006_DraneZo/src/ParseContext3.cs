/// <summary>
/// Bundles a LinearLookup and an IdentityByteTable, both created new with each instance.
/// </summary>
internal sealed class ParseContext3
{
    internal LinearLookup Lookup = new LinearLookup();
    internal IdentityByteTable ByteTable = new IdentityByteTable();
    public ParseContext3()
    {
    }
}
