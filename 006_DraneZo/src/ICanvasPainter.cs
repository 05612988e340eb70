/// <summary>
/// Contract that, given a canvas, yields its image bytes, a pattern object, gradients or shading
/// strings.
/// </summary>
internal interface ICanvasPainter
{
    byte[] GetImageBytes(ICanvas canvas);

    object GetPattern(ICanvas canvas);

    IGradient CreateGradient(ICanvas canvas, string type, double value);

    string CreateShading(ICanvas canvas, string type, double value);
}
