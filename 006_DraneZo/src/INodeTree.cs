/*
 * PDF object collection that enumerates as name-to-object pairs and navigates to a parent and
 * child tree, a root value, a page and attributes.
 */
using System.Collections.Generic;
using System.Collections;

internal interface INodeTree : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    INamedValue GetRoot();
    IColorSource GetNodeCollection();
    INodeTree GetParent();
    INodeTree GetChild();
    AnnotatedPage GetPage();
    IRectangleNode GetAttributes();
}
