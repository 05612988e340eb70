/// <summary>
/// Represents a DOM object.
/// </summary>
internal sealed class EmptyAdapter : ElementBinding<PlainElement>
{
	/// <summary>
	/// Only the context is passed on; this binding adds no state of its own.
	/// </summary>
	public EmptyAdapter(BindingContext context)
		: base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880876998);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable.Get(-880875790);
	}

	/// <summary>
	/// Registers no members, so the binding contributes only its Key and Label.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<PlainElement>.Builder builder)
	{
	}
}
