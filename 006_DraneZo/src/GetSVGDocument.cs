/// <summary>
/// Scripting binding for getSVGDocument, which returns a BlockElement.
/// </summary>
[Scriptable]
[BindingName("GetSVGDocument")]
internal interface GetSVGDocument
{
    [BindingName("getSVGDocument")]
    BlockElement GetDocument();
}
