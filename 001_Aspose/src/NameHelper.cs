/// <summary>
/// Supplies one fixed default name string through a static method.
/// </summary>
internal sealed class NameHelper
{
    public NameHelper()
    {
    }

    public static string GetDefaultName()
    {
        return "Don't tinker with it";
    }
}
