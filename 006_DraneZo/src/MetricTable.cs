/*
 * A single static string-to-integer map, shared process-wide, null until assigned.
 */
using System.Collections.Generic;

internal sealed class MetricTable {
	internal static Dictionary<string, int> MetricMap;
}
