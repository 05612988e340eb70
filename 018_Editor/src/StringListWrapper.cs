using System.Collections.Generic;

/// <summary>
/// Holds a list of names.
/// </summary>
internal sealed class StringListWrapper
{
	/// <summary>
	/// The list is kept by reference, so changes made by the caller are visible through GetNames.
	/// </summary>
	private List<string> names;

	internal StringListWrapper(List<string> names)
	{
		SetNames(names);
	}

	internal List<string> GetNames()
	{
		return names;
	}

	private void SetNames(List<string> names)
	{
		this.names = names;
	}
}
