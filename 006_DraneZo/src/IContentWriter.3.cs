/// <summary>
/// Writes font-face content from either a uint or an abej value, optionally with a MatrixData
/// transform. The longest overload also takes a gma and has an Async-named twin.
/// </summary>
internal interface IContentWriter
{
    void WriteValue(IFontFace2 p0, uint p1);
    void WriteValue(IFontFace2 p0, uint p1, MatrixData p2);
    void WriteValue(IFontFace2 p0, abej p1);
    void WriteValue(IFontFace2 p0, abej p1, MatrixData p2);
    void WriteValue(IFontFace2 p0, abej p1, gma p2, MatrixData p3);
    void WriteValueAsync(IFontFace2 p0, abej p1, gma p2, MatrixData p3);
}
