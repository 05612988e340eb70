/// <summary>
/// Pixel format by color space, format and bits per pixel; Convert, ConvertBack and Scale each take
/// a double[] or ushort[] first and a double[] or byte[] second.
/// </summary>
internal interface IPixelConverter
{
    pvi GetColorSpace();

    aarh GetFormat();

    int GetBitsPerPixel();

    IDescriptor GetRasterizer();

    IChildProvider GetDecoder();

    IDictionaryItem GetImage();

    void Convert(double[] arg0, double[] arg1);

    void Convert(ushort[] arg0, byte[] arg1);

    void ConvertBack(double[] arg0, double[] arg1);

    void ConvertBack(ushort[] arg0, byte[] arg1);

    void Scale(double[] arg0, byte[] arg1);

    void Scale(ushort[] arg0, byte[] arg1);
}
