/// <summary>
/// Holds an output path and save options and sets a flag at construction, with empty attach and
/// detach hooks. Alongside it, a provider returns a single table entry that pairs a fixed key with
/// settable text, and no glyphs.
/// </summary>
internal sealed class NamedResource4 : ResourceBase
{
    public NamedResource4(string outputPath, ActionBase3 imageSaveOptions)
    {
        ancq = outputPath;
        anco = imageSaveOptions;
        anct = true;
    }

    public override void OnAttached(ActionBase3 saveOptions)
    {
    }

    public override void OnDetached()
    {
    }
}

internal sealed class ParameterSetProvider : IBlockProvider
{
    private string text = string.Empty;

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string url)
    {
        text = url;
    }

    /// <summary>
    /// A new one-element array is built on each call from the current text.
    /// </summary>
    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[1]
        {
            new QualifiedName2(StringTable5.Lookup(-844717881), text)
        };
    }

    public ChildNode[] GetGlyphs()
    {
        return new ChildNode[0];
    }
}
