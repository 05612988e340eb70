/*
 * An empty Log method whose calls compile only in builds that define DEBUG.
 */
using System.Diagnostics;

internal sealed class DebugTrace
{
    [Conditional("DEBUG")]
    public static void Log(string message)
    {
    }
}
