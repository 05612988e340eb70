/*
 * A DOM collection that also enumerates string-to-node pairs. It exposes attributes, a fragment,
 * node item and sibling sets, a node range, a walker, a handler and node names.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IFragmentWalker : IEnumerable<KeyValuePair<string, IDomNode>>, IEnumerable, IDomCollection, IDomNode, IExtendedNode
{
    IRange2 GetAttributes();
    wsu GetFragment();
    IntegerOperand GetNodeItems();
    lqp GetNodeRange();
    wjg GetWalker();
    hxf GetHandler();
    IntegerOperand GetNodeSiblings();
    IFlaggable GetNodeNames();
}
