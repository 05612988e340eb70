/*
 * Serializes a name list as a record with syh 1098: a 4-byte item count, then the name and each
 * item.
 */
using System;
using System.Text;

sealed class StringListPacket : RecordBase
{
	internal StringListPacket(NameList list)
	{
		this.syh = 1098;
		// Buffer size: 4 bytes for the count, then 4 bytes plus 2 per character for each string.
		int size = 8 + list.Name.Length * 2;
		foreach (string item in list.Items)
		{
			size += 4 + item.Length * 2;
		}

		// 写入
		this.syg = new byte[size];
		int offset = 0;

		Array.Copy(BitConverter.GetBytes(list.Items.Count), 0, syg, offset, 4);
		offset += 4;
		offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, list.Name);

		foreach (string item in list.Items)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, item);
		}
	}
}
