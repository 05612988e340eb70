/// <summary>
/// Byte array with a getter and setter, plus a PdfObjectType header getter.
/// </summary>
interface IDataBlock
{
    byte[] Data();
    void Data(byte[] p0);
    PdfObjectType Header();
}
