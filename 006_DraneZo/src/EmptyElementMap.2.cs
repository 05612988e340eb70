/// <summary>
/// Gives EmptyElement a primary and a secondary script name from StringTable.zlf. It registers no
/// members and leaves the builder untouched, so script gets no properties or methods from it.
/// </summary>
internal sealed class EmptyElementMap : ElementBinding<EmptyElement>
{
    public EmptyElementMap(BindingContext context)
        : base(context)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string PrimaryName()
    {
        return StringTable.zlf(-880882803);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string SecondaryName()
    {
        return StringTable.zlf(-880884631);
    }

    protected override void RegisterMembers(AttributeRegistry<EmptyElement>.Builder builder)
    {

    }
}
