/*
 * Builds or checks an ELS_NET record payload and passes it to the EncodedBlock base. The payload
 * has an 8-byte header: byte 0 holds a flag in bit 0x80, bytes 1 to 3 are zero, bytes 4-5 and 6-7
 * hold the two big-endian lengths, and the two encoded strings follow. The accessors read the
 * lengths from the header again on every call, so they depend on the payload from GetPayload
 * keeping this layout.
 */
using System;
using System.IO;

internal sealed class ContentPayload : EncodedBlock
{
	public ContentPayload(bool baseFlag, bool extraFlag, byte[] payload)
		: base(RecordType.ELS_NET, baseFlag, extraFlag, ValidatePayload(payload))
	{
	}

	public ContentPayload(bool baseFlag, bool isFlagged, string first, string second)
		: base(RecordType.ELS_NET, baseFlag, false, BuildPayload(isFlagged, first, second))
	{
	}

	private static byte[] BuildPayload(bool isFlagged, string first, string second)
	{
		MemoryStream memoryStream = new MemoryStream();
		// Only the high bit carries the flag. IsFlagged tests the same 0x80 bit.
		memoryStream.WriteByte(isFlagged ? ((byte)128) : ((byte)0));
		memoryStream.WriteByte(0);
		memoryStream.WriteByte(0);
		memoryStream.WriteByte(0);
		byte[] secondBytes = null;
		byte[] firstBytes = TextCodec2.ncn(first);
		// Each encoded string is capped at 255 bytes, so a 300-byte encoding is stored as length
		// 255 and cut to its first 255 bytes. Because of the cap, the high length bytes written
		// below are always 0.
		int firstLength = Math.Min(firstBytes.Length, 255);
		secondBytes = TextCodec2.ncn(second);
		int secondLength = Math.Min(secondBytes.Length, 255);
		memoryStream.WriteByte((byte)(firstLength >> 8));
		memoryStream.WriteByte((byte)((uint)firstLength & 0xFFu));
		memoryStream.WriteByte((byte)(secondLength >> 8));
		memoryStream.WriteByte((byte)((uint)secondLength & 0xFFu));
		memoryStream.Write(firstBytes, 0, firstLength);
		memoryStream.Write(secondBytes, 0, secondLength);
		return memoryStream.ToArray();
	}

	private static byte[] ValidatePayload(byte[] payload)
	{
		int headerLength = 8;
		// A payload shorter than the 8-byte header cannot hold both length fields, so it is
		// rejected before they are read.
		if (payload.Length < headerLength)
		{
			throw new ArgumentException(string.Format(StringTable.xjd(-301786262), payload.Length), StringTable.xjd(-301786958));
		}
		int firstOffset = 4;
		int firstLength = ByteConverter2.bujj(payload, firstOffset);
		int secondOffset = firstOffset + 2;
		int secondLength = ByteConverter2.bujj(payload, secondOffset);
		// The declared strings must fit after the header. For example, a 10-byte payload with
		// lengths 1 and 2 needs 11 bytes and throws. Extra trailing bytes are accepted.
		if (headerLength + firstLength + secondLength > payload.Length)
		{
			throw new ArgumentException(StringTable.xjd(-301786961), StringTable.xjd(-301787001));
		}
		return payload;
	}

	public bool IsFlagged()
	{
		return (GetPayload()[0] & 0x80) != 0;
	}
	
	public string GetFirstString()
	{
		byte[] payload = GetPayload();
		// The length is rebuilt big-endian from bytes 4 and 5. The first string starts right after
		// the 8-byte header.
		int count = (payload[4] << 8) + payload[5];
		return TextCodec2.ncl(payload, 8, count);
	}

	public string GetSecondString()
	{
		byte[] payload = GetPayload();
		int firstLength = (payload[4] << 8) + payload[5];
		int count = (payload[6] << 8) + payload[7];
		// The second string begins after the header plus the first string's bytes.
		int index = 8 + firstLength;
		return TextCodec2.ncl(payload, index, count);
	}

	/// <summary>
	/// Returns a copy of the second field's raw bytes without text decoding, so changing the result
	/// leaves the payload unchanged.
	/// </summary>
	public byte[] GetSecondBlob()
	{
		byte[] payload = GetPayload();
		int firstLength = (payload[4] << 8) + payload[5];
		int secondLength = (payload[6] << 8) + payload[7];
		int sourceIndex = 8 + firstLength;
		byte[] result = new byte[secondLength];
		Array.Copy(payload, sourceIndex, result, 0, secondLength);
		return result;
	}
}
