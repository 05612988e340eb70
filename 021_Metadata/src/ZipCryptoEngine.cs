/*
 * Implements the traditional ZIP stream cipher: the password is run through a three-key schedule,
 * and each byte is XORed with a keystream byte taken from the third key. Both directions feed the
 * plaintext byte back into the schedule, so both sides must process the same bytes in the same
 * order.
 */
using System;
using System.IO;

internal sealed class ZipCryptoEngine
{
    private uint[] keys;
    private Crc32Calculator crc;

    public static ZipCryptoEngine CreateFromPassword(string password)
	{
		ZipCryptoEngine engine = new ZipCryptoEngine();
		if (password == null)
		{
			throw new CryptoException(StringTable.GetTagName(-510159195));
		}
		engine.InitializeKeys(password);
		return engine;
	}
	/// <summary>
	/// Reads and decrypts the entry's 12-byte encryption header, which also advances the keys so
	/// the entry data after it decrypts from the right state; the header's last byte must match the
	/// CRC's top byte or, when general purpose flag bit 3 is set, bits 8 to 15 of the modification
	/// time.
	/// </summary>
	public static ZipCryptoEngine CreateFromHeader(string password, ArchiveEntryHeader header)
	{
		Stream stream = header.DataStream;
		header.EncryptionHeader = new byte[12];
		byte[] encryptionHeader = header.EncryptionHeader;
		ZipCryptoEngine engine = new ZipCryptoEngine();
		if (password == null)
		{
			throw new CryptoException(StringTable.GetTagName(-510159195));
		}
		engine.InitializeKeys(password);
		ArchiveEntryHeader.ReadExactly(stream, encryptionHeader);
		byte[] decrypted = engine.Decrypt(encryptionHeader, encryptionHeader.Length);
		if (decrypted[11] != (byte)(header.Crc32 >> 24))
		{
			if ((header.GeneralPurposeFlags & 8) != 8)
			{
				throw new CryptoException(StringTable.GetTagName(-510159217));
			}
			if (decrypted[11] != (byte)(header.LastModificationTime >> 8))
			{
				throw new CryptoException(StringTable.GetTagName(-510159217));
			}
		}
		return engine;
	}
	private byte NextKeyStreamByte()
	{
		// Low 16 bits of the third key with bit 1 forced on; for example, a low half of 0 gives 2
		// * 3 = 6, and 6 >> 8 yields keystream byte 0.
		ushort temp = (ushort)((ushort)this.keys[2] | 2);
		return (byte)(temp * (temp ^ 1) >> 8);
	}
	public byte[] Decrypt(byte[] data, int length)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException(StringTable.GetTagName(-510159251));
		}
		if (length > data.Length)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.GetTagName(-510159238), StringTable.GetTagName(-510159289));
		}
		byte[] array = new byte[length];
		for (int i = 0; i < length; i++)
		{
			byte plain = (byte)(data[i] ^ this.NextKeyStreamByte());
			this.UpdateKeys(plain);
			array[i] = plain;
		}
		return array;
	}
	public byte[] Encrypt(byte[] data, int length)
	{
		if (data == null)
		{
			throw new System.ArgumentNullException(StringTable.GetTagName(-510159422));
		}
		if (length > data.Length)
		{
			throw new System.ArgumentOutOfRangeException(StringTable.GetTagName(-510159406), StringTable.GetTagName(-510159393));
		}
		byte[] array = new byte[length];
		for (int i = 0; i < length; i++)
		{
			byte plain = data[i];
			array[i] = (byte)(data[i] ^ this.NextKeyStreamByte());
			this.UpdateKeys(plain);
		}
		return array;
	}
	public void InitializeKeys(string password)
	{
		byte[] bytes = ZipUtils.GetDefaultBytes(password);
		for (int i = 0; i < password.Length; i++)
		{
			this.UpdateKeys(bytes[i]);
		}
	}
	private void UpdateKeys(byte value)
	{
		this.keys[0] = (uint)this.crc.AppendByte((int)this.keys[0], value);
		this.keys[1] = this.keys[1] + (byte)this.keys[0];
		// The uint multiply-add wraps modulo 2^32.
		this.keys[1] = this.keys[1] * 134775813u + 1u;
		this.keys[2] = (uint)this.crc.AppendByte((int)this.keys[2], (byte)(this.keys[1] >> 24));
	}
}
