/// <summary>
/// Abstract factory for ValueResult, with a shared DefaultValueProvider exposed as Default.
/// </summary>
internal abstract class ValueProvider
{
    public static readonly ValueProvider Default = new DefaultValueProvider();

    public abstract ValueResult Create();

    public abstract ValueResult Create(string p0);
}
