/*
 * True when the emitter's child list holds at least one element node, and false when it has no
 * children.
 */
using System.Linq;

internal sealed class ElementChildMatcher : BoolExpression<ScopeContext2>
{
	public override bool Evaluate222(ScopeContext2 obj)
	{
		NodeList4 nodes = Node4.NodeAccess.GetChildNodeList(obj.GetEmitter());
		return nodes.Any((Node4 e) => e.NodeType == NodeType.Element);
	}
}
