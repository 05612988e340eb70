/*
 * Three static string-to-integer maps shared process-wide, null until assigned.
 */
using System.Collections.Generic;

internal sealed class NameCodeTables {
	internal static Dictionary<string, int> NameMap1;
	internal static Dictionary<string, int> NameMap2;
	internal static Dictionary<string, int> NameMap3;
}
