/*
 * Parses a header from the base entry's buffer. It reads five big-endian 32-bit fields starting at
 * byte 4, then takes the bytes from DataOffset to the end of the buffer as Data. When flag value 2
 * is set and the key lies inside the buffer, it XORs the start of Data with that repeating key.
 * Finally it sets ContentType from Data's first four bytes.
 */
using System.Text;

internal sealed class ArchiveHeader2 : ArchiveEntryBase
{
	internal uint Version;

	internal uint Flags;

	internal uint DataOffset;

	internal uint KeyLength;

	internal uint KeyOffset;

	internal byte[] Data;

	internal string ContentType;

	internal ArchiveHeader2(ArchiveEntryBase entry)
		: base(entry)
	{
		Version = BinaryHelper2.ReadUInt32BE(buff, 4);
		Flags = BinaryHelper2.ReadUInt32BE(buff, 8);
		DataOffset = BinaryHelper2.ReadUInt32BE(buff, 12);
		KeyLength = BinaryHelper2.ReadUInt32BE(buff, 16);
		KeyOffset = BinaryHelper2.ReadUInt32BE(buff, 20);
		// A DataOffset past the end of the buffer yields empty Data rather than failing.
		Data = (DataOffset <= (uint)buff.Length) ? BinaryHelper2.SliceBytes(buff, DataOffset, (uint)(buff.Length - (int)DataOffset)) : new byte[0];
		// The key must sit wholly inside the buffer. Only the first 1040 bytes of Data, or fewer
		// if Data is shorter, are XORed, with the key index wrapping at key.Length.
		if ((2u & Flags) > 0 && KeyLength > 0 && KeyOffset <= (uint)buff.Length && KeyLength <= (uint)buff.Length - KeyOffset)
		{
			byte[] key = BinaryHelper2.SliceBytes(buff, KeyOffset, KeyLength);
			for (int i = 0; i < 1040 && i < Data.Length; i++)
			{
				Data[i] = (byte)(Data[i] ^ key[i % key.Length]);
			}
		}
		// With fewer than four bytes of Data there is no signature to compare.
		string @string = (Data.Length >= 4) ? Encoding.ASCII.GetString(Data, 0, 4) : null;
		if (!(@string == StringTable.Get(-301275533)))
		{
			// Three signatures share one content type, a fourth maps to another, and anything else
			// leaves ContentType null.
			if (@string == StringTable.Get(-301299773) || @string == StringTable.Get(-301353507) || @string == StringTable.Get(-301275544))
			{
				ContentType = StringTable.Get(-301248956);
			}
			else
			{
				ContentType = null;
			}
		}
		else
		{
			ContentType = StringTable.Get(-301248591);
		}
	}
}
