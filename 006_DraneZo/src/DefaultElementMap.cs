/// <summary>
/// Binds DefaultElement into script under a primary and a secondary name from StringTable.zlf.
/// RegisterMembers adds nothing to the builder, so this map contributes no script properties or
/// methods of its own.
/// </summary>
internal sealed class DefaultElementMap : ElementBinding<DefaultElement>
{
    public DefaultElementMap(BindingContext context)
        : base(context)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string PrimaryName()
    {
        return StringTable.zlf(-880876969);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string SecondaryName()
    {
        return StringTable.zlf(-880874744);
    }

    protected override void RegisterMembers(AttributeRegistry<DefaultElement>.Builder builder)
    {

    }
}
