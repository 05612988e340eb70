/// <summary>
/// Abstract producer of a T0 value. It keeps the DataSource given at construction, which subclasses
/// read through GetSource.
/// </summary>
internal abstract class ProviderBase2<T0>
{
    private DataSource source;

    public abstract T0 Produce();

    protected ProviderBase2(DataSource source)
    {
        this.SetSource(source);
    }

    protected DataSource GetSource()
    {
        return this.source;
    }

    private void SetSource(DataSource source)
    {
        this.source = source;
    }
}
