using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps a Node2-to-Node2 dictionary, so enumeration yields values in dictionary order.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Type)]
internal sealed class NodeMap : Node2
{
	private readonly Dictionary<Node2, Node2> _contents;

	private bool _modified;

	internal NodeMap(Dictionary<Node2, Node2> map)
	{
		// The caller's dictionary is kept, not copied, so later changes to it show through the
		// map.
		this._contents = map;
		this._modified = false;
	}

	public Node2 this[int i]
	{
		get
		{
			Node2 result;
			try
			{
				// ElementAt walks the sequence, so lookup by index costs time proportional to i.
				KeyValuePair<Node2, Node2> keyValuePair = this._contents.ElementAt(i);
				result = keyValuePair.Value;
			}
			catch
			{
				// Every failure, including a bad index, is reported as
				// ArgumentOutOfRangeException.
				throw new ArgumentOutOfRangeException();
			}
			return result;
		}
	}

	public Node2 this[string name]
	{
		get
		{
			KeyValuePair<Node2, Node2> keyValuePair;
			try
			{
				// Every key must be a TextNode2; a key of another type makes the cast fail, and
				// that is reported as ArgumentException too.
				keyValuePair = this._contents.First((KeyValuePair<Node2, Node2> kv) => ((TextNode2)(object)kv.Key).GetText() == name);
			}
			catch
			{
				// Both a missing name and a failed cast end up here, with the name as the message.
				throw new ArgumentException(name);
			}
			return keyValuePair.Value;
		}
	}

	public IEnumerable<Node2> GetKeys()
	{
		return this._contents.Keys;
	}

	public IEnumerable<Node2> GetValues()
	{
		return this._contents.Values;
	}

	public IEnumerable<KeyValuePair<Node2, Node2>> GetPairs()
	{
		return this._contents;
	}

	internal override bool IsModified()
	{
		if (this._modified)
		{
			return true;
		}
		IEnumerable<Node2> targets = this.GetValues();
		Func<Node2, bool> predicate = (Node2 c) => c.IsModified();
		// Once any child reports a change, the flag stays set, so later calls return without
		// scanning again.
		if (targets.Any(predicate))
		{
			this._modified = true;
			return true;
		}
		return false;
	}

	public override IEnumerator<Node2> GetEnumerator()
	{
		return (from kv in this._contents
		select kv.Value).GetEnumerator();
	}
}
