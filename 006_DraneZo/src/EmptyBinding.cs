/// <summary>
/// Binds dra under an element name and namespace taken from StringTable but registers no
/// properties, because DefineMappings leaves the builder untouched. Its namespace key is not shared
/// with the other bindings shown.
/// </summary>
internal sealed class EmptyBinding : BindingBase<dra>
{
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return StringTable.xmn(-74638442);
    }

	#pragma warning restore 109
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace()
    {
        return StringTable.xmn(-74615675);
    }
	#pragma warning restore 109

	#pragma warning disable 1591
    protected override void DefineMappings(BindingContext<dra>.PropertyBuilder builder)
    {
    }
	#pragma warning restore 1591
}
