/// <summary>
/// A mutable holder for a ConverterList, a long offset and a string label, read and written through
/// get and set pairs; the constructor starts it with a new ConverterList.
/// </summary>
internal sealed class ConversionState4
{
    private ConverterList document;
    private long offset;
    private string label;

    public ConversionState4() => document = new ConverterList();

    public ConverterList GetDocument() => document;

    public void SetDocument(ConverterList value) => document = value;

    public long GetOffset() => offset;

    public void SetOffset(long value) => offset = value;

    public string GetLabel() => label;

    public void SetLabel(string value) => label = value;
}
