/*
 * Holds one picture-linked record: a payload, an optional prefix, and id, length, offset and flag
 * fields. Its header size depends on the picture's image format code. The payload-taking
 * constructor picks the id and length from that code. CopyFrom deep-copies both byte arrays, and
 * the length methods report zero while there is no payload.
 */
using System;

internal sealed class CryptoRecord
{
	internal int offset;

	internal byte flagByte = 0;

	internal byte levelByte;

	internal byte marker = 255;

	private byte[] prefixData;

	private byte[] payloadData;

	[FieldFlag]
	private PictureRecord picture;

	private ushort recordId;

	private short recordLength;

	internal byte[] GetPrefixData()
	{
		return this.prefixData;
	}

	internal void SetPrefixData(byte[] data)
	{
		this.prefixData = data;
	}

	/// <summary>
	/// Both arrays are cloned rather than shared, so later edits to either record do not reach the
	/// other. The picture reference is not copied and stays as given to this record's constructor.
	/// </summary>
	internal void CopyFrom(CryptoRecord source)
	{
		if (source.payloadData == null)
		{
			this.payloadData = null;
		}
		else
		{
			this.payloadData = new byte[source.payloadData.Length];
			Array.Copy(source.payloadData, 0, this.payloadData, 0, this.payloadData.Length);
		}
		this.flagByte = source.flagByte;
		this.levelByte = source.levelByte;
		this.offset = source.offset;
		this.recordId = source.recordId;
		this.recordLength = source.recordLength;
		if (source.prefixData == null)
		{
			this.prefixData = null;
			return;
		}
		this.prefixData = new byte[source.prefixData.Length];
		Array.Copy(source.prefixData, this.prefixData, source.prefixData.Length);
	}

	/// <summary>
	/// Example: a 100-byte payload with a prefix and format code 3 gives 16 + 50 + 100 = 166.
	/// </summary>
	internal uint GetTotalLength()
	{
		if (this.GetPayloadData() == null)
		{
			return 0u;
		}
		return (uint)(this.GetHeaderLength() + this.GetPayloadData().Length);
	}

	internal ushort GetRecordId()
	{
		return this.recordId;
	}

	internal void SetRecordId(ushort id)
	{
		this.recordId = id;
	}

	internal short GetRecordLength()
	{
		return this.recordLength;
	}

	internal void SetRecordLength(short length)
	{
		this.recordLength = length;
	}

	internal byte[] GetPayloadData()
	{
		return this.payloadData;
	}

	internal void SetPayloadData(byte[] data)
	{
		this.payloadData = data;
	}

	internal int GetHeaderLength()
	{
		if (this.GetPayloadData() == null)
		{
			return 0;
		}
		int num = 0;
		// A present prefix adds 16 bytes, then formats 2 to 4 add 50 and every other format adds
		// 17.
		if (this.prefixData != null)
		{
			num += 16;
		}
		if (this.IsExtendedHeader())
		{
			return num + 50;
		}
		return num + 17;
	}

	internal bool IsExtendedHeader()
	{
		byte b = this.picture.ImageFormatCode;
		return b >= 2 && b <= 4;
	}

	internal CryptoRecord(PictureRecord picture, byte[] payload, int offset)
	{
		this.picture = picture;
		this.payloadData = payload;
		this.flagByte = 0;
		this.levelByte = 254;
		this.offset = offset;
		// Only codes 2 to 7 are accepted, and any other code throws ArgumentException.
		switch (this.picture.ImageFormatCode)
		{
		case 2:
			this.recordId = 61466;
			this.recordLength = 980;
			return;
		case 3:
			this.recordId = 61467;
			this.recordLength = 534;
			return;
		case 4:
			this.recordId = 61468;
			this.recordLength = 1346;
			return;
		case 5:
			this.recordId = 61469;
			this.recordLength = 1130;
			return;
		case 6:
			this.recordId = 61470;
			this.recordLength = 1760;
			return;
		case 7:
			this.recordId = 61471;
			this.recordLength = 1960;
			return;
		default:
			throw new ArgumentException("Ooops!");
		}
	}

	/// <summary>
	/// Leaves payload null, so GetTotalLength and GetHeaderLength return 0 until SetPayloadData is
	/// called.
	/// </summary>
	internal CryptoRecord(PictureRecord picture)
	{
		this.picture = picture;
	}
}
