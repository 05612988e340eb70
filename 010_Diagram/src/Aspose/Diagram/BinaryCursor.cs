/*
 * Reads one counted block from a BinaryFieldReader in this order: an unsigned count, a short
 * record type, count + 1 ints read with that type, and then a byte payload whose length is the
 * last of those ints minus one.
 */
namespace Aspose.Diagram
{
	internal sealed class BinaryCursor
	{
		private readonly int[] offsets;
		private readonly byte[] data;
		private readonly int count;
		private readonly BinaryFieldReader reader;
		private readonly short recordType;

		internal BinaryCursor(BinaryFieldReader reader)
		{
			this.reader = reader;
			this.count = reader.ReadUShort();
			this.recordType = reader.ReadShortValue();
			this.offsets = reader.ReadIntArray(this.recordType, this.count + 1);
			this.data = reader.GetReader().ReadBytes(this.offsets[this.count] - 1);
		}

		internal byte[] GetData()
		{
			return this.data;
		}
	}
}
