/*
 * Gives page-drawing code the current page, settings, geometry, resources, cursor and operator
 * list, plus document lookups by key.
 */
using System.Collections.Generic;

internal interface IPageContext2
{
    IPathCollection Document();
    IPageSettings Canvas();
    ICommand2 Geometry();
    DraneZo.Page CurrentPage();
    IResourceMap Options();
    INodeCollection2 Cursor();
    IDocumentInfo3 Lookup(IKeyRef key);
    List<IContentOperator> Operators();
}
