/// <summary>
/// Draws either a qor item or a CSS font-face rule.
/// </summary>
internal interface IRenderTarget
{
    void Draw(qor item);
    void Draw(ICssFontFaceRule rule);
}
