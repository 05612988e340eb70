/*
 * Declares creating an XPath expression from a string, a node and an ahj context, and resolving an
 * ahj from a child node.
 */
using DraneZo;

internal interface IBindingFactory
{
    IXPathExpression CreateBinding(string expression, IXmlDocumentNode node, ahj context);
    ahj ResolveBinding(ChildNode node);
}
