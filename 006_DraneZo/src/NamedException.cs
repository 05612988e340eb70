/// <summary>
/// A yuv exception with a fixed message from the string table that records a name and the source's
/// ToString() text at construction.
/// </summary>
internal sealed class NamedException : yuv
{
    private readonly string sourceText;

    private readonly string name;

    internal NamedException(prq source, string name)
        : base(StringTable2.GetString2(2121091704))
    {
        this.name = name;
        sourceText = source.ToString();
    }

    public string GetSourceText()
    {
        return sourceText;
    }

    public string GetName()
    {
        return name;
    }


}
