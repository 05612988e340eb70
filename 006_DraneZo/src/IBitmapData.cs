/// <summary>
/// Bitmap data contract with accessors for its descriptive parts, plus Convert, Translate and Pack
/// routines. Each routine has two overloads: one reads a double array into a double or byte array,
/// and the other reads a ushort array into a byte array. Results go into an array the caller
/// supplies.
/// </summary>
internal interface IBitmapData
{
    ImageFormat2 GetPathData();
    ColorSpaceKind GetFontInfo();
    int GetCount();
    ILabelledValue GetSize();
    IChildContainer GetPalette();
    PdfObject GetEntry();
    void Convert(double[] source, double[] destination);
    void Convert(ushort[] source, byte[] destination);
    void Translate(double[] source, double[] destination);
    void Translate(ushort[] source, byte[] destination);
    void Pack(double[] source, byte[] destination);
    void Pack(ushort[] source, byte[] destination);
}
