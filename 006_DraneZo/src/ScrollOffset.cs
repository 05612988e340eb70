/*
 * Holds a start and an end index. Any code can read them, only code in the same assembly can set
 * them, and the debugger hides both fields.
 */
using System.Diagnostics;

internal sealed class ScrollOffset
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int startIndex;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int endIndex;

	public int GetStartIndex()
	{
		int result = startIndex;
		return result;
	}

	internal void SetStartIndex(int value)
	{
		startIndex = value;
	}

	public int GetEndIndex()
	{
		int result = endIndex;
		return result;
	}

	internal void SetEndIndex(int value)
	{
		endIndex = value;
	}
}
