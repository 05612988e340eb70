/// <summary>
/// Holds a static method with an empty body, so calling it has no effect.
/// </summary>
internal sealed class NoOpHelper
{
    internal static void DoNothing()
    {
    }
}
