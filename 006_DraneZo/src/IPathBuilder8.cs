/// <summary>
/// Each method returns IPathBuilder8, so font and text-block calls can be chained.
/// </summary>
internal interface IPathBuilder8 : IGraphicsFactory
{
    IPathBuilder8 SetFontRef(INamedValue font);
    IPathBuilder8 EndTextBlock();
    IPathBuilder8 SetFontObject(INamedValue font);
    IPathBuilder8 AddFont(INamedValue name, IDictionaryNode font);
}
