/*
 * Document node with get/set for its layer and parent, plus a list of child operator writers.
 */
using System.Collections.Generic;

internal interface ILayerNode : IDocumentNode4
{
    INodeList2 GetLayer();
    INode2 GetParent2();
    List<IOperatorWriter> GetChildren();
    void SetParent(INode2 parent);
    void SetLayer(INodeList2 layer);
}
