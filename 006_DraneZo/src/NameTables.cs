/*
 * Two static string-to-integer maps, shared process-wide and null until assigned.
 */
using System.Collections.Generic;

internal sealed class NameTables {
	internal static Dictionary<string, int> NameMap4;
	internal static Dictionary<string, int> NameMap5;
}
