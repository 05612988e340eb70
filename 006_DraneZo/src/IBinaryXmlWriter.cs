/// <summary>
/// Extends the XML loader contract with a call that writes a byte array under an integer id.
/// </summary>
internal interface IBinaryXmlWriter : IXmlLoader
{
    void WriteBytes(int id, byte[] data);
}
