/*
 * Holds two integers that any caller can read but only code in the same assembly can set; both
 * fields are hidden from the debugger's variable views.
 */
using System.Diagnostics;

internal sealed class IntPairHolder
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int first;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int second;

	public int GetFirst()
	{
		return first;
	}

	internal void SetFirst( int value )
	{
		first = value;
	}

	public int GetSecond()
	{
		return second;
	}

	internal void SetSecond( int value )
	{
		second = value;
	}
}
