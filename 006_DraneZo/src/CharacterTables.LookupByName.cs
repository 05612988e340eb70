/*
 * Holds shared static dictionaries: one maps strings to characters, three map characters to
 * characters.
 */
using System.Collections.Generic;

internal static partial class CharacterTables
{
	public static Dictionary<string, char> LookupByName;

	public static Dictionary<char, char> CharMap;

	public static Dictionary<char, char> ReverseCharMap;

	public static Dictionary<char, char> AlternateCharMap;
}
