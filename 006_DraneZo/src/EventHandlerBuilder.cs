/// <summary>
/// Binds one script method that takes a transform argument and applies it to the element.
/// </summary>
internal sealed class EventHandlerBuilder : BindingBase<twi>
{
    public override string ElementName()
    {
        return StringTable.xmn(-74622620);
    }

    protected override void DefineAttributes(BindingContext<twi>.PropertyBuilder builder)
    {
        builder.fazg(StringTable.xmn(-74622840), new System.Action<twi, BindingValue[]>(this.ApplyTransform));
    }

    private void ApplyTransform(twi element, BindingValue[] arguments)
    {
        // The first argument must unwrap to a transform; a missing argument or another type
        // throws.
        PathTransform transform = (PathTransform)arguments[0].abcg();
        element.afyb(transform);
    }
}
