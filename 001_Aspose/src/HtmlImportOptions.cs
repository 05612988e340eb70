/// <summary>
/// Holds no state; its single constructor takes no arguments and does nothing.
/// </summary>
internal sealed class HtmlImportOptions
{
    public HtmlImportOptions()
    {
    }
}
