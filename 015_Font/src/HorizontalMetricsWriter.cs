/// <summary>
/// Writes one zero byte, then the primary words for segment indices 1 through count−1, big-endian.
/// Index 0 is skipped, so a segment count of 3 writes words 1 and 2.
/// </summary>
internal sealed class HorizontalMetricsWriter : FontObject
{
private WordTable words;

		private SegmentBuffer segments;

		private BinaryStreamWriter writer;

		public HorizontalMetricsWriter(SegmentBuffer segmentBuffer, WordTable wordTable, BinaryStreamWriter streamWriter)
		{
			words = wordTable;
			segments = segmentBuffer;
			writer = streamWriter;
		}

		public void WriteMetrics()
		{
			writer.WriteOctet(0);
			int num = segments.GetSegmentCount();
			for (int i = 1; i < num; i++)
			{
				writer.WriteUInt16Big(words.GetPrimaryWords()[i]);
			}
		}
}
