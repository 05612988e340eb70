/*
 * Turns a GrowableList's exported buffer and item count into a NodeList.
 */
using System.Runtime.CompilerServices;
using System.Security;

internal static class SegmentHelpers
{
	internal static NodeList<T> ReadSegment<T>(ref GrowableList<T> list) where T : Expression4
	{
		T[] items;
		int count;
		list.ExportBuffer(out items, out count);
		return new NodeList<T>(items, count);
	}
}
