internal sealed class ShadowRootModeBinding : BindingBase<Aspose.Html.Dom.ShadowRootMode>
{
	public override string zzf()
	{
		return StringTable.xmn(-74641783);
	}

	/// <summary>
	/// No properties are registered for this type.
	/// </summary>
	protected override void aamc(BindingContext<Aspose.Html.Dom.ShadowRootMode>.PropertyBuilder builder)
	{
	}
}
