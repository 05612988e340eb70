/// <summary>
/// Binds vrs with a StringTable element name and namespace. DefineMappings adds nothing, so the
/// binding carries no readable or writable properties of its own.
/// </summary>
internal sealed class NullBinding : BindingBase<vrs>
{
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return StringTable.xmn(-74617256);
    }

	#pragma warning restore 109
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace()
    {
        return StringTable.xmn(-74615118);
    }
	#pragma warning restore 109

	#pragma warning disable 1591
    protected override void DefineMappings(BindingContext<vrs>.PropertyBuilder builder)
    {
    }
	#pragma warning restore 1591
}
