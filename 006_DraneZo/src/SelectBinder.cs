/// <summary>
/// Exposes the Options collection of SelectElement as a single read-only binding member. A null
/// collection is returned as null, and any other is passed through ValueConverter.cill with bybm()
/// and then cilj().
/// </summary>
internal sealed class SelectBinder : BindingBase<SelectElement>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string LocalName() { return StringTable.xmn(-74625084); }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() { return StringTable.xmn(-74625644); }

    protected override void RegisterProperties(BindingContext<SelectElement>.PropertyBuilder desc)
    {
        desc.fazh(StringTable.xmn(-74625054), ValueKind.Read, element =>
           {
               var val = element.Options;
               return val != null ? ValueConverter.cill(val, bybm()).cilj() : null;
           }, null);
    }
}
