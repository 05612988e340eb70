/*
 * Fixed-name string record with record type 123. When the code is 1, SerializeBytes writes a
 * 5-byte short form. Otherwise it writes a header of type byte, code and level.
 */
using System;
using System.Text;

sealed class RecordBlock : NamedStringRecord
{
	public RecordBlock(byte[] buffer, int dataSize)
		: base(buffer, dataSize, StringTable.GetString2(-231465750), 1073742095)
	{
	}

	public RecordBlock()
		: base(StringTable.GetString2(-231465750), 1073742095)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override byte GetRecordType()
	{
		return 123;
	}

	public override byte[] SerializeBytes()
	{
		byte[] array;
		if (GetCode() == 1)
		{
			array = new byte[5];
			array[0] = 122;
			Array.Copy(BitConverter.GetBytes(1073742043), 0, array, 1, 4);
			return array;
		}
		// GetLength() must be at least 9. Bytes after offset 8 stay zero.
		byte[] array2 = new byte[GetLength()];
		array2[0] = GetRecordType();
		Array.Copy(BitConverter.GetBytes(GetCode()), 0, array2, 1, 4);
		Array.Copy(BitConverter.GetBytes(GetLevel()), 0, array2, 5, 4);
		return array2;
	}
}
