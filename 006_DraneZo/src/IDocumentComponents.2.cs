/// <summary>
/// Accessor bundle for graphics state, formatter, color space, pen, brush, image and metadata, plus
/// a Render call.
/// </summary>
internal interface IDocumentComponents
{
    ebj GetGraphicsState();
    wfk GetFormatter();
    chl GetColorSpace();
    bey GetPen();
    tjq GetBrush();
    ILogWriter2 GetImage();
    aawv GetMetadata();
    void Render(zgg target);
}
