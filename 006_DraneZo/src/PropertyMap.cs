/*
 * Maps labels to child type nodes and merges labelled accessor nodes into that map. A get or set
 * node whose label already exists is passed to the existing Node11 through CopyLeftToRight or
 * CopyLeftToExtra.
 */
using System;
using System.Collections.Generic;

[Serializable]
internal sealed class PropertyMap : TypeNode
{
	private Dictionary<string, TypeNode> children;

	public PropertyMap()
	{
		SetChildren(new Dictionary<string, TypeNode>());
	}

	public Dictionary<string, TypeNode> GetChildren()
	{
		return children;
	}

	public void SetChildren(Dictionary<string, TypeNode> value)
	{
		children = value;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		visitor.VisitDictionary(this);
	}

	internal void HandleRequest(Node11 item)
	{
		// An unlabelled item takes its accessor kind, lowercased, as its label and is then treated
		// as data; for example, an unlabelled Get item becomes a Data item labelled "get".
		if (item.GetLabel() == null)
		{
			AccessorKind kind = item.GetInfo();
			item.SetLabel(kind.ToString().ToLower());
			item.SetInfo(AccessorKind.Data);
		}
		// An existing label must hold a Node11, otherwise a ScopeException is thrown.
		if (GetChildren().ContainsKey(item.GetLabel()))
		{
			Node11 existing = GetChildren()[item.GetLabel()] as Node11;
			if (existing == null)
			{
				throw new ScopeException(StringDecoder2.GetString(1580835533));
			}
			switch (item.GetInfo())
			{
			case AccessorKind.Data:
				if (item.GetInfo() == AccessorKind.None)
				{
					GetChildren()[item.GetLabel()] = item.GetLeft();
					return;
				}
				throw new ScopeException(StringDecoder2.GetString(1580835533));
			case AccessorKind.Get:
				existing.CopyLeftToRight(item);
				return;
			case AccessorKind.Set:
				existing.CopyLeftToExtra(item);
				return;
			default:
				return;
			}
		}
		// A new label is stored first, so the switch below works on an entry already in the map.
		GetChildren().Add(item.GetLabel(), item);
		switch (item.GetInfo())
		{
		case AccessorKind.Data:
			GetChildren()[item.GetLabel()] = item;
			break;
		case AccessorKind.Get:
			item.CopyLeftToRight(item);
			break;
		case AccessorKind.Set:
			item.CopyLeftToExtra(item);
			break;
		}
	}
}
