/*
 * Page factory node with a settable parent and style, plus a list of IContentWriter2 children.
 */
using System.Collections.Generic;

internal interface INode2 : IPageFactory
{
    IDocumentNodeMap GetStyle();

    IStreamObject GetParent();

    System.Collections.Generic.List<IContentWriter2> GetChildren();

    void SetParent(IStreamObject parent);

    void SetStyle(IDocumentNodeMap style);
}
