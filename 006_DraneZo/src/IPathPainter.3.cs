/// <summary>
/// Creates a shader matrix from render state, strokes, fills or clips, and accepts an attached
/// matrix.
/// </summary>
internal interface IPathPainter
{
    IMatrix2D CreateShader(NodeContext renderer, IRenderSession2 graphicsState, Annotation2 impositionDrawPoints, bool needClipPath);
    void Stroke();
    void Fill();
    void Clip();
    void Attach(IMatrix2D gm);
}
