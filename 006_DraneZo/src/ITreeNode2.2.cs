/*
 * Tree node exposing a name, a child list, a parent, its depth and index, and a settable
 * NodeValue.
 */
using System.Collections.Generic;

internal interface ITreeNode2 : ITextContext, IDrawingContext, IDocumentNode2, IDocumentNode
{
    string GetName3();
    List<IDocumentNode2> GetChildren();
    IDocumentNode2 GetParent4();
    NodeValue GetValue();
    void SetValue(NodeValue value);
    int GetDepth();
    int GetIndex();
}
