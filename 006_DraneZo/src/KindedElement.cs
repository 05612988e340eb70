/// <summary>
/// Stores a descriptor kind at construction; IsPrimary reports whether it equals
/// DescriptorKind.exmv.
/// </summary>
internal abstract class KindedElement : ElementBase9
{
    private readonly DescriptorKind kind;

    protected KindedElement(DescriptorKind type)
    {
        this.kind = type;
    }

    public bool IsPrimary()
    {
        return this.kind == DescriptorKind.exmv;
    }
}
