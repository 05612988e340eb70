/*
 * Stores a password as a salted hash in a 29-byte block and checks candidate passwords against it.
 * When built from a password, it draws a 4-byte salt and hashes the password with the salt. It
 * then lays out a marker byte, three bytes of zero-position bits, the masked salt, the masked
 * 20-byte hash the layout requires and a closing zero. When built from raw bytes, it decodes that
 * block on the first hash computation, so Matches works after either construction.
 */
using System;
using System.Diagnostics;
using System.Text;

using Aspose.Cells;

internal sealed class LicenseKey : ICloneable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] data;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Encoding encoding;

	/// <summary>
	/// True once the salt and hash are available, either set by the password constructor or filled
	/// by Decode.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool decoded;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string saltPattern;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string hashPattern;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] maskedSalt;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] maskedHash;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] salt;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] hash;

	internal LicenseKey(byte[] data, Encoding encoding)
	{
		this.data = data;
		this.encoding = encoding;
	}

	internal LicenseKey(string password, Encoding encoding)
	{
		this.encoding = encoding;
		salt = CreateSalt();
		decoded = true;
		hash = ComputeHash(password);
		// Masking replaces zero bytes with 1 so the stored block holds no zeros, while the pattern
		// keeps one bit per byte. The 4 salt bits plus 20 hash bits fill the 24 bits of the next
		// three bytes.
		maskedSalt = Mask(salt, out saltPattern);
		maskedHash = Mask(hash, out hashPattern);
		data = new byte[29];
		int position = 0;
		data[position++] = byte.MaxValue;
		string pattern = saltPattern + hashPattern;
		data[position++] = FromBinary(pattern.Substring(0, 8));
		data[position++] = FromBinary(pattern.Substring(8, 8));
		data[position++] = FromBinary(pattern.Substring(16, 8));
		Array.Copy(maskedSalt, 0, data, position, maskedSalt.Length);
		position += maskedSalt.Length;
		Array.Copy(maskedHash, 0, data, position, maskedHash.Length);
		position += maskedHash.Length;
		data[position] = 0;
	}

	internal byte[] GetData()
	{
		return data;
	}

	internal bool Matches(string password)
	{
		// Computing the candidate first also runs Decode when needed, which fills hash before the
		// comparison.
		byte[] candidate = ComputeHash(password);
		if (candidate.Length != hash.Length)
		{
			return false;
		}
		for (int i = 0; i < candidate.Length; i++)
		{
			if (candidate[i] != hash[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Requires exactly 29 bytes. The first byte is skipped, and the three pattern bytes become 24
	/// bit characters, split 4 for the salt and 20 for the hash.
	/// </summary>
	private void Decode()
	{
		if (data.Length != 29)
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.Get(-301955999));
		}
		int position = 0;
		position++;
		string pattern = ToBinary(data[position++]) + ToBinary(data[position++]) + ToBinary(data[position++]);
		saltPattern = pattern.Substring(0, 4);
		hashPattern = pattern.Substring(4, 20);
		maskedSalt = new byte[4];
		Array.Copy(data, position, maskedSalt, 0, 4);
		position += 4;
		maskedHash = new byte[20];
		Array.Copy(data, position, maskedHash, 0, 20);
		position += 20;
		salt = Unmask(maskedSalt, saltPattern);
		hash = Unmask(maskedHash, hashPattern);
	}

	/// <summary>
	/// Gives eight characters, most significant first, so 5 becomes "00000101".
	/// </summary>
	private static string ToBinary(byte value)
	{
		return Convert.ToString(value, 2).PadLeft(8, '0');
	}

	private static byte FromBinary(string bits)
	{
		return (byte)Convert.ToInt32(bits, 2);
	}

	private static byte[] Mask(byte[] source, out string pattern)
	{
		StringBuilder builder = new StringBuilder(source.Length);
		byte[] masked = new byte[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			byte b = source[i];
			if (b == 0)
			{
				masked[i] = 1;
				builder.Append('0');
			}
			else
			{
				masked[i] = b;
				builder.Append('1');
			}
		}
		pattern = builder.ToString();
		return masked;
	}

	/// <summary>
	/// Restores zeros where the pattern has '0'; for example, masked {1, 7} with pattern "01" gives
	/// {0, 7}.
	/// </summary>
	private static byte[] Unmask(byte[] source, string pattern)
	{
		byte[] result = new byte[pattern.Length];
		for (int i = 0; i < pattern.Length; i++)
		{
			if (pattern[i] == '0')
			{
				result[i] = 0;
			}
			else
			{
				result[i] = source[i];
			}
		}
		return result;
	}

	private byte[] ComputeHash(string password)
	{
		if (!decoded)
		{
			Decode();
			decoded = true;
		}
		// The password bytes and the salt share one buffer that is passed to the transform, and
		// any exception there yields null.
		byte[] bytes = encoding.GetBytes(password);
		byte[] salted = new byte[bytes.Length + salt.Length];
		Array.Copy(bytes, 0, salted, 0, bytes.Length);
		Array.Copy(salt, 0, salted, password.Length, salt.Length);
		try
		{
			TransformFactory transform = new TransformFactory(StringTable.Get(-301380311));
			byte[] result = transform.ProcessBytes(salted);
			return result;
		}
		catch
		{
			return null;
		}
	}

	private static byte[] CreateSalt()
	{
		RandomSource2 random = new RandomSource2();
		return new byte[4]
		{
			(byte)random.Next(0, 255),
			(byte)random.Next(0, 255),
			(byte)random.Next(0, 255),
			(byte)random.Next(0, 255)
		};
	}

	/// <summary>
	/// Copies the stored bytes and rebuilds the encoding from its code page; the copy decodes its
	/// block on first use.
	/// </summary>
	public object Clone()
	{
		byte[] copy = new byte[data.Length];
		Array.Copy(data, 0, copy, 0, data.Length);
		return new LicenseKey(copy, Encoding.GetEncoding(encoding.CodePage));
	}
}
