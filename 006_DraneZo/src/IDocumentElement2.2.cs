/// <summary>
/// A document element that is also a font program and list node, exposing metadata, a number, three
/// object lists, and a settable format and layout.
/// </summary>
internal interface IDocumentElement2 : IFontProgram, IListNode, IPdfObject, INodeInfo
{
    INodeList GetMeta();
    INumericValue GetNumber();
    IObjectList GetFirst();
    IObjectList GetSecond();
    IObjectList GetLast();
    qqs GetFormat();
    void SetFormat(qqs format);
    IOutlineItem GetLayout();
    void SetLayout(IOutlineItem layout);
    ejz GetStyle2();
}
