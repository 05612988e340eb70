/*
 * Declares shared static state: a nested char-lookup table and a lock object.
 */
using System.Collections.Generic;

internal sealed partial class CharTranslationCache
{
	/// <summary>
	/// Starts null; maps a char, then a string key, to a char.
	/// </summary>
	private static Dictionary<char, Dictionary<string, char>> charTable = null;

	private static object syncRoot = new object();
}
