/*
 * Tree node that reports leaf status, parent, root, and children as both an array and a list.
 */
using System.Collections.Generic;
internal interface ITreeNode3 : AnnotationHost, IFontInfo2, INode2, IDocumentContext, IIndexedSet
{
    bool IsLeaf();
    ITreeNode3 Parent4();
    ITreeNode3 Root();
    ITreeNode3[] Children();
    IList<ITreeNode3> ChildList();
}
