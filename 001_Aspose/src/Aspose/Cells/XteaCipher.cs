/*
 * Block cipher over 8-byte blocks with 32 rounds. Init records the direction and the key. SetKey
 * splits the key into four 32-bit words and precomputes both round-key tables. ProcessBlock then
 * sends each block to EncryptBlock or DecryptBlock. Init must come first, or ProcessBlock throws
 * InvalidOperationException.
 */
using System;

namespace Aspose.Cells;

internal sealed class XteaCipher : BlockCipher2
{
	private bool initialised;

	private bool forEncryption;

	private uint[] key = new uint[4];

	/// <summary>
	/// sum0[j] is mixed into v0 and sum1[j] into v1 in round j; both are filled once per key so
	/// that the rounds do no key indexing.
	/// </summary>
	private uint[] sum0 = new uint[32];

	private uint[] sum1 = new uint[32];

	public XteaCipher()
	{
		initialised = false;
	}

	public string AlgorithmName()
	{
		return StringTable.xjd(-301794210);
	}

	public int Count()
	{
		return 8;
	}

	public void Init(bool forEncryption, CipherParameters parameters)
	{
		// Only ByteBuffer9 parameters are accepted; any other type throws ArgumentException naming
		// the actual type.
		if (!(parameters is ByteBuffer9 keyParameter))
		{
			throw new ArgumentException(StringTable.xjd(-301794966) + StringHelpers.GetTypeName(parameters));
		}
		this.forEncryption = forEncryption;
		initialised = true;
		SetKey(keyParameter.pjv());
	}

	public int ProcessBlock(byte[] input, int inOffset, byte[] output, int outOffset)
	{
		if (!initialised)
		{
			throw new InvalidOperationException(AlgorithmName() + StringTable.xjd(-301820386));
		}
		// Each buffer is passed with its offset and the block length 8 to ArgumentChecks before
		// any byte is read.
		ArgumentChecks.bmux(input, inOffset, 8, StringTable.xjd(-301825750));
		ArgumentChecks.bmuy(output, outOffset, 8, StringTable.xjd(-301823028));
		if (!forEncryption)
		{
			return DecryptBlock(input, inOffset, output, outOffset);
		}
		return EncryptBlock(input, inOffset, output, outOffset);
	}

	private void SetKey(byte[] keyBytes)
	{
		int i = 0;
		int sum = 0;
		for (; i < 4; i++)
		{
			// The key words are read at byte offsets 0, 4, 8 and 12.
			key[i] = ByteConverter2.bujm(keyBytes, sum);
			sum += 4;
		}
		// Resets both the counter and sum to 0 for the schedule. The int addition wraps on
		// overflow in the default unchecked context, and only the low bits select key words: sum &
		// 3 before each step and (sum >> 11) & 3 after it. Example: sum0[0] is 0 + key[0].
		i = (sum = 0);
		for (; i < 32; i++)
		{
			sum0[i] = (uint)sum + key[sum & 3];
			sum += -1640531527;
			sum1[i] = (uint)sum + key[(sum >> 11) & 3];
		}
	}

	private int EncryptBlock(byte[] input, int inOffset, byte[] output, int outOffset)
	{
		uint v0 = ByteConverter2.bujm(input, inOffset);
		uint v1 = ByteConverter2.bujm(input, inOffset + 4);
		for (int j = 0; j < 32; j++)
		{
			// In C# ^ binds looser than +, so each step is ((v << 4) ^ (v >> 5)) + v, XORed with
			// the round value, then added to the other half.
			v0 += (v1 << 4 ^ (v1 >> 5)) + v1 ^ sum0[j];
			v1 += (v0 << 4 ^ (v0 >> 5)) + v0 ^ sum1[j];
		}
		ByteConverter2.bujl(v0, output, outOffset);
		ByteConverter2.bujl(v1, output, outOffset + 4);
		return 8;
	}

	private int DecryptBlock(byte[] input, int inOffset, byte[] output, int outOffset)
	{
		uint v0 = ByteConverter2.bujm(input, inOffset);
		uint v1 = ByteConverter2.bujm(input, inOffset + 4);
		// Decryption runs the rounds in reverse order and updates v1 before v0. Each encryption
		// step added a value computed only from the other half, so subtracting the same value
		// restores the half.
		for (int j = 31; j >= 0; j--)
		{
			v1 -= (v0 << 4 ^ (v0 >> 5)) + v0 ^ sum1[j];
			v0 -= (v1 << 4 ^ (v1 >> 5)) + v1 ^ sum0[j];
		}
		ByteConverter2.bujl(v0, output, outOffset);
		ByteConverter2.bujl(v1, output, outOffset + 4);
		return 8;
	}
}
