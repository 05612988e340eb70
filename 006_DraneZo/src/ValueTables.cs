/*
 * Six static string-to-integer maps, shared process-wide and null until assigned, with no instance
 * state.
 */
using System.Collections.Generic;

internal sealed class ValueTables {
	internal static Dictionary<string, int> ValueMap1;
	internal static Dictionary<string, int> ValueMap2;
	internal static Dictionary<string, int> ValueMap3;
	internal static Dictionary<string, int> ValueMap4;
	internal static Dictionary<string, int> ValueMap5;
	internal static Dictionary<string, int> ValueMap6;
}
