/*
 * Tree node that gives its element, parent, child list, styles and text catalog.
 */
using System.Collections.Generic;

internal interface INode
{
    IDocumentNode2 GetElement();
    INode GetParent();
    IDrawingContext GetStyle();
    IDocumentCatalog GetText();
    List<INode> GetChildren();
    IDrawingContext GetOwnerStyle();
}
