/*
 * A fixed token whose text comes from StringTable. It serializes to a GetLength()-byte buffer in
 * which only the first two bytes are set.
 */
namespace Aspose.Diagram
{
	internal sealed class EncodedTextToken : RecordBase
	{
		public EncodedTextToken()
			: base(2)
		{}

		public override string FormatText(params string[] args)
		{
			return StringTable.GetString2(-231453494);
		}

		public override byte[] SerializeBytes()
		{
			byte[] bytes = new byte[GetLength()];
			bytes[0] = 0x61;
			bytes[1] = 0x01;
			return bytes;
		}
	}
}
