/// <summary>
/// Byte content that can be read and replaced, along with an ObjectKind header and a related
/// document node.
/// </summary>
internal interface IByteBuffer
{
    byte[] GetBytes();
    void SetBytes(byte[] data);
    ObjectKind GetHeader();
    IDocumentNode2 GetDocumentNode();
}
