/// <summary>
/// Gives mge objects a script element name and namespace but no script-visible properties, because
/// RegisterProperties adds nothing.
/// </summary>
internal sealed class PlaceholderBinding : ElementBinding<mge>
{
	public PlaceholderBinding(BindingContext form) : base(form)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return StringTable.zlf(-880871105);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return StringTable.zlf(-880877363);
	}

	protected override void RegisterProperties(AttributeRegistry<mge>.Builder builder)
	{
	}
}
