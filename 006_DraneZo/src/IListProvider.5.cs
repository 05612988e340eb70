/*
 * Declares access to a first node, all nodes as a List, and a has-items check.
 */
using System.Collections.Generic;

internal interface IListProvider
{
    INode GetFirst();
    List<INode> GetAll();
    bool HasItems();
}
