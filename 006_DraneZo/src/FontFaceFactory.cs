/// <summary>
/// Factory that returns a new ImageTextureSource for each call; Reset does nothing.
/// </summary>
internal sealed class FontFaceFactory : IContentLoader
{
    public ICanvasTransform CreateFontFace(IGraphicsContext2 function, byte[] streamData, string mapOperator)
    {
        return new ImageTextureSource(function, streamData, mapOperator);
    }

    public void Reset()
    {
    }
}
