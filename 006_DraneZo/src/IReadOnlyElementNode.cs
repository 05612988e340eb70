/// <summary>
/// Extends IElementNode with a flag that reports whether the node is read-only.
/// </summary>
internal interface IReadOnlyElementNode : IElementNode, IXmlNodeHandler
{
    bool IsReadOnly();
}
