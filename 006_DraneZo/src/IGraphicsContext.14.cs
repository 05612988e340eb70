/// <summary>
/// Font-table contract that returns head, names, cmap, maxp and loca parts and a glyph total, and
/// converts double or ushort arrays into target arrays.
/// </summary>
internal interface IGraphicsContext
{
    global::dhp GetHead();
    global::ColorSpaceKind GetNames();
    global::System.Int32 GetGlyphTotal();
    global::INamedNode GetCmap();
    global::IChildProvider GetMaxp();
    global::IPdfObject GetLoca();
    void Transform(double[] source, double[] target);
    void Encode(ushort[] source, byte[] target);
    void InverseTransform(double[] source, double[] target);
    void Decode(ushort[] source, byte[] target);
    /// <summary>
    /// Pack is overloaded for double and ushort sources, and both overloads fill a byte array.
    /// </summary>
    void Pack(double[] source, byte[] target);
    void Pack(ushort[] source, byte[] target);
}
