/*
 * Exposes an ajs walker to bindings. CurrentNode is read-write, while Root, WhatToShow and Filter
 * are read-only. Seven callable members each run one ajs navigation method. Every node result is
 * handled the same way: a null DomNode2 returns null, and any other node is wrapped by
 * ValueConverter.cill with bybm() and turned into a BindingValue by cilj. Unlike the other
 * mappings, this one overrides MappingName but not MappingKey.
 */
using System;

internal sealed class TreeWalkerMapping : BindingBase<ajs>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string MappingName()
	{
		return StringTable.xmn(-74641845);
	}

	protected override void DefineMappings(BindingContext<ajs>.PropertyBuilder _Params)
	{
		_Params.fazh(StringTable.xmn(-74641800), ValueKind.ReadWrite, GetCurrentNode, SetCurrentNode);
		_Params.fazh(StringTable.xmn(-74856638), ValueKind.ReadOnly, GetRoot, (Action<ajs, BindingValue>)null);
		_Params.fazh(StringTable.xmn(-74612963), ValueKind.ReadOnly, GetWhatToShow, (Action<ajs, BindingValue>)null);
		_Params.fazh(StringTable.xmn(-74903058), ValueKind.ReadOnly, GetFilter, (Action<ajs, BindingValue>)null);
		// fazg registers a callable member, and all seven ignore their argument array _Par.
		_Params.fazg(StringTable.xmn(-74613134), (Func<ajs, BindingValue[], BindingValue>)((ajs _Obj, BindingValue[] _Par) =>
		{
			// The two inline lambdas repeat the null check of the named methods for the results of
			// afmv and afmy.
			DomNode2 parent = _Obj.afmv();
			if (parent == null)
			{
				return (BindingValue)null;
			}
			return ValueConverter.cill(parent, bybm()).cilj();
		}));
		_Params.fazg(StringTable.xmn(-74616444), FirstChild);
		_Params.fazg(StringTable.xmn(-74616395), LastChild);
		_Params.fazg(StringTable.xmn(-74616411), (Func<ajs, BindingValue[], BindingValue>)((ajs _Obj, BindingValue[] _Par) =>
		{
			DomNode2 sibling = _Obj.afmy();
			if (sibling == null)
			{
				return (BindingValue)null;
			}
			return ValueConverter.cill(sibling, bybm()).cilj();
		}));
		_Params.fazg(StringTable.xmn(-74616369), NextSibling);
		_Params.fazg(StringTable.xmn(-74612931), PreviousNode);
		_Params.fazg(StringTable.xmn(-74612990), NextNode);
	}

	private BindingValue GetCurrentNode(ajs _O)
	{
		DomNode2 currentNode = _O.CurrentNode;
		if (currentNode == null)
		{
			return (BindingValue)null;
		}
		return ValueConverter.cill(currentNode, bybm()).cilj();
	}

	private void SetCurrentNode(ajs _O, BindingValue Value)
	{
		// The explicit cast throws if abcg() returns an object that is not an ElementIndex.
		_O.CurrentNode = (ElementIndex)Value.abcg();
	}

	private BindingValue GetRoot(ajs _O)
	{
		DomNode2 root = _O.Root;
		if (root == null)
		{
			return (BindingValue)null;
		}
		return ValueConverter.cill(root, bybm()).cilj();
	}

	private BindingValue GetWhatToShow(ajs _O)
	{
		// WhatToShow is boxed to object for fazb, as in the other mappings.
		return fazb((object)_O.WhatToShow);
	}

	private BindingValue GetFilter(ajs _O)
	{
		// The as cast turns a filter that is not a DomNode2 into null, so such a filter is also
		// reported as null.
		DomNode2 filter = (object)_O.Filter as DomNode2;
		if (filter == null)
		{
			return null;
		}
		return ValueConverter.cill(filter, bybm()).cilj();
	}

	private BindingValue FirstChild(ajs _O, BindingValue[] _Par)
	{
		DomNode2 node = _O.afmw();
		if (node == null)
		{
			return (BindingValue)null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue LastChild(ajs _O, BindingValue[] _Par)
	{
		DomNode2 node = _O.afmx();
		if (node == null)
		{
			return (BindingValue)null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue NextSibling(ajs _O, BindingValue[] _Par)
	{
		DomNode2 node = _O.afmz();
		if (node == null)
		{
			return (BindingValue)null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue PreviousNode(ajs _O, BindingValue[] _Par)
	{
		DomNode2 node = _O.afna();
		if (node == null)
		{
			return (BindingValue)null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue NextNode(ajs _O, BindingValue[] _Par)
	{
		DomNode2 node = _O.afnb();
		if (node == null)
		{
			return (BindingValue)null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}
}
