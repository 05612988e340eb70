/*
 * Tree operations on opaque INode values: create nodes from tokens, types or text, clone and wrap
 * them, append and replace children, re-root, and read or set text, type, token, length, depth,
 * flag and parent.
 */
#nullable disable
internal interface IExpressionTree
{
  INode CreateNodeFromToken(IRankedItem p0);

  INode CreateNode(INode p0);

  INode CloneNode(INode p0);

  INode CreateNil();

  /// <summary>
  /// Builds a node from an EvaluationHost, two ranked items and a ResolutionException.
  /// </summary>
  INode CreateNodeFromParts(EvaluationHost p0, IRankedItem p1, IRankedItem p2, ResolutionException p3);

  bool IsLeafNode(INode p0);

  void AppendChild(INode p0, INode p1);

  /// <summary>
  /// Takes two nodes and returns the node that results from making one the root.
  /// </summary>
  INode BecomeRoot(INode p0, INode p1);

  INode UnwrapNode(INode p0);

  int GetNodeId(INode p0);

  INode CreateWrappedNode(IRankedItem p0, INode p1);

  INode CreateNodeWithType(int p0, IRankedItem p1);

  INode CreateNodeWithTypeAndText(int p0, IRankedItem p1, string p2);

  INode CreateNodeWithText(int p0, string p1);

  int GetNodeLength(INode p0);

  void SetNodeLength(INode p0, int p1);

  string GetNodeText(INode p0);

  void SetNodeText(INode p0, string p1);

  IRankedItem GetNodeToken(INode p0);

  void SetAttribute(INode p0, IRankedItem p1, IRankedItem p2);

  int GetNodeFlag(INode p0);

  int GetNodeDepth(INode p0);

  /// <summary>
  /// Two index-based child getters exist; both take a node and an int.
  /// </summary>
  INode GetChildNode(INode p0, int p1);

  void SetChildNode(INode p0, int p1, INode p2);

  INode GetChildNodeAt(INode p0, int p1);

  int GetChildCount(INode p0);

  INode GetParent(INode p0);

  void SetNodeSibling(INode p0, INode p1);

  int GetNodeType(INode p0);

  void SetNodeType(INode p0, int p1);

  /// <summary>
  /// Takes a parent node, two integers and a replacement node.
  /// </summary>
  void ReplaceChildren(INode p0, int p1, int p2, INode p3);
}
