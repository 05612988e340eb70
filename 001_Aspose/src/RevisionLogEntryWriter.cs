/*
 * Builds record 400: 32 bytes plus two per element of lkl, holding lkk, 16 bytes of lkj, the lki
 * date, then lkl at offset 28.
 */
using System;

internal sealed class RevisionLogEntryWriter : RecordBase
{
	internal RevisionLogEntryWriter(RevisionEntry entry)
	{
		RecordType2 = 400;
		int size = 32;
		if (entry.lkl != null)
		{
			size += entry.lkl.Length * 2;
		}
		Payload = new byte[size];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes(entry.lkk), 0, Payload, offset, 4);
		offset += 4;
		Array.Copy(entry.lkj, 0, Payload, offset, 16);
		offset += 16;
		WriteDateAt(entry.lki, offset);
		offset += 8;
		WriteStringAt(entry.lkl, offset);
	}
}
