using System;
using System.IO;
/// <summary>
/// Applies the traditional byte-wise stream cipher used for password-protected package entries.
/// </summary>
/// <remarks>
/// The cipher keeps three running keys that are updated with every plain byte.
/// </remarks>
internal sealed class StreamCipher
{
	private uint[] keys;
	
	private xqs checksum;

	/// <summary>
	/// Creates a cipher initialized from the specified password.
	/// </summary>
	/// <param name="key">The password.</param>
	/// <returns>A new <see cref="StreamCipher"/> instance.</returns>
	public static StreamCipher FromKey(string key)
	{
		StreamCipher cipher = new StreamCipher();
		if (key == null)
		{
			throw new fsr(StringDecoder2.GetString(1580256822));
		}
		cipher.Absorb(key);
		
		return cipher;
	}

	/// <summary>
	/// Creates a cipher from the specified password and verifies it against the encryption header of the entry.
	/// </summary>
	/// <param name="key">The password.</param>
	/// <param name="entry">The package entry whose encryption header is read.</param>
	/// <returns>A new <see cref="StreamCipher"/> instance positioned after the header.</returns>
	public static StreamCipher FromStream(string key, PackageEntry entry)
	{
		Stream entryStream = entry.dfhq;
		byte[] headerBuffer = new byte[12];

		entry.dfhp = headerBuffer;

		byte[] streamData = entry.dfhp;

		StreamCipher myCipher = new StreamCipher();
		if (key == null)
		{
			throw new fsr(StringDecoder2.GetString(1580256822));
		}
		myCipher.Absorb(key);

		PackageEntry.dfma(entryStream, streamData);
		
		byte[] sourceBuffer = myCipher.Decrypt(streamData, streamData.Length);
		
		// The last header byte must match the check value of the entry.
		if (sourceBuffer[11] != (byte)(entry.dfgu >> 24))
		{
			if ((entry.dfgk & 8) != 8)
			{
				throw new fsr(StringDecoder2.GetString(1580257004));
			}
			else
			{
				if (sourceBuffer[11] != (byte)(entry.dfgs >> 8))
				{
					throw new fsr(StringDecoder2.GetString(1580257004));
				}
			}
		}
		
		return myCipher;
	}

	/// <summary>
	/// Generates the next key byte from the current internal state.
	/// </summary>
	private byte GetKeyByte()
	{
		ushort tempCanary = (ushort)((ushort)this.keys[2] | 2);
		
		return (byte)(tempCanary * (tempCanary ^ 1U) >> 8);
	}

	/// <summary>
	/// Deciphers the specified data.
	/// </summary>
	/// <param name="data">The enciphered data.</param>
	/// <param name="length">The number of bytes to decipher.</param>
	/// <returns>An array containing the deciphered data.</returns>
	public byte[] Decrypt(byte[] data, int length)
	{
		if (data == null)
		{
			throw new DateFormatException(StringDecoder2.GetString(1580256910), new ArgumentException(StringDecoder2.GetString(1580256916), StringDecoder2.GetString(1580255575)));
		}

		if (length > data.Length)
		{
			throw new DateFormatException(StringDecoder2.GetString(1580256910), new ArgumentException(StringDecoder2.GetString(1580255590), StringDecoder2.GetString(1580726757)));
		}

		byte[] plainText = new byte[length];
		
		for (int dataPosition = 0; dataPosition < length; dataPosition++)
		{
			byte plainByte = (byte)(data[dataPosition] ^ GetKeyByte());

			UpdateKeys(plainByte);

			plainText[dataPosition] = plainByte;
		}

		return plainText;
	}

	/// <summary>
	/// Enciphers the specified data.
	/// </summary>
	/// <param name="data">The plain data.</param>
	/// <param name="length">The number of bytes to encipher.</param>
	/// <returns>An array containing the enciphered data.</returns>
	public byte[] Encrypt(byte[] data, int length)
	{
		if (data == null)
		{
			throw new DateFormatException(StringDecoder2.GetString(1580255717), new ArgumentException(StringDecoder2.GetString(1580255731), StringDecoder2.GetString(1580375716)));
		}

		if (length > data.Length)
		{
			throw new DateFormatException(StringDecoder2.GetString(1580255717), new ArgumentException(StringDecoder2.GetString(1580255311), StringDecoder2.GetString(1580726757)));
		}

		byte[] cipherText = new byte[length];

		for (int dataPosition = 0; dataPosition < length; dataPosition++)
		{
			byte plainByte = data[dataPosition];
			cipherText[dataPosition] = (byte)(data[dataPosition] ^ GetKeyByte());

			// The plain byte is saved first so that the same buffer may serve as source and target.
			UpdateKeys(plainByte);
		}

		return cipherText;
	}

	/// <summary>
	/// Feeds the bytes of the password into the internal keys.
	/// </summary>
	/// <param name="key">The password.</param>
	public void Absorb(string key)
	{
		byte[] keyBytes = ArchiveHelper.EncodeText(key);

		for (int index = 0; index < key.Length; index++)
			UpdateKeys(keyBytes[index]);
	}

	/// <summary>
	/// Updates the internal keys with the specified plain byte.
	/// </summary>
	/// <param name="value">The plain byte.</param>
	private void UpdateKeys(byte value)
	{
		this.keys[0] = (uint)this.checksum.gfar((int)this.keys[0], value);

		this.keys[1] += (byte)this.keys[0];

		this.keys[1] = this.keys[1] * 134775813U + 1;

		this.keys[2] = (uint)this.checksum.gfar((int)this.keys[2], (byte)(this.keys[1] >> 24));
	}
}
