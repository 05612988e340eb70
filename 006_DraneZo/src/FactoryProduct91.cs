/// <summary>
/// Resolves a style value that is inherited and not important. The computed value starts as the
/// initial value. One keyword copies the matching style value from the owner's parent, and any
/// other specified value is kept only if it appears within the allowed-values list when wrapped in
/// delimiters.
/// </summary>
internal sealed class FactoryProduct91 : ResourceBase
{
	private string _allowedValues = StringTable5.Lookup(-844683380);

	public FactoryProduct91(string value, ActionBase3 owner)
	{
		SpecifiedValue = value;
		Owner = owner;
		InitialValue = StringTable5.Lookup(-844740210);
		Inherited = true;
		Important = false;
	}

	public override void Resolve()
	{
		ComputedValue = InitialValue;
		if (SpecifiedValue.Equals(StringTable5.Lookup(-844740205)))
		{
			ComputedValue = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844729787));
			return;
		}
		if (StreamCopier.Contains(_allowedValues, StringTable5.Lookup(-844753871) + SpecifiedValue + StringTable5.Lookup(-844753871), true))
		{
			ComputedValue = SpecifiedValue;
		}
	}

	public override void Bind(ActionBase3 owner)
	{
	}
}
