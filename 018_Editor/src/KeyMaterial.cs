using Aspose;

internal sealed class KeyMaterial
{
    private static readonly string keyName = StringTable.Lookup(2080168787);

    private static readonly byte[] keyBytes = new byte[16];
}
