/// <summary>
/// Stack of values being processed; Push rejects null and any value already on the stack, raising
/// an error tied to the context's owner, and Pop discards the top entry.
/// </summary>
internal sealed class CycleGuard
{
	private readonly Context6 context;

	private readonly System.Collections.Generic.Stack<object> stack = new System.Collections.Generic.Stack<object>();

	public CycleGuard(Context6 context)
	{
		this.context = context;
	}

	public void Push(ScriptValue2 value)
	{
		if (value == null)
		{
			ThrowHelper2.ThrowArgumentNull(StringDecoder2.GetString(1580704460));
		}
		if (stack.Contains(value))
		{
			ThrowHelper2.ThrowNotAllowed(context.GetOwner(), StringDecoder2.GetString(1579495791));
		}
		stack.Push(value);
	}

	public void Pop()
	{
		object value = stack.Pop();
	}
}
