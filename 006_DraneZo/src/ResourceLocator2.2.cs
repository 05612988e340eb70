/// <summary>
/// Inherited resource whose value resolves from its key. One special key reads a style value from
/// the owner's parent.
/// </summary>
internal sealed class ResourceLocator2 : ResourceBase
{
	private string knownNames = StringTable5.Lookup(-844674973);

	public ResourceLocator2(string name, ActionBase3 owner)
	{
		Key = name;
		Owner = owner;
		IsInherited = true;
		InitialValue = StringTable5.Lookup(-844740210);
	}

	public override void Attach(ActionBase3 owner)
	{
	}

	public override void Resolve()
	{
		Value = InitialValue;
		if (Key.Equals(StringTable5.Lookup(-844740205)))
		{
			Value = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844675584));
			return;
		}
		// Otherwise the key becomes the value only if it appears, wrapped in delimiters, in the
		// known-names list. If not, InitialValue stays.
		if (StreamCopier.ContainsText(knownNames, StringTable5.Lookup(-844753871) + Key + StringTable5.Lookup(-844753871), true))
		{
			Value = Key;
		}
	}
}
