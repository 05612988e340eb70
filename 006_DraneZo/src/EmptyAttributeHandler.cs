/// <summary>
/// Registers an EmptyAttribute binding that reports only its type and base type names and adds no
/// properties or methods.
/// </summary>
internal sealed class EmptyAttributeHandler : BindingBase<EmptyAttribute>
{
    public override string GetTypeName()
    {
        return StringTable.Get(-74626449);
    }

    public override string GetBaseTypeName()
    {
        return StringTable.Get(-74625644);
    }

    protected override void RegisterElementProperties(BindingContext<EmptyAttribute>.PropertyBuilder builder)
    {
    }
}
