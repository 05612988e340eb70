/// <summary>
/// Vector helper exposing metadata, color space kind, length, name, font set and layout, plus Add,
/// Subtract, Multiply, Interleave, Rotate and Slice over double and byte arrays; only the last
/// three also take an int.
/// </summary>
internal interface IVectorMath2
{
    Metadata2 GetMetadata();

    ColorSpaceKind2 GetColorSpace();

    int GetLength();

    IStringValue GetName();

    IPageContent GetFontSet();

    IPdfNode GetLayout();

    double[] Add(double[] p0, double[] p1);

    byte[] Add(byte[] p0, byte[] p1);

    double[] Subtract(double[] p0, double[] p1);

    byte[] Subtract(byte[] p0, byte[] p1);

    byte[] Multiply(double[] p0, byte[] p1);

    byte[] Multiply(byte[] p0, byte[] p1);

    byte[] Interleave(byte[] p0, byte[] p1, int p2);

    byte[] Interleave(double[] p0, byte[] p1, int p2);

    double[] Rotate(double[] p0, double[] p1, int p2);

    byte[] Rotate(byte[] p0, byte[] p1, int p2);

    double[] Slice(double[] p0, double[] p1, int p2);

    byte[] Slice(byte[] p0, byte[] p1, int p2);
}
