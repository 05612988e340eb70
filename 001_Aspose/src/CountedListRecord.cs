/*
 * Packs record 339: a four-byte aweq count, then the bvas() string, in a buffer of eight bytes
 * plus two per character.
 */
using System;

internal sealed class CountedListRecord : RecordBase
{
	public CountedListRecord(ValidationRecord2 record)
	{
		base.syh = 339;
		byte[] buffer = new byte[8 + record.bvas().Length * 2];
		Array.Copy(BitConverter.GetBytes(record.aweq.Count), 0, buffer, 0, 4);
		BinaryRecordCodec.WriteEmptyableString(buffer, 4, record.bvas());
		base.syg = buffer;
	}
}
