/*
 * Wraps a run of EMF+ records in an EMF tag with id 70 and version 1. When dataSize is negative,
 * write totals the sizes of the first count records; the constructors and ResetData overloads that
 * omit dataSize set it to -1. It then writes that total plus 4, a fixed 4-byte marker, and each
 * record's data in order.
 */
namespace Aspose.Cells.Internal.Rendering.Emf.Plus
{
	using Base;

	internal class EmrCommentEmfPlus:EMFTag
	{
		private EmfPlusRecord[] records;
		private int count;
		private int dataSize;

		public EmrCommentEmfPlus():this(null, 0, - 1)
		{
		}

		public EmrCommentEmfPlus(EmfPlusRecord[] records, int count):this(records, count, - 1)
		{
		}

		public EmrCommentEmfPlus(EmfPlusRecord[] records, int count, int dataSize):base(70, 1)
		{
			this.records = records;
			this.count = count;
			this.dataSize = dataSize;
		}

		public void ResetData(int count)
		{
			this.count = count;
			dataSize = - 1;
		}

		public void ResetData(int count, int dataSize)
		{
			this.count = count;
			this.dataSize = dataSize;
		}

		public void ResetData(EmfPlusRecord[] records, int count)
		{
			this.records = records;
			this.count = count;
			dataSize = - 1;
		}

		public void ResetData(EmfPlusRecord[] records, int count, int dataSize)
		{
			this.records = records;
			this.count = count;
			this.dataSize = dataSize;
		}

		public override void  write(int tagID, ByteOrderOutputStream emf)
		{
			// A count of 0, or a total of 0, makes this method write nothing.
			if (count > 0)
			{
				if (dataSize < 0)
				{
					// The computed total is stored, so later writes reuse it until a ResetData
					// call changes it.
					dataSize = 0;
					for (int i = 0; i < count; i++)
					{
						dataSize += records[i].size();
					}
				}
				if (dataSize > 0)
				{
					emf.writeDWORD((dataSize + 4));
					emf.writeDWORD(0x2B464D45);
					for (int i = 0; i < count; i++)
					{
						records[i].writeData(emf);
					}
				}
			}
		}
	}
}
