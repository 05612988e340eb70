/// <summary>
/// Kernel that reports its source, color space, count, path, style list and bounds, and offers
/// arithmetic and filtering operations on double and byte arrays. Add and Subtract each have a
/// double overload and a byte overload, while both Multiply overloads return bytes. Convolve,
/// Filter and Blend take a size argument alongside their two arrays. Both Convolve overloads return
/// bytes, whereas Filter and Blend return arrays of the same element type as their input.
/// </summary>
internal interface IMathKernel
{
    tdy GetSource();
    ColorSpaceKind GetColorSpace();
    int GetCount();
    ITextBlock GetPath();
    IStyleList GetStyle();
    IDocumentObject GetBounds();
    double[] Add(double[] left, double[] right);
    byte[] Add(byte[] left, byte[] right);
    double[] Subtract(double[] left, double[] right);
    byte[] Subtract(byte[] left, byte[] right);
    byte[] Multiply(double[] left, byte[] right);
    byte[] Multiply(byte[] left, byte[] right);
    byte[] Convolve(byte[] input, byte[] kernel, int size);
    byte[] Convolve(double[] input, byte[] kernel, int size);
    double[] Filter(double[] input, double[] kernel, int size);
    byte[] Filter(byte[] input, byte[] kernel, int size);
    double[] Blend(double[] input, double[] other, int size);
    byte[] Blend(byte[] input, byte[] other, int size);
}
