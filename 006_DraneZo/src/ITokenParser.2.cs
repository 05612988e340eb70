/// <summary>
/// Parses named token bytes into a canvas pattern, given PDF graphics.
/// </summary>
internal interface ITokenParser
{
    ICanvasPattern ParseToken(IPdfGraphics graphics, byte[] data, string name);
}
