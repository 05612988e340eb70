/*
 * Exposes the NodeName and NodeType of a tii object as two read-only values under names from
 * StringTable, passing a null setter for each.
 */
using System;

internal sealed class NodeInfoMapping : BindingBase<tii>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74621352);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingKey()
	{
		return StringTable.xmn(-74621233);
	}

	protected override void DefineMappings(BindingContext<tii>.PropertyBuilder _Params)
	{
		_Params.fazh(StringTable.xmn(-74797419), ValueKind.ReadOnly, GetNodeName, (Action<tii, BindingValue>)null);
		_Params.fazh(StringTable.xmn(-74797372), ValueKind.ReadOnly, GetNodeType, (Action<tii, BindingValue>)null);
	}

	private BindingValue GetNodeName(tii _O)
	{
		return fazb(_O.NodeName);
	}

	private BindingValue GetNodeType(tii _O)
	{
		// NodeType is boxed to object before it reaches fazb.
		return fazb((object)_O.NodeType);
	}
}
