/*
 * One static string-to-integer map, shared process-wide, null until assigned.
 */
using System.Collections.Generic;

internal sealed class IdTable {
	internal static Dictionary<string, int> IdMap;
}
