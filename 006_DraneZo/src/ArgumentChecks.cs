/*
 * Raises ArgumentOutOfRangeException with the given parameter name and message; NoInlining keeps
 * this throw out of the compiled body of any caller.
 */
using System;
using System.Runtime.CompilerServices;

internal static class ArgumentChecks
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void ThrowArgumentOutOfRange(string paramName, string message)
	{
		throw new ArgumentOutOfRangeException(paramName, message);
	}
}
