/*
 * Serializes a scenario input cell into a type 504 record. Row and column take 4 bytes each, 8
 * bytes are left zero, the flags take 2 bytes at offset 16, and the text follows from offset 18.
 * The buffer is 22 bytes plus 2 per character, so "ab" gives 26.
 */
using System;
using Aspose.Cells;

internal sealed class ScenarioInputRecord : RecordBase
{
	internal ScenarioInputRecord(ScenarioInputCell cell)
	{
		RecordType = 504;
		int num = 22 + ((cell.ValueText == null) ? 0 : (cell.ValueText.Length * 2));
		Data = new byte[num];
		int num2 = 0;
		Array.Copy(BitConverter.GetBytes(cell.RowIndex), 0, Data, num2, 4);
		num2 += 4;
		Array.Copy(BitConverter.GetBytes(cell.ColumnIndex), 0, Data, num2, 4);
		num2 += 4;
		num2 += 8;
		Array.Copy(BitConverter.GetBytes(cell.Flags), 0, Data, num2, 2);
		num2 += 2;
		num2 = BinaryRecordCodec.WriteEmptyableString(Data, num2, cell.ValueText);
	}
}
