/*
 * Builds record 359 from a link's sheet names, writing a four-byte count followed by each name.
 */
using System;

internal sealed class StringTableRecord : RecordBase
{
	internal StringTableRecord(ExternalLink link)
	{
		recordType = 359;
		int index;
		int count = link.GetSheetNames().Length;
		int size = 4;
		for (index = 0; index < count; index++)
		{
			// Each name reserves two bytes per character plus four, for example 12 bytes for a
			// four-character name.
			size += (link.GetSheetNames()[index].Length * 2) + 4;
		}
		data = new byte[size];

		Array.Copy(BitConverter.GetBytes(count), 0, data, 0, 4);
        int offset = 4;
        for (index = 0; index < count; index++)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(data, offset, link.GetSheetNames()[index]);
		}
	}
}
