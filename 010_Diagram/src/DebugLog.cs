/*
 * LogDebug has an empty body, and because it is marked Conditional on DEBUG, calls to it are
 * dropped from builds that lack that symbol.
 */
using System.Diagnostics;

internal sealed class DebugLog
{
	public DebugLog()
	{
	}

	[Conditional("DEBUG")]
	public static void LogDebug(string message)
	{
	}
}
