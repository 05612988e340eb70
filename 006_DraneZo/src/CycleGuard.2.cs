/*
 * Tracks the path of array dimension nodes being walked, and reports a cycle whenever a node
 * already on that path is entered again.
 */
#pragma warning disable
using System;
using System.Collections.Generic;

internal sealed class CycleGuard
{
	private readonly Page3 page;
	private readonly System.Collections.Generic.Stack<object> visited = new System.Collections.Generic.Stack<object>();

	public CycleGuard(Page3 page)
	{
		this.page = page;
	}

	public void EnterNode(ArrayDimension node)
	{
		if (node == null)
		{
			ErrorReporter.Fail(StringTable2.GetString(936671554));
		}
		if (visited.Contains(node))
		{
			ErrorReporter.Report(page.GetContext(), StringTable2.GetString(935730647));
		}
		visited.Push(node);
	}

	/// <summary>
	/// Each EnterNode call must be matched by one LeaveNode call, in reverse order, so that the
	/// stack holds only the current path.
	/// </summary>
	public void LeaveNode()
	{
		visited.Pop();
	}
}
