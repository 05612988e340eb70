/// <summary>
/// A diagram document whose page count is the number of masters in its loaded diagram; the shorter
/// constructor supplies a new ConverterRegistry as the load settings.
/// </summary>
internal sealed class DiagramDocument : DiagramDocument2
{
    internal DiagramDocument(ConvertRequestBuilder storage, System.Collections.Generic.List<string> pages)
        : this(storage, pages, new ConverterRegistry())
    {
    }

    internal DiagramDocument(ConvertRequestBuilder storage, System.Collections.Generic.List<string> pages, LoadSettings id)
        : base(storage, pages, id)
    {
    }

    public override int GetPageCount2()
    {
        return GetDocument().Masters.Count;
    }
}
