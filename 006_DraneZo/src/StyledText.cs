internal sealed partial class StyledText
	: StatusEventArgs
{
	/// <summary>
	/// Only this factory sets a status and a package entry, after building a Parameterized
	/// instance.
	/// </summary>
	internal static StyledText CreateWithParameters(string text, PackageEntry entry, int status)
	{
		StyledText result = new StyledText(text, StyleKind4.Parameterized);
		result.SetStatus(status);
		result.SetContext(entry);
		return result;
	}

	/// <summary>
	/// The two plain factories differ only in style, Default here and Alternate below.
	/// </summary>
	internal static StyledText Create(string text)
	{
		return new StyledText(text, StyleKind4.Default);
	}

	internal static StyledText CreateAlternate(string text)
	{
		return new StyledText(text, StyleKind4.Alternate);
	}
}
