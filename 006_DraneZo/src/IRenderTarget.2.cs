/// <summary>
/// Target contract that renders a gkf item, a pvp shape or brn text.
/// </summary>
internal interface IRenderTarget
{
    void Render(gkf item);
    void RenderShape(pvp shape);
    void RenderText(brn text);
}
