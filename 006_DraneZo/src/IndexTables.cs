/*
 * Eleven static string-to-integer maps shared process-wide, each null until assigned.
 */
using System.Collections.Generic;

/// <summary>
/// Lookups on a map that was never assigned throw NullReferenceException, and a missing key throws
/// KeyNotFoundException.
/// </summary>
internal sealed class IndexTables {
	internal static Dictionary<string, int> IndexMap1;
	internal static Dictionary<string, int> IndexMap2;
	internal static Dictionary<string, int> IndexMap3;
	internal static Dictionary<string, int> IndexMap4;
	internal static Dictionary<string, int> IndexMap5;
	internal static Dictionary<string, int> IndexMap6;
	internal static Dictionary<string, int> IndexMap7;
	internal static Dictionary<string, int> IndexMap8;
	internal static Dictionary<string, int> IndexMap9;
	internal static Dictionary<string, int> IndexMap10;
	internal static Dictionary<string, int> IndexMap11;
}
