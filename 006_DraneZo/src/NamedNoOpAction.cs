/*
 * A declaration that only records its name and owner and sets faox; Apply and Begin do nothing.
 */
#nullable enable
internal sealed class NamedNoOpAction : DeclarationBase
{
    public override void Apply(OwnerNode owner)
    {
    }

    public override void Begin()
    {
    }

    public NamedNoOpAction(string name, OwnerNode owner)
    {
        faou = name;
        faos = owner;
        faox = true;
    }
}
