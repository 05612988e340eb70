/*
 * Assertion entry points whose call sites are removed in any build without the DEBUG symbol.
 */
using System.Diagnostics;
internal sealed class DebugChecks
{
	[Conditional("DEBUG")]
	public static void Assert(bool expression)
	{
	}
	[Conditional("DEBUG")]
	public static void Assert(bool expression, string message)
	{
	}
}
