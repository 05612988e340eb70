/// <summary>
/// A NamedSource whose name is one fixed table string and whose flag property always returns true.
/// Its ToString passes that same string through gvlb.
/// </summary>
internal sealed class NamedPlaceholder : NamedSource
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string __n4da97ac3d74467b829b121ac()
    {
        return StringTable2.ezih(937168300);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool __n52d8fdaefb9097e7bca1118b()
    {
        return true;
    }

    public override string ToString()
    {
        return this.gvlb(StringTable2.ezih(937168300));
    }
}
