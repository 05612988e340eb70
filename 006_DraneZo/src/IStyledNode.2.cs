/// <summary>
/// Read-only view of a node's style, font, padding and background resources and its scales.
/// </summary>
internal interface IStyledNode
{
    IStyleRef Style();
    ITypedResource Padding();
    ITypedResource Background();
    IFontInfo Font();
    IScale Start();
    IScale End();
    float Scale();
}
