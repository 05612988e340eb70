/*
 * Produces pseudo-random output bytes from a hash digest, keeping a secret state and a constant
 * derived from entropy, a nonce and personalization bytes. The constructor seeds both through
 * CipherKeyDerivation.DeriveKeyCounterMode. Encrypt hashes the state into output and then advances
 * it, and Decrypt reseeds with fresh entropy and resets the request counter. The one digest serves
 * every step, and its size from Position() sets the block size.
 */
using System;
using System.Collections.Generic;
namespace Aspose.Cells
{
internal sealed class CounterModeEncryptor : ICipher
	{
		private static readonly byte[] one;

		/// <summary>
		/// Equals 2 to the 47th; once reseedCounter passes it, Encrypt returns -1 until Decrypt
		/// reseeds.
		/// </summary>
		private static readonly long maxReseedCount;

		/// <summary>
		/// 262144 bits, so a single request may ask for at most 32768 bytes.
		/// </summary>
		private static readonly int maxBitsPerRequest;

		/// <summary>
		/// Seed lengths in bits, keyed case-insensitively by the digest's ReadText() name; 440 bits
		/// gives a 55-byte state and 888 bits a 111-byte state.
		/// </summary>
		private static readonly IDictionary<string, int> seedLengths;

		private readonly IByteStream digest;

		private readonly IBlobReader entropySource;

		private readonly int securityStrength;

		private readonly int seedLength;

		private byte[] state;

		private byte[] constant;

		private long reseedCounter;

		static CounterModeEncryptor()
		{
			CounterModeEncryptor.one = new byte[]
			{
				1
			};
			CounterModeEncryptor.maxReseedCount = 140737488355328L;
			CounterModeEncryptor.maxBitsPerRequest = 262144;
			CounterModeEncryptor.seedLengths = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			CounterModeEncryptor.seedLengths.Add(StringTable.Get(-301426713), 440);
			CounterModeEncryptor.seedLengths.Add(StringTable.Get(-301765538), 440);
			CounterModeEncryptor.seedLengths.Add(StringTable.Get(-301426693), 440);
			CounterModeEncryptor.seedLengths.Add(StringTable.Get(-301844563), 440);
			CounterModeEncryptor.seedLengths.Add(StringTable.Get(-301844545), 440);
			CounterModeEncryptor.seedLengths.Add(StringTable.Get(-301765560), 888);
			CounterModeEncryptor.seedLengths.Add(StringTable.Get(-301426699), 888);
		}

		public CounterModeEncryptor(IByteStream digest, int securityStrength, IBlobReader entropySource, byte[] personalization, byte[] nonce)
		{
			// securityStrength may not exceed the digest's key size, and the entropy source's
			// Length() must reach securityStrength.
			if (securityStrength > CipherKeyDerivation.GetKeySize(digest))
			{
				throw new ArgumentException(StringTable.Get(-301846056));
			}
			if (entropySource.Length() < securityStrength)
			{
				throw new ArgumentException(StringTable.Get(-301844806));
			}
			this.digest = digest;
			this.entropySource = entropySource;
			this.securityStrength = securityStrength;
			// A digest name not in seedLengths makes this lookup throw KeyNotFoundException.
			this.seedLength = CounterModeEncryptor.seedLengths[digest.ReadText()];
			byte[] entropy = this.GetEntropy();
			byte[] seedMaterial = ArrayCopier.Concat(new byte[][]
			{
				entropy,
				nonce,
				personalization
			});
			this.state = new byte[(this.seedLength + 7) / 8];
			CipherKeyDerivation.DeriveKeyCounterMode(this.digest, seedMaterial, this.seedLength, this.state);
			// The constant is derived from a zero byte followed by the state; the first byte of
			// the new array is left at zero.
			byte[] array2 = new byte[this.state.Length + 1];
			Array.Copy(this.state, 0, array2, 1, this.state.Length);
			this.constant = new byte[(this.seedLength + 7) / 8];
			CipherKeyDerivation.DeriveKeyCounterMode(this.digest, array2, this.seedLength, this.constant);
			this.reseedCounter = 1L;
		}

		public int BlockSize()
		{
			return this.digest.Position() * 8;
		}

		public int Encrypt(byte[] output, int offset, int length, byte[] additionalInput, bool predictionResistant)
		{
			int num = length * 8;
			if (num > CounterModeEncryptor.maxBitsPerRequest)
			{
				throw new ArgumentException(StringTable.Get(-301844979) + CounterModeEncryptor.maxBitsPerRequest, StringTable.Get(-301844600));
			}
			if (this.reseedCounter > CounterModeEncryptor.maxReseedCount)
			{
				return -1;
			}
			// With prediction resistance the state is reseeded first using additionalInput, which
			// is then dropped so it is not mixed in twice.
			if (predictionResistant)
			{
				this.Decrypt(additionalInput);
				additionalInput = null;
			}
			// Extra input is mixed in by adding Hash(0x02 || state || input) to the state.
			if (additionalInput != null)
			{
				byte[] array = new byte[1 + this.state.Length + additionalInput.Length];
				array[0] = 2;
				Array.Copy(this.state, 0, array, 1, this.state.Length);
				Array.Copy(additionalInput, 0, array, 1 + this.state.Length, additionalInput.Length);
				byte[] array2 = this.Hash(array);
				this.AddTo(this.state, array2);
			}
			// Output is taken from the state before the update below, so the update only affects
			// the next request.
			byte[] array3 = this.Generate(this.state, length);
			// The state then advances by Hash(0x03 || state), the constant and the 4-byte counter,
			// each added modulo the state length.
			byte[] array4 = new byte[this.state.Length + 1];
			Array.Copy(this.state, 0, array4, 1, this.state.Length);
			array4[0] = 3;
			byte[] array5 = this.Hash(array4);
			this.AddTo(this.state, array5);
			this.AddTo(this.state, this.constant);
			byte[] array6 = new byte[4];
			ByteConverter2.UInt32ToBytes((uint)this.reseedCounter, array6);
			this.AddTo(this.state, array6);
			this.reseedCounter += 1L;
			Array.Copy(array3, 0, output, offset, length);
			return num;
		}

		private byte[] GetEntropy()
		{
			byte[] array = this.entropySource.Read();
			// Requires ceil(strength / 8) bytes: a strength of 256 needs 32.
			if (array.Length < (this.securityStrength + 7) / 8)
			{
				throw new InvalidOperationException(StringTable.Get(-301844933));
			}
			return array;
		}

		/// <summary>
		/// Adds value into target as big-endian numbers aligned at the right end; carries move
		/// leftward and a carry out of the first byte is dropped. Example: {0x00, 0xFF} plus {0x01}
		/// gives {0x01, 0x00}. value must not be longer than target.
		/// </summary>
		private void AddTo(byte[] target, byte[] value)
		{
			int num = target.Length - value.Length;
			uint num2 = 0u;
			int num3 = value.Length;
			while (--num3 >= 0)
			{
				num2 += (uint)target[num + num3] + (uint)value[num3];
				target[num + num3] = (byte)num2;
				num2 >>= 8;
			}
			num3 = num;
			while (--num3 >= 0)
			{
				num2 += (uint)target[num3];
				target[num3] = (byte)num2;
				num2 >>= 8;
			}
		}

		/// <summary>
		/// The new state is derived from 0x01 || state || fresh entropy || additionalInput, the
		/// constant from 0x00 || new state, and the counter returns to 1.
		/// </summary>
		public void Decrypt(byte[] additionalInput)
		{
			byte[] entropy = this.GetEntropy();
			byte[] seedMaterial = ArrayCopier.Concat(new byte[][]
			{
				CounterModeEncryptor.one,
				this.state,
				entropy,
				additionalInput
			});
			CipherKeyDerivation.DeriveKeyCounterMode(this.digest, seedMaterial, this.seedLength, this.state);
			byte[] array2 = new byte[this.state.Length + 1];
			array2[0] = 0;
			Array.Copy(this.state, 0, array2, 1, this.state.Length);
			CipherKeyDerivation.DeriveKeyCounterMode(this.digest, array2, this.seedLength, this.constant);
			this.reseedCounter = 1L;
		}

		private void HashInto(byte[] input, byte[] output)
		{
			this.digest.WriteBytes(input, 0, input.Length);
			this.digest.ReadBytes(output, 0);
		}

		private byte[] Hash(byte[] input)
		{
			byte[] array = new byte[this.digest.Position()];
			this.HashInto(input, array);
			return array;
		}

		/// <summary>
		/// Hashes a copy of the seed, adding 1 to it after each block. Example: length 70 with
		/// 32-byte blocks runs i = 0, 1, 2 and copies 32, 32 and 6 bytes.
		/// </summary>
		private byte[] Generate(byte[] seed, int length)
		{
			int blockSizeInBytes = this.digest.Position();
			int num = length / blockSizeInBytes;
			byte[] array = (byte[])seed.Clone();
			byte[] array2 = new byte[length];
			byte[] array3 = new byte[blockSizeInBytes];
			for (int i = 0; i <= num; i++)
			{
				this.HashInto(array, array3);
				int num2 = Math.Min(blockSizeInBytes, length - i * blockSizeInBytes);
				Array.Copy(array3, 0, array2, i * blockSizeInBytes, num2);
				this.AddTo(array, CounterModeEncryptor.one);
			}
			return array2;
		}
	}
}
