using System.Collections.Generic;

/// <summary>
/// Describes a fixed set of known tag names
/// </summary>
internal static class KnownKeys
{
	/// <summary>
	/// The known tag names.
	/// </summary>
	private static readonly Dictionary<string, string> knownKeys = CreateKnownKeys();

	/// <summary>
	/// Determines whether the specified tag name is known
	/// </summary>
	/// <param name="tagName">The tag name</param>
	/// <returns>
	///   <c>true</c> if the specified tag name is known; otherwise, <c>false</c>
	/// </returns>
	/// <exception cref="System.ArgumentNullException"></exception>
	public static bool IsKnownKey(string? tagName)
	{
		// Null and empty names both throw ArgumentNullException rather than returning false.
		// Otherwise the lookup ignores case by ordinal rules, independent of culture, so any
		// casing of a listed name counts as known.
		return string.IsNullOrEmpty(tagName) ? throw new System.ArgumentNullException(StringTable.GetTagName(-510155082)) : knownKeys.ContainsKey(tagName);
	}

	/// <summary>
	/// Builds the known tag names.
	/// </summary>
	/// <returns>
	/// The initialized <see cref="Dictionary{String, String}"/>
	/// </returns>
	private static Dictionary<string, string> CreateKnownKeys()
	{
		// case-insensitive comparer
		return new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
		{
			{ StringTable.GetTagName(-510150487), StringTable.GetTagName(-510286358) },
			{ StringTable.GetTagName(-510145751), StringTable.GetTagName(-510286358) }
		};
	}
}
