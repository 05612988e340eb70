/*
 * A PDF object node that enumerates as string-keyed IPdfObject pairs. It adds navigation to the
 * first, last, next, previous, parent and root nodes, plus access to a node list and node map.
 * ITextLabel nodes can be looked up by key, name or index, and the Try forms report success as a
 * bool with the node in an out value.
 */
using System.Collections.Generic;

internal interface IDocumentNodeMap : BorderStyle2, IPdfObject, IDocumentNode, IEnumerable<KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    BorderStyle2 GetFirstNode();

    BorderStyle2 GetLastNode();

    BorderStyle2 GetNextNode();

    BorderStyle2 GetPreviousNode();

    BorderStyle2 GetParentNode();

    BorderStyle2 GetRootNode();

    INodeList3 GetNodeList();

    Mapping<string, yog> GetNodeMap();

    ITextLabel GetNodeByKey(IFormulaEvaluator key);

    ITextLabel GetNodeByName(IPageNode name);

    ITextLabel GetNodeByIndex(FontDescriptor index);

    bool TryGetNodeByKey(IFormulaEvaluator key, out ITextLabel node);

    bool TryGetNodeByName(IPageNode name, out ITextLabel node);
}
