/// <summary>
/// Stores one ContentWriterBase reference, null until SetValue first assigns it, which GetValue
/// returns unchanged.
/// </summary>
internal sealed class ValueHolder2 : ContextFactoryBase
{
    private ContentWriterBase value;

    public ContentWriterBase GetValue()
    {
        return this.value;
    }

    public void SetValue(ContentWriterBase a)
    {
        this.value = a;
    }
}
