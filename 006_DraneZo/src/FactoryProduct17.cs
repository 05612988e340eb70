/// <summary>
/// Read-only resource whose value resolves to a default, to a style value of the action's parent
/// for one specific name, or to its own name when the formatted name is found in a fixed list of
/// supported names.
/// </summary>
internal sealed class FactoryProduct17 : ResourceBase
{
	private string supportedNames = StringTable5.Lookup(-844702993);

	public FactoryProduct17(string name, ActionBase3 action)
	{
		Name = name;
		Action = action;
		IsEditable = false;
		DefaultValue = StringTable5.Lookup(-844701766);
	}

	public override void Refresh(ActionBase3 action)
	{
	}

	public override void ResolveValue()
	{
		Value = DefaultValue;
		if (Name.Equals(StringTable5.Lookup(-844740205)))
		{
			Value = DocumentLoader2.GetStyleValue(Action.Parent, StringTable5.Lookup(-844703941));
			return;
		}
		if (StreamCopier.ContainsText(supportedNames, string.Format(StringTable5.Lookup(-844709192), Name), true))
		{
			Value = Name;
		}
	}
}
