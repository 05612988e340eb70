/*
 * Extends XmlNode2 with lists of children, attributes (all or by name) and namespaces.
 */
using System.Collections.Generic;

internal interface IFieldCollection : XmlNode2
{
    List<XmlNode2> GetChildren();
    List<ITextRange> GetAttributes();
    List<ITextRange> GetAttributes(AttributeName name);
    List<IResourceHost> GetNamespaces();
}
