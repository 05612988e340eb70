using System.Collections.Generic;

/// <summary>
/// Keeps a stack of values to detect recursion.
/// </summary>
internal sealed class ScopeTracker
{
	/// <summary>
	/// The execution context used for reporting.
	/// </summary>
	private readonly ExecutionContext context;

	/// <summary>
	/// The values currently on the stack.
	/// </summary>
	private readonly Stack<object> stack = new Stack<object>();

	/// <summary>
	/// Initializes a new instance of the <see cref="ScopeTracker"/> class.
	/// </summary>
	/// <param name="context">The execution context used for reporting.</param>
	public ScopeTracker(ExecutionContext context)
	{
		this.context = context;
	}

	/// <summary>
	/// Pushes a value, reporting a null value or a value that is already on the stack.
	/// </summary>
	/// <param name="value">The value to push.</param>
	public void Push(Value2 value)
	{
		// A null value is reported but not returned from here, so whether it is pushed depends on
		// the report call.
		if (value == null)
		{
			Diagnostics2.dxgp(StringTable5.Lookup(-844755475));
		}
		// Contains scans the whole stack with Equals, so each push costs time proportional to the
		// current depth.
		if (stack.Contains(value))
		{
			Diagnostics2.dxgc(context.alej(), StringTable5.Lookup(-843813612));
		}
		stack.Push(value);
	}

	/// <summary>
	/// Removes the most recently pushed value.
	/// </summary>
	public void Pop()
	{
		// Pop on an empty stack throws InvalidOperationException, so every Push must be matched by
		// exactly one Pop.
		stack.Pop();
	}
}
