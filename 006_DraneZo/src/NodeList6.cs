/*
 * Exposes this collection through IOptionList by forwarding the name lookup, index lookup and
 * Length to the class's own members, and reports IOptionList as its contract type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class NodeList6 : CellCollection, IOptionList, IEnumerable<Element6>, IEnumerable
{
	Element6 IOptionList.this[string name]
	{
		get
		{
			return this.GetNamedItem(name);
		}
	}

	Element6 IOptionList.this[int index]
	{
		get
		{
			return this[index];
		}
	}

	public Element6 GetNamedItem(string name)
	{
		return this[name];
	}

	int IOptionList.Length
	{
		get
		{
			return this.Length;
		}
	}

	public override Type GetContractType()
	{
		return typeof(IOptionList);
	}
}
