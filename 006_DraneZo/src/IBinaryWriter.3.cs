/// <summary>
/// Extends IXmlReader with writing a byte array at a given offset.
/// </summary>
internal interface IBinaryWriter : IXmlReader {
    void WriteBytes(int offset, byte[] data);
}
