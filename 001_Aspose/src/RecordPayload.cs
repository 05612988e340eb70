/*
 * Builds a type-2108 record with the Id at offset 4 and the name from offset 8; a 3-character name
 * gives 12 + 6 = 18 bytes.
 */
using System;

internal sealed class RecordPayload : RecordBase
{
	internal RecordPayload(IdNamePair pair)
	{
		RecordType = 2108;
		byte[] idBytes = BitConverter.GetBytes(pair.Id);
		int size = 12 + pair.Name.Length * 2;
		Data = new byte[size];
		Buffer.BlockCopy(idBytes, 0, Data, 4, 4);
		BinaryRecordCodec.WriteEmptyableString(Data, 8, pair.Name);
	}
}
