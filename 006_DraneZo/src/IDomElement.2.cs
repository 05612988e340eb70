/*
 * Reads an element's place in the tree and its identity: children, parent, namespace, tag and
 * class names, attributes and text; GetIndex may return null.
 */
using System.Diagnostics.CodeAnalysis;

internal interface IDomElement : IGroupNode, INodeBase
{
    INodeList GetChildren();

    string GetNamespace();

    IPropertyMap GetParentNode();

    ITextValue GetNodeType();

    int? GetIndex();

    string GetId();

    string GetClassName();

    string GetName();

    string GetTagName();

    IAttributeMap2 GetAttributes();

    string GetText();
}
