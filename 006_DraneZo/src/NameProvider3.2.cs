/// <summary>
/// Stores one string set at construction and returns it unchanged from both GetText and
/// ResolveText; ResolveText ignores its DocumentContext4 argument.
/// </summary>
internal sealed class NameProvider3 : BindingFactory
{
    private readonly string text;

    // ---------------------------------------------------------------------

    public NameProvider3(string path)
    {
        text = path;
    }

    // ---------------------------------------------------------------------

    public string GetText()
    {
        return text;
    }

    // ---------------------------------------------------------------------

    internal override string ResolveText(DocumentContext4 view)
    {
        return text;
    }
}
