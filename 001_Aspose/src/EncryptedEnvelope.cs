/*
 * Holds a short kind code, a payload below 65536 bytes and a salt of at least 16 bytes, all
 * checked in the constructor. WriteTo emits kind, payload length, payload and salt, and ReadFrom
 * parses the same layout back.
 */
using System;
using System.IO;

internal sealed class EncryptedEnvelope
{
	private readonly short kind;

	private readonly byte[] payload;

	private readonly byte[] salt;

	public EncryptedEnvelope(short dhType, byte[] serverDHData, byte[] salt)
	{
		if (!LabelHelper.IsValidCode(dhType))
		{
			throw new ArgumentException("invalid DH type", "dhType");
		}
		if (serverDHData == null || serverDHData.Length >= 65536)
		{
			throw new ArgumentException("must not be null and less than 65536 bytes", "serverDHData");
		}
		if (salt == null || salt.Length < 16)
		{
			throw new ArgumentException("must not be null and at least 128 bits", "salt");
		}
		kind = dhType;
		payload = serverDHData;
		this.salt = salt;
	}

	public static EncryptedEnvelope Create(ReadContext crypto, short dhType, byte[] serverDHData)
	{
		return CreateWithTagLength(crypto, dhType, serverDHData, 16);
	}

	/// <summary>
	/// Draws saltLen bytes from the context's zms source; the constructor still rejects fewer than
	/// 16.
	/// </summary>
	public static EncryptedEnvelope CreateWithTagLength(ReadContext crypto, short dhType, byte[] serverDHData, int saltLen)
	{
		byte[] salt = crypto.muc().zms(saltLen);
		return new EncryptedEnvelope(dhType, serverDHData, salt);
	}

	public int GetTagLength()
	{
		return salt.Length;
	}

	public byte[] GetPayload()
	{
		return payload;
	}

	public short GetKind()
	{
		return kind;
	}

	public void WriteTo(Stream data)
	{
		BinaryHelper3.bhlu(kind, data);
		BinaryHelper3.bhlv(payload.Length);
		BinaryHelper3.bhlv(payload.Length, data);
		data.Write(payload, 0, payload.Length);
		data.Write(salt, 0, salt.Length);
	}

	public static EncryptedEnvelope ReadFrom(Stream input)
	{
		short dhType = BinaryHelper3.bhlu(input);
		if (!LabelHelper.IsValidCode(dhType))
		{
			throw new ShortCodeException(47);
		}
		int len = BinaryHelper3.bhlv(input);
		byte[] source = StreamUtil.axgf(input);
		byte[] serverDHData = ExtractPayload(source, len);
		if (serverDHData == null)
		{
			return null;
		}
		byte[] salt = ExtractSalt(source, len);
		return new EncryptedEnvelope(dhType, serverDHData, salt);
	}

	/// <summary>
	/// Returns null when fewer than 16 bytes would remain after the payload, and ReadFrom then
	/// returns null. With 40 bytes and length 20, the payload is 20 bytes and the salt the other
	/// 20; length 30 exceeds 24 and yields null.
	/// </summary>
	private static byte[] ExtractPayload(byte[] data, int dhDataLength)
	{
		int num = checked(data.Length - 16);
		if (dhDataLength > num)
		{
			return null;
		}
		return ArrayCopier.acro(data, dhDataLength);
	}

	private static byte[] ExtractSalt(byte[] data, int dhDataLength)
	{
		return BinaryHelper3.bhlu(data, dhDataLength, data.Length);
	}
}
