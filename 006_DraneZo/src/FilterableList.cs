/*
 * Wraps a list of Node2 commands, keeping the caller's list itself rather than a copy. It reports
 * itself modified once any command is.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Collection)]
internal sealed class FilterableList : Node2
{
	private readonly List<Node2> commands;

	private bool modified;

	[IndexerName("hqzn")]
	public Node2 this[int index]
	{
		get
		{
			try
			{
				return commands[index];
			}
			catch
			{
				// Any failure while indexing, not only a bad index, surfaces as
				// ArgumentOutOfRangeException.
				throw new ArgumentOutOfRangeException();
			}
		}
	}

	internal FilterableList(List<Node2> commands)
	{
		this.commands = commands;
		modified = false;
	}

	public int GetCount()
	{
		return commands.Count;
	}

	public override IEnumerator<Node2> GetEnumerator()
	{
		return (IEnumerator<Node2>)commands.GetEnumerator();
	}

	internal override bool IsModified()
	{
		if (modified)
		{
			return true;
		}
		// Once a modified command is found the flag stays set, and later calls skip the scan.
		if (commands.Find((Node2 command) => command.IsModified()) != null)
		{
			modified = true;
			return true;
		}
		return false;
	}
}
