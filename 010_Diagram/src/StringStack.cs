/*
 * Keeps strings in last-in, first-out order on a non-generic Stack, casting each popped or peeked
 * item back to string.
 */
using System.Collections;

/// <summary>
/// The stack for elements .
/// </summary>
internal sealed class StringStack
{
	private Stack tagStack = new Stack();

	public StringStack()
	{
	}

	public void Push(string t)
	{
		tagStack.Push(t);
	}

	/// <summary>
	/// On an empty stack this throws InvalidOperationException, so check Depth first.
	/// </summary>
	public string Pop()
	{
		return ((string) tagStack.Pop());
	}

	public string Peek()
	{
		return ((string) tagStack.Peek());
	}

	public void Clear()
	{
		tagStack.Clear();
	}

	public int Depth()
	{
		return tagStack.Count;
	}
}
