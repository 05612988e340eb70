/*
 * Produces ChaCha keystream blocks from the 16-word state in initialState, which BlockCipherBase2
 * owns. InitializeKey loads the constant, key and IV words. GenerateKeystream turns the state into
 * one 64-byte block without changing it. IncrementCounter and ResetCounter move the 64-bit block
 * counter held in words 12 and 13. The order in which these hooks run is set by BlockCipherBase2.
 */
using System;
using System.Text;

internal sealed class ChaChaCipher : BlockCipherBase2
{
    public ChaChaCipher()
    {
    }

	public ChaChaCipher(int version) : base(version)
	{
	}

	/// <summary>
	/// The round count is appended to a fixed string. This label also prefixes the key-length error
	/// message.
	/// </summary>
	public override string Label
	{
		get
		{
			return StringTable.GetString(-301819963) + this.rounds.ToString();
		}
	}

	/// <summary>
	/// Word 12 is the low half of the counter and carries into word 13 on wrap. For example,
	/// 0xFFFFFFFF becomes 0 and word 13 goes up by one.
	/// </summary>
	protected override void IncrementCounter()
	{
		uint[] initialState = this.initialState;
		int num = 12;
		uint num2 = initialState[num] + 1U;
		initialState[num] = num2;
		if (num2 == 0U)
		{
			this.initialState[13] += 1U;
		}
	}

	protected override void ResetCounter()
	{
		this.initialState[12] = (this.initialState[13] = 0U);
	}

	/// <summary>
	/// With a null key, only the IV words change. Words 4-7 take the first 16 key bytes and words
	/// 8-11 the last 16, so a 16-byte key fills both halves with the same bytes. The iv must hold
	/// at least 8 bytes, which become words 14 and 15.
	/// </summary>
	protected override void InitializeKey(byte[] key, byte[] iv)
	{
		if (key != null)
		{
			if (key.Length != 16 && key.Length != 32)
			{
				throw new ArgumentException(this.Label + StringTable.GetString(-301820112));
			}
			// Words 0-3 get the constant chosen by key length.
			BlockCipherBase2.PackTauOrSigma(key.Length, this.initialState);
			ByteConverter2.LittleEndianToUInt32(key, 0, this.initialState, 4, 4);
			ByteConverter2.LittleEndianToUInt32(key, key.Length - 16, this.initialState, 8, 4);
		}
		ByteConverter2.LittleEndianToUInt32(iv, 0, this.initialState, 14, 2);
	}

	protected override void GenerateKeystream(byte[] keystream)
	{
		ChaChaCipher.ChaChaCore(this.rounds, this.initialState, keystream);
	}

	/// <summary>
	/// Works on local copies, so state is left unchanged, and output must hold at least 64 bytes.
	/// Each loop pass does one column round and one diagonal round. Rounds 20 give 10 passes, and
	/// an odd count such as 7 gives 4 passes, or 8 rounds.
	/// </summary>
	internal static void ChaChaCore(int rounds, uint[] state, byte[] output)
	{
		uint num = state[0];
		uint num2 = state[1];
		uint num3 = state[2];
		uint num4 = state[3];
		uint num5 = state[4];
		uint num6 = state[5];
		uint num7 = state[6];
		uint num8 = state[7];
		uint num9 = state[8];
		uint num10 = state[9];
		uint num11 = state[10];
		uint num12 = state[11];
		uint num13 = state[12];
		uint num14 = state[13];
		uint num15 = state[14];
		uint num16 = state[15];
		for (int i = rounds; i > 0; i -= 2)
		{
			// Column round: quarter rounds on words (0,4,8,12), (1,5,9,13), (2,6,10,14) and
			// (3,7,11,15), with rotations of 16, 12, 8 and 7 bits.
			num += num5;
			num13 = BitOperations.RotateLeft(num13 ^ num, 16);
			num2 += num6;
			num14 = BitOperations.RotateLeft(num14 ^ num2, 16);
			num3 += num7;
			num15 = BitOperations.RotateLeft(num15 ^ num3, 16);
			num4 += num8;
			num16 = BitOperations.RotateLeft(num16 ^ num4, 16);
			num9 += num13;
			num5 = BitOperations.RotateLeft(num5 ^ num9, 12);
			num10 += num14;
			num6 = BitOperations.RotateLeft(num6 ^ num10, 12);
			num11 += num15;
			num7 = BitOperations.RotateLeft(num7 ^ num11, 12);
			num12 += num16;
			num8 = BitOperations.RotateLeft(num8 ^ num12, 12);
			num += num5;
			num13 = BitOperations.RotateLeft(num13 ^ num, 8);
			num2 += num6;
			num14 = BitOperations.RotateLeft(num14 ^ num2, 8);
			num3 += num7;
			num15 = BitOperations.RotateLeft(num15 ^ num3, 8);
			num4 += num8;
			num16 = BitOperations.RotateLeft(num16 ^ num4, 8);
			num9 += num13;
			num5 = BitOperations.RotateLeft(num5 ^ num9, 7);
			num10 += num14;
			num6 = BitOperations.RotateLeft(num6 ^ num10, 7);
			num11 += num15;
			num7 = BitOperations.RotateLeft(num7 ^ num11, 7);
			num12 += num16;
			num8 = BitOperations.RotateLeft(num8 ^ num12, 7);
			// Diagonal round: quarter rounds on words (0,5,10,15), (1,6,11,12), (2,7,8,13) and
			// (3,4,9,14).
			num += num6;
			num16 = BitOperations.RotateLeft(num16 ^ num, 16);
			num2 += num7;
			num13 = BitOperations.RotateLeft(num13 ^ num2, 16);
			num3 += num8;
			num14 = BitOperations.RotateLeft(num14 ^ num3, 16);
			num4 += num5;
			num15 = BitOperations.RotateLeft(num15 ^ num4, 16);
			num11 += num16;
			num6 = BitOperations.RotateLeft(num6 ^ num11, 12);
			num12 += num13;
			num7 = BitOperations.RotateLeft(num7 ^ num12, 12);
			num9 += num14;
			num8 = BitOperations.RotateLeft(num8 ^ num9, 12);
			num10 += num15;
			num5 = BitOperations.RotateLeft(num5 ^ num10, 12);
			num += num6;
			num16 = BitOperations.RotateLeft(num16 ^ num, 8);
			num2 += num7;
			num13 = BitOperations.RotateLeft(num13 ^ num2, 8);
			num3 += num8;
			num14 = BitOperations.RotateLeft(num14 ^ num3, 8);
			num4 += num5;
			num15 = BitOperations.RotateLeft(num15 ^ num4, 8);
			num11 += num16;
			num6 = BitOperations.RotateLeft(num6 ^ num11, 7);
			num12 += num13;
			num7 = BitOperations.RotateLeft(num7 ^ num12, 7);
			num9 += num14;
			num8 = BitOperations.RotateLeft(num8 ^ num9, 7);
			num10 += num15;
			num5 = BitOperations.RotateLeft(num5 ^ num10, 7);
		}
		// Each mixed word is added back to its input word and written little-endian, giving 64
		// output bytes.
		ByteConverter2.UInt32ToLittleEndian(num + state[0], output, 0);
		ByteConverter2.UInt32ToLittleEndian(num2 + state[1], output, 4);
		ByteConverter2.UInt32ToLittleEndian(num3 + state[2], output, 8);
		ByteConverter2.UInt32ToLittleEndian(num4 + state[3], output, 12);
		ByteConverter2.UInt32ToLittleEndian(num5 + state[4], output, 16);
		ByteConverter2.UInt32ToLittleEndian(num6 + state[5], output, 20);
		ByteConverter2.UInt32ToLittleEndian(num7 + state[6], output, 24);
		ByteConverter2.UInt32ToLittleEndian(num8 + state[7], output, 28);
		ByteConverter2.UInt32ToLittleEndian(num9 + state[8], output, 32);
		ByteConverter2.UInt32ToLittleEndian(num10 + state[9], output, 36);
		ByteConverter2.UInt32ToLittleEndian(num11 + state[10], output, 40);
		ByteConverter2.UInt32ToLittleEndian(num12 + state[11], output, 44);
		ByteConverter2.UInt32ToLittleEndian(num13 + state[12], output, 48);
		ByteConverter2.UInt32ToLittleEndian(num14 + state[13], output, 52);
		ByteConverter2.UInt32ToLittleEndian(num15 + state[14], output, 56);
		ByteConverter2.UInt32ToLittleEndian(num16 + state[15], output, 60);
	}
}
