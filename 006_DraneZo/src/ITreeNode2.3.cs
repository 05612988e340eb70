/*
 * Tree node contract with a parent, first and last child, a full list of children, graphics and
 * bounds.
 */
using System.Collections.Generic;

interface ITreeNode2
{
    IDocumentNode GetParent();
    ITreeNode2 GetFirstChild();
    IGraphicsNode GetGraphics();
    aajh GetBounds();
    List<ITreeNode2> GetChildren();
    IGraphicsNode GetLastChild();
}
