/*
 * Element tree node that reports whether it is a leaf. It returns the first child, the last child,
 * and all children either as an array or as an IList.
 */
using System.Collections.Generic;

internal interface IElementNode : IImageNode, ITreeNode2, IDocumentNode3, IChildCollection, IItemIndex
    {
        bool GetIsLeaf();

        IElementNode GetFirstChild();

        IElementNode GetLastChild();

        IElementNode[] GetChildrenArray();

        IList<IElementNode> GetChildren();
    }
