internal sealed class NamedDescriptor : DescriptorBase
{
	/// <summary>
	/// The copy carries no state because the label and aliases are fixed.
	/// </summary>
	internal override IDescriptor CreateCopy()
	{
		return new NamedDescriptor();
	}

	internal static string ReadLabel()
	{
		return StringTable2.GetString(734032965);
	}

	internal override string GetLabel()
	{
		return ReadLabel();
	}

	internal override string[] GetAliases()
	{
		return new string[] { KnownNames.GetDefault() };
	}
}
