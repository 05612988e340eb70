/// <summary>
/// Factory contract that builds an IMetadataRecord2 from a byte, two strings, two objects and an
/// fed.
/// </summary>
internal interface IMetadataRecordFactory
{
    IMetadataRecord2 CreateRecord(byte p0, string p1, string p2, object p3, object p4, fed p5);
}
