/*
 * Builds element nodes from a list of NodeKind values and creates typed nodes by name.
 */
using System.Collections.Generic;

interface IElementFactory2 : IPainter2
{
    List<IElementNode> BuildElements(List<NodeKind> kinds);
    T CreateNode<T>(string name) where T : INodeBase;
}
