/// <summary>
/// Extends the XML loader contract with a method that writes a byte array under an integer tag.
/// </summary>
internal interface IByteWriter2 : IXmlLoader {
    void WriteBinary(int tag, byte[] data);
}
