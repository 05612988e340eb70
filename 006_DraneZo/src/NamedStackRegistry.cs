/*
 * Keeps one stack of ValueElement per name, creating it on the first Push. Null or empty names are
 * ignored by Push and make Peek2 return null.
 */
using System.Collections.Generic;

internal sealed class NamedStackRegistry
{
	private Dictionary<string, Stack<ValueElement>> _stacks = new Dictionary<string, Stack<ValueElement>>();

	internal void Push(string name, ValueElement element)
	{
		if (string.IsNullOrEmpty(name))
		{
			return;
		}
		Stack<ValueElement> value;
		if (_stacks.TryGetValue(name, out value))
		{
			value.Push(element);
			return;
		}
		value = new Stack<ValueElement>();
		value.Push(element);
		_stacks[name] = value;
	}

	internal ValueElement Peek2(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		// An unknown name makes the dictionary indexer throw KeyNotFoundException, and an empty
		// stack makes Peek throw InvalidOperationException.
		return _stacks[name].Peek();
	}
}
