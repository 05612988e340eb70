/// <summary>
/// Labeled record with a fixed identifier string and code 0x4090, built either from bytes at a
/// position or empty.
/// </summary>
internal sealed class DocumentPropertiesRecord : LabeledRecord
{
    public DocumentPropertiesRecord(byte[] reader, int p) : base(reader, p, "8a40621e285644e6a91587b52fcf7714", 0x4090) { }

    public DocumentPropertiesRecord() : base("8a40621e285644e6a91587b52fcf7714", 0x4090) { }
}
