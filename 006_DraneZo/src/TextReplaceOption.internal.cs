/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal abstract class BaseFontSource : ResourceLookupBase
{
    private static string prefix = StringDecoder2.GetString(1579532851);

    /// <summary>
    /// Both overloads look a child up by name, one taking the name from the writer's title.
    /// GetFontName returns a prefix decoded once when the type is initialised.
    /// </summary>
    protected ResourceLocator ResolveFont(IDocumentWriter2 origin)
    {
        return this.FindChildByName(origin.GetTitle());
    }

    protected ResourceLocator ResolveFont(string fontName)
    {
        return this.FindChildByName(fontName);
    }

    public override string GetFontName()
    {
        return prefix;
    }
}
