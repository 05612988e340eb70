/// <summary>
/// A byte stream cipher that XORs input with a 1024-byte keystream buffer refilled from a 256-word
/// internal state, so encryption and decryption are the same operation. Init takes the key bytes
/// from a ByteBuffer9 parameter, and SetKey loads them into the state, stirs them with an
/// eight-word mixing array and generates the first block. ProcessByte and ProcessBytes use the
/// buffer in order and regenerate it whenever the index wraps to zero. Flush re-keys with the same
/// key once keystream has been generated after keying.
/// </summary>
internal sealed class StreamCipher : CipherBase3
	{
		// Static Fields
		private static readonly int BlockWords = 8;
		/// <summary>
		/// 8 shifted left by 5 gives 256 state words.
		/// </summary>
		private static readonly int StateSize = BlockWords << 5;

		// Fields
		private uint accumulator;
		private uint lastResult;
		private uint counter;
		private int resultIndex;
		private readonly uint[] engineState = new uint[StreamCipher.StateSize];
		private byte[] workingKey;
		private bool initialised;
		/// <summary>
		/// Four bytes per state word make 1024 bytes, which is why indices are masked with 1023.
		/// </summary>
		private readonly byte[] results = new byte[StreamCipher.StateSize << 2];

		// Constructors
		public StreamCipher()
		{
		}

		// Methods
		[System.Runtime.CompilerServices.SpecialName]
		public string AlgorithmName()
		{
			return StringTable.xjd(-301800791);
		}

		public void Init(bool forEncryption, CipherParameters parameters)
		{
			ByteBuffer9 keyParameter;
			if ((keyParameter = (parameters as ByteBuffer9)) == null)
			{
				throw new System.ArgumentException(StringTable.xjd(-301800795) + StringHelpers.GetTypeName(parameters), StringTable.xjd(-301800715));
			}
			this.workingKey = keyParameter.pjv();
			this.initialised = true;
			if (this.counter > 1u)
			{
				this.ResetResults();
			}
			this.SetKey();
		}

		public byte ProcessByte(byte input)
		{
			if (this.resultIndex == 0)
			{
				this.GenerateKeyStream();
			}
			// Index 0 means the buffer has been used up or was just keyed, so a new block is
			// generated before reading.
			byte result = (byte)(this.results[this.resultIndex] ^ input);
			// The mask keeps the index in 0 to 1023 and wraps 1023 to 0.
			this.resultIndex = (this.resultIndex + 1 & 1023);
			return result;
		}

		public void ProcessBytes(byte[] input, int inOffset, int length, byte[] output, int outOffset)
		{
			// ProcessBytes refuses to run before Init.
			if (!this.initialised)
			{
				throw new System.InvalidOperationException(this.AlgorithmName() + StringTable.xjd(-301820386));
			}
			ArgumentChecks.ThrowIfOutOfRange(input, inOffset, length, StringTable.xjd(-301825750));
			ArgumentChecks.ThrowIfInvalidRange(output, outOffset, length, StringTable.xjd(-301823028));
			int processed = 0;
			while (processed < length)
			{
				if (this.resultIndex == 0)
				{
					this.GenerateKeyStream();
				}
				// The chunk is bounded by what is left of the request and of the buffer: at index
				// 1000 with 100 bytes left it is 24, then the index wraps to 0 and the next pass
				// refills.
				int chunk = System.Math.Min(length - processed, this.results.Length - this.resultIndex);
				BlockCrypto.XorIntoAt(chunk, input, inOffset + processed, this.results, this.resultIndex, output, outOffset + processed);
				processed += chunk;
				this.resultIndex = (this.resultIndex + chunk & 1023);
			}
		}

		public void Flush()
		{
			if (this.counter > 1u)
			{
				this.ResetResults();
				this.SetKey();
			}
		}

		private void GenerateKeyStream()
		{
			uint a = this.accumulator;
			// The counter is incremented before being added, so each block starts from a different
			// value.
			uint b = this.lastResult + (this.counter += 1u);
			for (int i = 0; i < StreamCipher.StateSize; i++)
			{
				uint x = this.engineState[i];
				// The shift applied to a cycles through four patterns by position.
				switch (i & 3)
				{
				case 0:
					a ^= a << 13;
					break;
				case 1:
					a ^= a >> 6;
					break;
				case 2:
					a ^= a << 2;
					break;
				case 3:
					a ^= a >> 16;
					break;
				}
				// Adds the word half the state away, index XOR 128.
				a += this.engineState[i ^ 128];
				// Bits 2 to 9 of the old word and bits 10 to 17 of the new word choose state words
				// indirectly.
				uint y = this.engineState[(int)(x >> 2 & 255u)] + a + b;
				this.engineState[i] = y;
				b = this.engineState[(int)(y >> 10 & 255u)] + x;
				// Each output word is written as four bytes at offset i*4 in the buffer.
				ByteConverter2.bujl(b, this.results, i * 4);
			}
			this.accumulator = a;
			this.lastResult = b;
		}

		/// <summary>
		/// Also rewinds the index to 0, so the next read generates a fresh block.
		/// </summary>
		private void ResetResults()
		{
			ArrayCopier.acru(this.results);
			this.resultIndex = 0;
		}

		private void SetKey()
		{
			ArrayCopier.acro<uint>(this.engineState, 0u);
			this.accumulator = 0u;
			this.lastResult = 0u;
			this.counter = 0u;
			// Key bytes fill state words from the start: a 6-byte key gives one whole word and a
			// 2-byte tail packed into word 1.
			int wordCount = this.workingKey.Length / 4;
			int tail = this.workingKey.Length & 3;
			ByteConverter2.bujl(this.workingKey, 0, this.engineState, 0, wordCount);
			if (tail != 0)
			{
				this.engineState[wordCount] = ByteConverter2.bujt(this.workingKey, wordCount * 4, tail);
			}
			uint[] array = new uint[StreamCipher.BlockWords];
			// The mixing array starts with every word set to one fixed constant and is stirred
			// four times before use.
			ArrayCopier.acro<uint>(array, 2654435769u);
			for (int i = 0; i < 4; i++)
			{
				StreamCipher.Mix(array);
			}
			// Two passes over the state in 8-word slices: each slice is added into the array,
			// mixed and written back, so the second pass folds in results of the first.
			for (int j = 0; j < 2; j++)
			{
				for (int k = 0; k < StreamCipher.StateSize; k += StreamCipher.BlockWords)
				{
					for (int l = 0; l < StreamCipher.BlockWords; l++)
					{
						array[l] += this.engineState[k + l];
					}
					StreamCipher.Mix(array);
					System.Array.Copy(array, 0, this.engineState, k, StreamCipher.BlockWords);
				}
			}
			// Produces the first keystream block from the new state and leaves the counter at 1.
			this.GenerateKeyStream();
		}

		/// <summary>
		/// Stirs eight words in place with fixed shift, add and XOR steps; the array must hold at
		/// least eight items.
		/// </summary>
		private static void Mix(uint[] values)
		{
			uint num = values[0];
			uint num2 = values[1];
			uint num3 = values[2];
			uint num4 = values[3];
			uint num5 = values[4];
			uint num6 = values[5];
			uint num7 = values[6];
			uint num8 = values[7];
			num ^= num2 << 11;
			num4 += num;
			num2 += num3;
			num2 ^= num3 >> 2;
			num5 += num2;
			num3 += num4;
			num3 ^= num4 << 8;
			num6 += num3;
			num4 += num5;
			num4 ^= num5 >> 16;
			num7 += num4;
			num5 += num6;
			num5 ^= num6 << 10;
			num8 += num5;
			num6 += num7;
			num6 ^= num7 >> 4;
			num += num6;
			num7 += num8;
			num7 ^= num8 << 8;
			num2 += num7;
			num8 += num;
			num8 ^= num >> 9;
			num3 += num8;
			num += num2;
			values[0] = num;
			values[1] = num2;
			values[2] = num3;
			values[3] = num4;
			values[4] = num5;
			values[5] = num6;
			values[6] = num7;
			values[7] = num8;
		}
	}
