/*
 * Six static dictionaries mapping string keys to int codes. None has an initializer, so each stays
 * null until some code assigns it.
 */
using System.Collections.Generic;

internal sealed class EncodingTables2
{
	internal static Dictionary<string, int> WinAnsiCodes;

	internal static Dictionary<string, int> MacRomanCodes;

	internal static Dictionary<string, int> StandardCodes;

	internal static Dictionary<string, int> SymbolCodes;

	internal static Dictionary<string, int> ZapfCodes;

	internal static Dictionary<string, int> ExpertCodes;
}
