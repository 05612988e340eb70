/*
 * A single static string-to-integer map, null until some code assigns it.
 */
using System.Collections.Generic;

internal sealed class ObjectTable {
	internal static Dictionary<string, int> ObjectMap;
}
