/// <summary>
/// Exposes a field's choice options, stored in Entries under one resource key, as FieldOption
/// objects. When that key is absent, Count is zero and name lookup returns null.
/// </summary>
internal sealed class FieldOptionCollection : FieldCollectionBase
{
	internal FieldOptionCollection(FormHost host, DraneZo.Forms.Field field) : base(host, field)
	{
	}

	public override int Count
	{
		get
		{
			if (Entries.ContainsKey(ResourceKeys.Get(49334161)))
			{
				return Entries[ResourceKeys.Get(49334161)].ToOptionList().Count;
			}
			return 0;
		}
	}

	public override FieldOption GetOption(int index)
	{
		return new ChoiceItem(Entries, index, Owner);
	}

	public override FieldOption GetOption(string name)
	{
		return FindOption(name);
	}

	private FieldOption FindOption(string name)
	{
		FieldOption result = null;
		if (!Entries.ContainsKey(ResourceKeys.Get(49334161)))
		{
			return result;
		}
		OptionList options = Entries[ResourceKeys.Get(49334161)].ToOptionList();
		// Positions run from 1 to Count. Values are checked at every position before any display
		// text, so a value match wins over an earlier text match.
		for (int i = 1; i <= options.Count; i++)
		{
			if (ChoiceItem.GetValue(Entries, i) == name)
			{
				result = new ChoiceItem(Entries, i, Owner);
				return result;
			}
		}
		for (int i = 1; i <= options.Count; i++)
		{
			if (ChoiceItem.GetText(Entries, i) == name)
			{
				result = new ChoiceItem(Entries, i, Owner);
				return result;
			}
		}
		return result;
	}
}
