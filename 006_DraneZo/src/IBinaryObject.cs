/// <summary>
/// Exposes a settable raw byte payload along with its PdfObjectType and owning context.
/// </summary>
internal interface IBinaryObject
{
    byte[] GetData();
    void SetData(byte[] data);
    PdfObjectType GetInfo();
    IStyleContext2 GetOwner();
}
