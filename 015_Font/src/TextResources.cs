/// <summary>
/// Supplies one fixed text resource, read from StringDecoder by numeric key.
/// </summary>
internal sealed class TextResources
{
    public static string GetText()
    {
        return StringDecoder.GetString(1905224300);
    }
}
