/*
 * Both overloads carry the Conditional("DEBUG") attribute, so the compiler drops every call to
 * them from builds that don't define DEBUG.
 */
using System.Diagnostics;

internal sealed class DebugAssertions
{
    [Conditional("DEBUG")]
    public static void DebugAssert(bool condition)
    {
    }

    [Conditional("DEBUG")]
    public static void DebugAssert(bool condition, string message)
    {
    }   
}
