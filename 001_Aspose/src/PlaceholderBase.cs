/// <summary>
/// Abstract bindable base; subclasses implement Bind(PairBase), while Bind(BindingContext) always
/// returns null.
/// </summary>
internal abstract class PlaceholderBase : IBindable
{
    public abstract void Bind(PairBase pair);

    protected PlaceholderBase()
    {

    }

    public ISourceAdapter Bind(BindingContext context)
    {
        return null;
    }
}
