/// <summary>
/// Renderer contract with four Render overloads that all take an lme action and differ only in an
/// optional second argument.
/// </summary>
internal interface IRenderer4
{
    void Render(lme _action);
    void Render(lme _action, IFontFace2 _init);
    void Render(lme _action, IGraphicsNode _init);
    void Render(lme _action, IAttributeCollection _init);
    IAttributeCollection CreateAttributes(IElementStyle2 _content, IFontFace2 _init);
    int GetCount();
}
