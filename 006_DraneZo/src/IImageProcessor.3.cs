/// <summary>
/// Exposes image layout, count, range, style and bounds. It converts sample arrays by copy,
/// transform or encode: Copy and Transform each have a double-to-double and a ushort-to-byte form,
/// while Encode writes bytes from either double or ushort input.
/// </summary>
internal interface IImageProcessor
{
    ICursor2 GetCursor();
    ColorSpaceKind GetLayout();
    int GetCount();
    IRange2 GetRange();
    IEntityList GetStyle();
    IDomNode GetBounds();
    void Copy(double[] source, double[] destination);
    void Copy(ushort[] source, byte[] destination);
    void Transform(double[] source, double[] destination);
    void Transform(ushort[] source, byte[] destination);
    void Encode(double[] source, byte[] destination);
    void Encode(ushort[] source, byte[] destination);
}
