/// <summary>
/// A byte-wise stream cipher. ScheduleKey fills a 256-byte permutation with 0..255 and mixes in the
/// key and then the IV. Each processed byte is XORed with a value drawn from that permutation,
/// which is then swapped and advanced. Init must run before any processing. ProcessBytes and
/// ProcessByte share State, IndexI and IndexJ, so mixing the two continues one keystream. Flush
/// rebuilds the state from the stored key and IV, so the same input gives the same output again.
/// </summary>
internal class ArcFourCipher : CipherBase3
{
	protected byte IndexI;

	protected byte[] State;

	protected byte IndexJ;

	protected byte[] IvBytes;

	protected byte[] KeyBytes;

	public ArcFourCipher()
	{
	}

	public virtual string AlgorithmName()
	{
		return StringTable.xjd(-301793526);
	}

	public virtual void Init(bool forEncryption, CipherParameters parameters)
	{
		CipherKeyParameters keyParameters = parameters as CipherKeyParameters;
		if (keyParameters == null)
		{
			throw new System.ArgumentException(StringTable.xjd(-301793529));
		}
		ByteBuffer9 key = keyParameters.ttt() as ByteBuffer9;
		if (key == null)
		{
			throw new System.ArgumentException(StringTable.xjd(-301793455));
		}
		int keyLength = key.GetLength();
		// The key must be 16 to 64 bytes long, and the IV length reported by the parameters must
		// be in the same range.
		if (keyLength < 16 || keyLength > 64)
		{
			throw new System.ArgumentException(StringTable.xjd(-301794141));
		}
		int ivLength = keyParameters.tts();
		if (ivLength < 16 || ivLength > 64)
		{
			throw new System.ArgumentException(StringTable.xjd(-301794055));
		}
		KeyBytes = key.pjv();
		IvBytes = keyParameters.ttr();
		ScheduleKey(KeyBytes, IvBytes);
	}

	protected virtual void ScheduleKey(byte[] key, byte[] iv)
	{
		IndexI = 0;
		IndexJ = 0;
		State = new byte[256];
		for (int i = 0; i < 256; i++)
		{
			State[i] = (byte)i;
		}
		MixKey(State, ref IndexJ, key);
		// The IV pass starts from the index the key pass left behind, so the effect of the IV
		// depends on the key.
		MixKey(State, ref IndexJ, iv);
	}

	public virtual void ProcessBytes(byte[] input, int inOffset, int length, byte[] output, int outOffset)
	{
		ArgumentChecks.bmux(input, inOffset, length, StringTable.xjd(-301825750));
		ArgumentChecks.bmuy(output, outOffset, length, StringTable.xjd(-301823028));
		for (int j = 0; j < length; j++)
		{
			byte b = State[IndexI];
			// The mask keeps the sum in 0..255. IndexI is a byte, so IndexI++ wraps from 255 back
			// to 0.
			IndexJ = State[IndexJ + b & 0xFFu];
			byte b2 = State[IndexJ];
			output[outOffset + j] = (byte)(input[inOffset + j] ^ State[State[b2] + 1 & 0xFFu]);
			State[IndexI] = b2;
			State[IndexJ] = b;
			IndexI++;
		}
	}

	public virtual void Flush()
	{
		ScheduleKey(KeyBytes, IvBytes);
	}

	public virtual byte ProcessByte(byte input)
	{
		byte b = State[IndexI];
		IndexJ = State[IndexJ + b & 0xFFu];
		byte b2 = State[IndexJ];
		byte result = (byte)(input ^ State[State[b2] + 1 & 0xFFu]);
		State[IndexI] = b2;
		State[IndexJ] = b;
		IndexI++;
		return result;
	}

	internal static void MixKey(byte[] state, ref byte index, byte[] key)
	{
		byte current = index;
		int keyLength = key.Length;
		int keyPosition = 0;
		// The 768 steps sweep the 256 entries three times, cycling through the key bytes as they
		// go.
		for (int i = 0; i < 768; i++)
		{
			byte swap = state[i & 0xFFu];
			current = state[current + swap + key[keyPosition] & 0xFFu];
			int next = keyPosition + 1 - keyLength;
			// This wraps without a branch: next stays negative until the end of the key, and next
			// >> 31 is then all ones, which adds keyLength back. With keyLength 16, position 3
			// gives next -12 and so 4; position 15 gives next 0 and so 0.
			keyPosition = next + (keyLength & next >> 31);
			state[i & 0xFFu] = state[current];
			state[current] = swap;
		}
		// The final index is handed back, so the IV pass and later processing continue from it.
		index = current;
	}
}
