/*
 * Dictionary node that enumerates as string-keyed IPdfObject pairs and adds item and permission
 * archives plus a metadata node.
 */
using System.Collections.Generic;

internal interface ICompositeList : IDictionaryNode, IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    IStreamArchive GetItems2();
    IListNode GetMetadata3();
    IStreamArchive GetPermissions();
    void SetPermissions(IStreamArchive permissions);
}
