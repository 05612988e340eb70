/// <summary>
/// Binds dbj with a StringTable element name and the same namespace key that AlignBinding and
/// BodyBinding use. Its empty DefineMappings gives it no properties.
/// </summary>
internal sealed class PlainBinding : BindingBase<dbj>
{
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementName()
    {
        return StringTable.xmn(-74613576);
    }

	#pragma warning restore 109
	#pragma warning disable 109
	[global::System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace()
    {
        return StringTable.xmn(-74625644);
    }

	#pragma warning restore 109
	#pragma warning disable 1591
    protected override void DefineMappings(BindingContext<dbj>.PropertyBuilder builder)
    {
    }
	#pragma warning restore 1591
}
