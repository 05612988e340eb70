/*
 * Represents a start-to-end range of another enumerable, and hands enumeration back to the source,
 * which builds the enumerator for that range.
 */
using System.Collections;
using System.Reflection;

internal abstract partial class EnumerableBase : IEnumerable
{
	[DefaultMember("Item")]
	private sealed partial class SliceEnumerable : EnumerableBase
	{
		internal SliceEnumerable(EnumerableBase source, int start, int end)
		{
			this.source = source;
			this.start = start;
			this.end = end;
		}

		public override IEnumerator GetEnumerator()
		{
			return source.CreateEnumerator(start, end);
		}
	}
}
