/// <summary>
/// Draws from an IDataCursor and accepts an IPathHandler.
/// </summary>
internal interface IRenderTarget2
{
    void Draw(IDataCursor p0);

    void Accept(IPathHandler p0);
}
