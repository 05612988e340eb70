/// <summary>
/// Assertion stubs: calls compile only in DEBUG builds, and the bodies do nothing.
/// </summary>
internal sealed class DebugAssert
{
    [System.Diagnostics.Conditional("DEBUG")]
    public static void Assert(bool condition)
    {
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public static void Assert(bool condition, string message)
    {
    }
}
