/// <summary>
/// Writes one object whose content is a fixed byte array, loaded once in the static constructor
/// from ResourceLoader3. WriteRecord emits a dictionary with a numeric entry of 3 and the byte
/// count of that array, then writes the bytes themselves between two table strings.
/// </summary>
internal sealed class SecurityWriter : FontMetricsBase
{
    private static byte[] data;

    public SecurityWriter(BlockStore store)
        : base(store)
    {
    }

    static SecurityWriter()
    {
        data = ResourceLoader3.ReadTertiaryBytes();
    }

    public override void WriteRecord(PdfWriter2 writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.Write(StringTable.GetString(-301248132), StringTable.GetString(-301248146));
        writer.Write(StringTable.GetString(-301248173), 3);
        writer.Write(StringTable.GetString(-301248182), data.Length);
        writer.EndDictionary();
        writer.Write(StringTable.GetString(-301248188));
        writer.WriteBytes(data, 0, data.Length);
        writer.Write(StringTable.GetString(-301246795));
        writer.EndObject(this);
    }
}
