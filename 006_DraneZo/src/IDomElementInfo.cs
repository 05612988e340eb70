/*
 * Exposes an element's tag name, namespace, prefix, node type and whether it has children to COM.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2((IAttributeValue2)1)]
internal interface IDomElementInfo
{
    string GetTagName();

    ceo GetNamespace();

    string GetPrefix();

    ushort GetNodeType();

    bool HasChildren();
}
