/// <summary>
/// Image description with color model, palette, width, raw data, layout and mask, plus converters
/// that write into caller-supplied target arrays. Scale, Convert and Quantize each take either
/// double or ushort samples, and all ushort forms write bytes.
/// </summary>
internal interface IImageData {
    ImageColorModel GetColorModel();
    ColorSpaceKind GetPalette();
    int GetWidth();
    INamedValue GetRawData();
    IChildCollection GetLayout();
    IPdfObject GetMask();
    void Scale(double[] source, double[] target);
    void ScaleShort(ushort[] source, byte[] target);
    void Convert(double[] source, double[] target);
    void ConvertShort(ushort[] source, byte[] target);
    void Quantize(double[] source, byte[] target);
    void QuantizeShort(ushort[] source, byte[] target);
}
