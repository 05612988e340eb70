/// <summary>
/// Reads attributes as lwh values, singly by local name and namespace URI or all at once as a list.
/// </summary>
internal interface IAttributeSource
{
    lwh GetAttribute(string localName, string namespaceUri);

    System.Collections.Generic.IList<lwh> GetAttributes();
}
