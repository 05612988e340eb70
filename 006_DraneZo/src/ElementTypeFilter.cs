/*
 * Matches a scope context whose current emitter is an element whose name equals any name given at
 * construction; a non-element node, or an empty set of names, yields false.
 */
using System;
using System.Xml;

internal sealed class ElementTypeFilter : BoolExpression<ScopeContext2>
{
	public ElementTypeFilter(params NullableText[] p)
	{
		this.types = p;
	}

	public override bool Evaluate222(ScopeContext2 fi)
	{
		if (fi.GetEmitter().NodeType == XmlNodeType.Element)
		{
			Element6 element = (Element6)fi.GetEmitter();
			NullableText[] array = this.types;
			for (int i = 0; i < array.Length; i++)
			{
				if (Accessors.GetContextValue(element).Name.Equals(array[i]))
				{
					return true;
				}
			}
		}
		return false;
	}

	private readonly NullableText[] types;
}
