/*
 * A declaration that records its name and owner; Begin copies the stored name from faou into faov.
 */
#nullable enable
internal sealed class NamedStateAction : DeclarationBase
{
    public override void Apply(OwnerNode owner)
    {
    }

    public override void Begin()
    {
        faov = faou;
    }

    public NamedStateAction(string name, OwnerNode owner)
    {
        faou = name;
        faos = owner;
        faox = true;
    }
}
