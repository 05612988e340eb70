internal sealed class Label : ConfigNode2
{
	internal override ConfigNode2 CloneTyped()
	{
		return new Label();
	}

	/// <summary>
	/// The text comes from a fixed string-table entry, so clones need no state.
	/// </summary>
	internal static string GetLabelText()
	{
		return StringTable5.Lookup(-844422397);
	}

	internal override string GetText()
	{
		return GetLabelText();
	}
}
