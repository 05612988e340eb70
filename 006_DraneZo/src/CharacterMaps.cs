/*
 * Holds four shared static lookup tables, each null until code assigns it.
 */
using System.Collections.Generic;

internal static partial class CharacterMaps
{

	/// <summary>
	/// Keyed by whole strings, unlike the three char-to-char maps below.
	/// </summary>
	public  static Dictionary<string, char> TokenCharMap;

	
	public  static Dictionary<char, char> PrimaryCharMap;

	
	public  static Dictionary<char, char> SecondaryCharMap;

	
	public  static Dictionary<char, char> TertiaryCharMap;
}
