/*
 * Element tree node giving its children, parent list and attributes, reporting emptiness,
 * visibility and children, cloning and normalizing, and finding, replacing or removing attributes
 * matched by an IStyleContext2.
 */
using System.Collections.Generic;

internal interface INodeElement : IContentElement, IStyleContext2, IDocumentNode
{
    INodeElement[] GetChildren();
    INodeList GetParent();
    qxd[] GetAttributes();
    bool IsEmpty3();
    bool IsVisible4();
    bool HasChildren();
    INodeElement Clone();
    INodeElement Normalize();
    void ReplaceAttribute(IStyleContext2 value, IStyleContext2 newValue);
    List<qxd> FindAttributes(IStyleContext2 value);
    void RemoveAttributes(IStyleContext2 value);
}
