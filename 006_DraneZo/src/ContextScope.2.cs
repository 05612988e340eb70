/*
 * Keeps a per-thread stack of scopes, each carrying an hnz context: constructing a scope pushes it
 * and makes it current, and disposing pops the stack and restores the new top, or null when the
 * stack is empty.
 */
using System;
using System.Collections.Generic;

internal sealed class ContextScope : IDisposable
{
	public ContextScope(hnz context)
	{
		ContextScope.GetStack().Push(this);
		ContextScope.current = this;
		this.context = context;
	}

	private static Stack<ContextScope> GetStack()
	{
		// ThreadStatic fields start null on every thread, so the stack is created lazily per
		// thread.
		if (ContextScope.scopes == null)
		{
			ContextScope.scopes = new Stack<ContextScope>();
		}
		return ContextScope.scopes;
	}

	public hnz GetContext()
	{
		return this.context;
	}

	public static ContextScope GetCurrent()
	{
		return ContextScope.current;
	}

	public void Dispose()
	{
		ContextScope.current = null;
		// Pops the top entry whichever scope is disposed, so scopes must be disposed in reverse
		// order of creation.
		ContextScope.GetStack().Pop();
		if (ContextScope.GetStack().Count != 0)
		{
			ContextScope.current = ContextScope.GetStack().Peek();
		}
	}

	[ThreadStatic]
	private static Stack<ContextScope> scopes;

	[ThreadStatic]
	private static ContextScope current;

	private hnz context;
}
