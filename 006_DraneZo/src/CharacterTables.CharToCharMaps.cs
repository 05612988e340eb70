/*
 * Holds four shared static lookup tables that map strings or characters to characters; each stays
 * null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static partial class CharacterTables
{
	public static Dictionary<string, char> StringToCharMap;

	public static Dictionary<char, char> CharToCharMapA;

	public static Dictionary<char, char> CharToCharMapB;

	public static Dictionary<char, char> CharToCharMapC;
}
