/// <summary>
/// Reports its asz space, ColorSpaceKind, component count, name, host and node, and does arithmetic
/// on double or byte arrays. Add and Subtract pair arrays of the same element type. Blend, Multiply
/// and Divide take an extra integer factor, and one Blend overload mixes a double array with a byte
/// array. ToBytes converts double or byte values using a target byte array.
/// </summary>
internal interface IStateSet
{
    asz GetSpace();
    ColorSpaceKind GetColorSpaceKind();
    int GetComponentCount();
    INamedValue GetName();
    INodeHost GetHost();
    IDocumentNode2 GetNode();
    double[] Add(double[] left, double[] right);
    byte[] Add(byte[] left, byte[] right);
    double[] Subtract(double[] left, double[] right);
    byte[] Subtract(byte[] left, byte[] right);
    byte[] ToBytes(double[] values, byte[] target);
    byte[] ToBytes(byte[] values, byte[] target);
    byte[] Blend(byte[] left, byte[] right, int factor);
    byte[] Blend(double[] left, byte[] right, int factor);
    double[] Multiply(double[] left, double[] right, int factor);
    byte[] Multiply(byte[] left, byte[] right, int factor);
    double[] Divide(double[] left, double[] right, int factor);
    byte[] Divide(byte[] left, byte[] right, int factor);
}
