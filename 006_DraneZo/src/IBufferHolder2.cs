/// <summary>
/// Get and set access to a raw byte buffer, plus a query for its PdfObjectType.
/// </summary>
internal interface IBufferHolder2
{
    byte[] GetData();
    void SetData(byte[] data);
    PdfObjectType GetObjectType();
}
