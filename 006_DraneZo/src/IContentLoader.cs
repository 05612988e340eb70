/// <summary>
/// Builds an ICanvasTransform from a graphics context, raw byte data and a name.
/// </summary>
internal interface IContentLoader {
    ICanvasTransform CreateFontFace(IGraphicsContext2 context, byte[] data, string name);
}
