/// <summary>
/// Binds EmptyElement2 to a mapped name and prefix from StringTable but registers no properties.
/// Script sees the type with only what the ElementBinding base supplies.
/// </summary>
internal sealed class EmptyMapper : ElementBinding<EmptyElement2>
{
    // Constructors
    public EmptyMapper(BindingContext context)
        : base(context)
    {
    }

    // Methods

    public override string MappedName()
    {
        return StringTable.zlf(-880871034);
    }

    public override string Prefix()
    {
        return StringTable.zlf(-880875790);
    }

    protected override void RegisterProperties(AttributeRegistry<EmptyElement2>.Builder builder)
    {
    }
}
