/*
 * Sibling tree nodes: the first one, all of them as a list, and a presence check.
 */
using System.Collections.Generic;

internal interface ISiblingCollection
{
    ITreeNode GetFirst();

    List<ITreeNode> GetAll();

    bool HasItems();
}
