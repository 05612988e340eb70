/*
 * Derives key bytes from a password and salt by computing HMAC blocks under an incrementing
 * four-byte big-endian counter, concatenating the blocks and cutting the result to the requested
 * length.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class KeyDeriver : DeriveBytes
{
	private byte[] password;
	private byte[] salt;
	private int iterations;
	private readonly byte[] block;
	private readonly Hmac hmac = new Hmac();

	public KeyDeriver(byte[] password, byte[] salt, int iterations)
	{
		if (password == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231415960));
		}
		if (salt == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231415965));
		}
		if (iterations < 1)
		{
			throw new ArgumentException(StringTable.GetString2(-231415946));
		}
		// The copies keep the stored inputs unaffected by later changes to the caller's arrays.
		this.password = (byte[])password.Clone();
		this.salt = (byte[])salt.Clone();
		this.iterations = iterations;
		block = new byte[hmac.GetDigestSize()];
	}

	public override byte[] GetBytes(int count)
	{
		int digestSize = hmac.GetDigestSize();
		// Ceiling division: with a 20-byte digest, a count of 50 gives 3 blocks, or 60 bytes,
		// which are cut to 50.
		int blockCount = (count + digestSize - 1) / digestSize;
		// The counter starts at zero and is raised before each block, so the first block uses
		// counter 1.
		byte[] counter = new byte[4];
		byte[] result = new byte[blockCount * digestSize];
		int offset = 0;
		hmac.Initialize(password);
		for (int blockIndex = 1; blockIndex <= blockCount; blockIndex++)
		{
			// Increment the big-endian block counter.
			for (int i = 3; i >= 0; i--)
			{
				if (++counter[i] != 0)
				{
					break;
				}
			}
			ComputeBlock(salt, iterations, counter, result, offset);
			offset += digestSize;
		}
		if (count < result.Length)
		{
			byte[] truncated = new byte[count];
			Buffer.BlockCopy(result, 0, truncated, 0, count);
			result = truncated;
		}
		return result;
	}

	public override void Reset()
	{
		throw new NotSupportedException();
	}
}
