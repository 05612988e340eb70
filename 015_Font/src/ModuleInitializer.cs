/// <summary>
/// Initialize has an empty body, so calling it has no effect.
/// </summary>
internal sealed class ModuleInitializer
{
    internal static void Initialize()
    {
    }
}
