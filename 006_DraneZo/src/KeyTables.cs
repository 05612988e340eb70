/*
 * Six static string-to-integer maps shared across the process; each stays null until something
 * assigns it.
 */
using System.Collections.Generic;

internal sealed class KeyTables {
	internal static Dictionary<string, int> KeyMap1;
	internal static Dictionary<string, int> KeyMap2;
	internal static Dictionary<string, int> KeyMap3;
	internal static Dictionary<string, int> KeyMap4;
	internal static Dictionary<string, int> KeyMap5;
	internal static Dictionary<string, int> KeyMap6;
}
