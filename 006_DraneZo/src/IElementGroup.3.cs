/*
 * Tree-node contract over PDF objects: it enumerates string-keyed IPdfObject pairs and gives its
 * owner document, parent, first and last child, siblings, a node list and child nodes.
 */
using System.Collections.Generic;

internal interface IElementGroup : IAttributeMap, IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    IStringSegment GetOwnerDocument();


    IAttributeMap GetParentNode();

    IElementGroup GetFirstChild();


    IElementGroup GetLastChild();


    IPdfObject GetItem();


    IAttributeMap3 GetPreviousSibling();



    IAttributeMap3 GetNextSibling();


    INodeList3 GetNodeList();

    PdfIntegerValue GetChildNodes();
}
