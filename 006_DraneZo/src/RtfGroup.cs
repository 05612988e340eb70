/*
 * A serializable table of nodes keyed by name, into which commands are registered. Unnamed
 * commands take the lower-cased name of their accessor kind and become data. A name seen again
 * either replaces the data or attaches a getter or setter to the entry already stored.
 */
using System;
using System.Collections.Generic;
[Serializable]
internal sealed class RtfGroup : Node
{
	private Dictionary<string, Node> entries;

	public RtfGroup()
	{
		SetEntries(new Dictionary<string, Node>());
	}

	public Dictionary<string, Node> GetEntries()
	{
		return entries;
	}

	public void SetEntries(Dictionary<string, Node> value)
	{
		entries = value;
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IVisitor8 visitor)
	{
		visitor.Visit(this);
	}

	internal void RegisterCommand(AttributeList3 command)
	{
		if (command.GetName() == null)
		{
			command.SetName(command.GetAccessorKind().ToString().ToLower());
			command.SetAccessorKind(AccessorKind.Data);
		}
		// An existing entry that is not an AttributeList3 cannot take another registration, and
		// ReadOnlyException is thrown.
		if (GetEntries().ContainsKey(command.GetName()))
		{
			AttributeList3 existing = GetEntries()[command.GetName()] as AttributeList3;
			if (existing == null)
			{
				throw new ReadOnlyException(StringTable5.Lookup(-844375354));
			}
			switch (command.GetAccessorKind())
			{
			case AccessorKind.Data:
				if (command.GetAccessorKind() != default(AccessorKind))
				{
					throw new ReadOnlyException(StringTable5.Lookup(-844375354));
				}
				GetEntries()[command.GetName()] = command.GetValue();
				break;
			case AccessorKind.Get:
				existing.AddGetter(command);
				break;
			case AccessorKind.Set:
				existing.AddSetter(command);
				break;
			}
		}
		else
		{
			// A new name stores the command itself, and a getter or setter command is attached to
			// itself so that later registrations under that name join it.
			GetEntries().Add(command.GetName(), command);
			switch (command.GetAccessorKind())
			{
			case AccessorKind.Data:
				GetEntries()[command.GetName()] = command;
				break;
			case AccessorKind.Get:
				command.AddGetter(command);
				break;
			case AccessorKind.Set:
				command.AddSetter(command);
				break;
			}
		}
	}
}
