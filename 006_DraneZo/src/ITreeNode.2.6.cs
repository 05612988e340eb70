/*
 * Tree node with host, parent, child list, attributes, styles and a content reference.
 */
using System.Collections.Generic;

interface ITreeNode {
    IPdfObject GetHost();

    ITreeNode GetParent();

    IListNode GetAttributes();

    IContentCollections GetContentRef();

    List<ITreeNode> GetChildren();

    IListNode GetStyles();
}
