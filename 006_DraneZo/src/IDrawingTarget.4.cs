/// <summary>
/// Renders either a draw command or a CSS font-face rule object.
/// </summary>
internal interface IDrawingTarget
{
    void Render(IDrawCommand command);
    void Render(CSSFontFaceRule rule);
}
