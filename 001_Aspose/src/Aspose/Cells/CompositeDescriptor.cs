/*
 * Comparable entry built from an ordered array of child entries, whose total encoded size is
 * computed once in the constructor and reused for comparison, writing and length.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class CompositeDescriptor : ComparableEntry
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly ComparableEntry[] entries;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly int contentLength;

		internal CompositeDescriptor(int primaryKey, int secondaryKey, ComparableEntry[] entries) : base(primaryKey, secondaryKey)
		{
			this.entries = entries;
			IAppendable[] items = entries;
			// The array is stored as given and not copied, so changing it later would make the
			// cached length stale.
			contentLength = ArrayConverter.awmw(items);
		}

		protected internal override int CompareDetail(ComparableEntry other)
		{
			// Comparing against any other entry type throws rather than ordering across types.
			CompositeDescriptor descriptor = other as CompositeDescriptor;
			if (descriptor == null)
			{
				throw new InvalidOperationException();
			}
			if (contentLength != descriptor.contentLength)
			{
				// Size decides first: for cached lengths 12 and 8 the result is 4, before any
				// child is compared.
				return contentLength - descriptor.contentLength;
			}
			for (int count = Math.Min(entries.Length, descriptor.entries.Length), i = 0; i < count; i++)
			{
				int result = entries[i].CompareTo(descriptor.entries[i]);
				if (result != 0)
				{
					return result;
				}
			}
			// When all shared positions are equal, the entry with fewer children sorts first.
			return entries.Length - descriptor.entries.Length;
		}

		public override void Append(ArrayConverter writer)
		{
			// Bit 32 is ORed into the primary key in the header, followed by the cached content
			// length and then the children.
			writer.awmt(32 | PrimaryKey, SecondaryKey);
			writer.awmt(contentLength);
			ArrayConverter target = writer;
			IAppendable[] items = entries;
			target.awmt(items);
		}

		public override int Length()
		{
			// Length depends only on the secondary key and the cached content length, so it never
			// re-walks the children.
			return ArrayConverter.awmw(SecondaryKey, contentLength);
		}
	}
}
