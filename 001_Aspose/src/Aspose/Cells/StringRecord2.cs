/*
 * Sets syh to 44. WriteNameRecord sizes syg at 6 bytes plus 2 per character (10 for a
 * two-character name), writes index as two bytes, then writes the name from offset 2.
 */
namespace Aspose.Cells;

internal sealed class StringRecord2 : RecordBase
{
	internal StringRecord2()
	{
		syh = 44;
	}

	internal void WriteNameRecord(int index, string name)
	{
		int length = 6 + 2 * name.Length;
		syg = new byte[length];
		System.Array.Copy((System.Array)System.BitConverter.GetBytes((ushort)index), 0, (System.Array)syg, 0, 2);
		int offset = 2;
		offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, name);
	}
}
