/// <summary>
/// Creates a NamedSourceProvider for each requested name; Initialize does nothing.
/// </summary>
internal sealed class ReferenceFactory : IStreamFilter
{
    public IRenderer3 CreateFilter(string name)
    {
        string sourceName = name;
        var result = new NamedSourceProvider(sourceName);
        return result;
    }

    public void Initialize()
    {
    }
}
