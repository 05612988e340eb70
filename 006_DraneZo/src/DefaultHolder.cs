/// <summary>
/// Holds a single DefaultEntry, created once in the static constructor.
/// </summary>
internal sealed class DefaultHolder : ScriptInclude
{
    private static readonly DefaultEntry defaultEntry;

    static DefaultHolder()
    {
        defaultEntry = new DefaultEntry();
    }
}
