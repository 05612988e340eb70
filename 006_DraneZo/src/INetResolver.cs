/*
 * Opens an expression against a document using a namespace resolver, and gets a resolver for a
 * node.
 */
using System.Windows.Forms;

internal interface INetResolver
{
    RequestState Open(string expression, DomDocument document, IXPathNSResolver resolver);

    IXPathNSResolver Resolve(DomNode node);
}
