/// <summary>
/// Empty debug hook; calls to WriteDebugLine are dropped unless DEBUG is defined.
/// </summary>
internal sealed class DebugTrace
{
	public DebugTrace()
	{
	}
	[System.Diagnostics.Conditional("DEBUG")]
	public static void WriteDebugLine(string message)
	{
	}
}
