/*
 * Reads a stream of parsed records into a ParseContext and computes a fixed size value once,
 * caching it.
 */
namespace Aspose.Cells
{
    internal sealed class WorkbookBlockReader
    {
		internal int Mark;
		private int cachedCount = -1;
		internal WorkbookBlockReader(ParseContext element) : base()
		{
		}
        internal WorkbookBlockReader()
        {
        }
		internal static void ReadRecords(RecordReader4 bifCache, ParseContext element)
		{
			while (true)
			{
				// Kind 0 ends the loop; kinds 3 and 4 are stored in element keyed by acli and
				// Ordinal; kind 2 is parsed and dropped; any other kind's payload goes to bqyq.
				ParseToken nextBifRecord = bifCache.bqyr();
				int kind = nextBifRecord.Kind;
				switch (kind)
				{
				case 0:
					return;
				case 2:
					ProtoRecord2 stash0 = new ProtoRecord2();
					stash0.MergeFrom(bifCache);
					continue;
				case 3:
					ProtoRecord stash1 = ProtoRecord.ParseFrom(bifCache);
					element.asnj.Add(stash1.acli, stash1);
					continue;
				case 4:
					MessageRecord2 stash2 = MessageRecord2.Read(bifCache);
					element.asnk.Add(stash2.Ordinal, stash2);
					continue;
				}
				bifCache.bqyq(nextBifRecord.Payload);
			}
		}
		internal void ApplyBlock(BlockVisitor ox)
		{
		}
		/// <summary>
		/// A cachedCount of -1 means not yet computed; ComputeCount stores its result there so
		/// later calls reuse it.
		/// </summary>
		public int GetCount()
		{
			int result = this.cachedCount;
			int result2;
			if (result != -1)
			{
				result2 = result;
			}
			else
			{
				result2 = this.ComputeCount();
			}
			return result2;
		}
		private int ComputeCount()
		{
			int result = this.cachedCount;
			int result2;
			if (result != -1)
			{
				result2 = result;
			}
			else
			{
				result = 0;
				long nsize = 905220L;
				// The total is bgts(1, 905220) plus the serialized size of a newly constructed
				// ProtoRecord2.
				result += NumberCodec.bgts(1, nsize);
				ProtoRecord2 stash = new ProtoRecord2();
				result += stash.ComputeSerializedSize();
				this.cachedCount = result;
				result2 = result;
			}
			return result2;
		}
	}
}
