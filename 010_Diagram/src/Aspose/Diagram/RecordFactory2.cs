/*
 * Abstract base for record factories. Subclasses read a record from a chunk buffer at an offset,
 * optionally for a given shape. They also write a row, report which type numbers they support, and
 * create new rows.
 */
namespace Aspose.Diagram
{
	internal abstract class RecordFactory2
	{
		[ConditionalWrite(true)]
		public abstract RecordBase ReadRecord(byte[] chunkData, int offset);

		[ConditionalWrite(true)]
		public abstract RecordBase ReadRecordForShape(byte[] chunkData, int offset, Shape pshape);

		public abstract void WriteRecord(ConversionContext row);

		public abstract bool IsSupported(int type);

		public abstract ConversionContext CreateRecord();

		protected RecordFactory2()
		{
		}
	}
}
