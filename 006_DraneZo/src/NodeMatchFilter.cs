/*
 * Classifies nodes by element name. ResolveKind returns 1 for element nodes (NodeType 1) whose
 * name matches and 3 for every other node. The wildcard Config2.AnyName matches every element.
 * When the element key's Component3 equals the first marker key, Component5 is compared with the
 * lowercased name interned in the document's name table; otherwise Component4 is compared with the
 * name as given.
 */
using System;

internal sealed class NodeMatchFilter : NodeFlagSource
{
	private readonly NullableText valueAttrQName;

	private readonly NullableText valueQName;

	private NodeMatchFilter(NullableText valueAttrQName, NullableText valueQName)
	{
		this.valueAttrQName = valueAttrQName;
		this.valueQName = valueQName;
	}

	public static NodeMatchFilter Create(NullableText valueAttrQName, Node4 element)
	{
		// The name table is reached through the element's owner document.
		NameTable5 nameTable = element.OwnerDocument.Implementation.GetNameTable();
		NullableText valueQName = valueAttrQName.InternLowered(nameTable.GetInternTable());
		return new NodeMatchFilter(valueAttrQName, valueQName);
	}

	public static NodeMatchFilter Create(NullableText valueAttrQName, NameTable5 document)
	{
		NullableText valueQName = valueAttrQName.InternLowered(document.GetInternTable());
		return new NodeMatchFilter(valueAttrQName, valueQName);
	}

	public override short ResolveKind(Node4 childElement)
	{
		if (childElement.NodeType == 1)
		{
			if (valueAttrQName.Equals(Config2.AnyName))
			{
				return 1;
			}
			ComponentKey key = ((Element6)(object)childElement).GetQualifiedName().ToKey();
			if (Config2.MarkerKeys.MarkerKey1.Equals(key.Component3))
			{
				if (key.Component5.Equals(valueQName))
				{
					return 1;
				}
			}
			else if (key.Component4.Equals(valueAttrQName))
			{
				return 1;
			}
		}
		return 3;
	}
}
