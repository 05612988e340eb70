/// <summary>
/// Has only an empty static Touch method, so calling it has no effect.
/// </summary>
internal sealed class Placeholder
{
    internal static void Touch()
    {
    }
}
