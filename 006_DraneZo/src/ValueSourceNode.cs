/*
 * Creates a ValueNode from a start value and getter; SetBaseValue writes GetNode().BaseVal.
 */
using System;

internal sealed class ValueSourceNode : NodeBase2<ValueNode, long>
{
	protected override ValueNode CreateNode(long init, Func<long, long> get)
	{
		return new ValueNode(init, get);
	}

	protected override void SetBaseValue(long baseVal)
	{
		GetNode().BaseVal = baseVal;
	}
}
