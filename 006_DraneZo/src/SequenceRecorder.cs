/*
 * Reads segments from the context into the shared aidb tables, from the last slot back to the
 * first, and always returns true.
 */
using System;

[Serializable]
internal sealed class SequenceRecorder : ByteReaderBase
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580668821);
	}

	public override bool Process(ExecutionContext context)
	{
		int index = 0;
		while (index < ByteReaderBase.aidb.fypc.Length)
		{
			TextSegment2 segment = context.PeekAbei();
			if (segment.Size() > ByteReaderBase.aidb.fyoz)
			{
				ByteReaderBase.aidb.fyoz = segment.Size();
			}
			int num = segment.Size();
			int num2 = ByteReaderBase.ReadLength(segment);
			segment = context.PeekAbei();
			int num3 = ByteReaderBase.ReadLength(segment);
			// Each pass fills slot Length - 1 - index, so with length 3 the first pass writes slot
			// 2; fypd and fype must be at least as long as fypc.
			ByteReaderBase.aidb.fypc[ByteReaderBase.aidb.fypc.Length - 1 - index] = num3;
			ByteReaderBase.aidb.fypd[ByteReaderBase.aidb.fypc.Length - 1 - index] = num2;
			ByteReaderBase.aidb.fype[ByteReaderBase.aidb.fypc.Length - 1 - index] = num;
			index++;
		}
		return true;
	}
}
