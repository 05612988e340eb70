/*
 * Shared static lookup tables: one maps strings to single characters, and three map characters to
 * characters.
 */
using System.Collections.Generic;

internal static partial class CharMaps
{
	public static Dictionary<string, char> StringCharLookup;

	/// <summary>
	/// Each substitution table maps a source character to its replacement character.
	/// </summary>
	public static Dictionary<char, char> CharSubstitutionPrimary;

	public static Dictionary<char, char> CharSubstitutionSecondary;

	public static Dictionary<char, char> CharSubstitutionTertiary;
}
