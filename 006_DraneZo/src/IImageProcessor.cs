/// <summary>
/// Image pipeline contract. It exposes the stream header, filter, bits per component, color space,
/// decode parameters and resources. It also does array arithmetic: Add, Subtract and Multiply on
/// double or byte arrays, and Blend, Predict and Filter, which also take a count, each with byte
/// and double variants.
/// </summary>
internal interface IImageProcessor
{
    ColorSpaceKind2 GetHeader();
    ColorSpaceKind GetFilter();
    int GetBitsPerComponent();
    INamedValue GetColorSpace();
    IDataSource2 GetDecodeParms();
    IStreamObject GetResources();
    double[] Add(double[] first, double[] second);
    byte[] Add(byte[] first, byte[] second);
    double[] Subtract(double[] first, double[] second);
    byte[] Subtract(byte[] first, byte[] second);
    byte[] Multiply(double[] first, byte[] second);
    byte[] Multiply(byte[] first, byte[] second);
    byte[] Blend(byte[] first, byte[] second, int count);
    byte[] Blend(double[] first, byte[] second, int count);
    double[] Predict(double[] first, double[] second, int count);
    byte[] Predict(byte[] first, byte[] second, int count);
    double[] Filter(double[] first, double[] second, int count);
    byte[] Filter(byte[] first, byte[] second, int count);
}
