/*
 * Implements the cipher transform for CascadeCipher. TransformBlock copies the input into the
 * output buffer, ensures the per-algorithm transforms exist, and then encrypts or decrypts that
 * output in place, as the direction flag chooses. TransformFinalBlock runs TransformBlock on a new
 * array of the same length, so it adds and removes no padding.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Runtime.ConstrainedExecution;

internal sealed partial class CascadeCipher
{
	private sealed partial class CascadeTransform : ICryptoTransform, IDisposable
	{
		private readonly byte[] key;

		private readonly byte[] iv;

		private readonly SymmetricAlgorithm[] algorithms;

		private ICryptoTransform[] transforms;

		private readonly bool encrypting;

		private readonly int blockSize;

		public CascadeTransform(SymmetricAlgorithm[] A_0, byte[] A_1, byte[] A_2, bool A_3)
		{
			key = A_1;
			iv = A_2;
			algorithms = A_0;
			encrypting = A_3;
			// Block size in bytes comes from the last algorithm. CascadeCipher sorts that one to
			// have the largest block, so a 128-bit block gives 16.
			blockSize = A_0[A_0.Length - 1].BlockSize / 8;
		}

		public int InputBlockSize
		{
			get
			{
				return blockSize;
			}
		}

		public int OutputBlockSize
		{
			get
			{
				return blockSize;
			}
		}

		public bool CanTransformMultipleBlocks
		{
			get
			{
				return true;
			}
		}

		public bool CanReuseTransform
		{
			get
			{
				return true;
			}
		}

		public void Dispose()
		{
			if (transforms != null)
			{
				ICryptoTransform[] array = transforms;
				foreach (ICryptoTransform cryptoTransform in array)
				{
					if (cryptoTransform != null)
					{
						cryptoTransform.Dispose();
					}
				}
				transforms = null;
			}
		}

		public byte[] TransformFinalBlock(byte[] A_0, int A_1, int A_2)
		{
			byte[] array = new byte[A_2];
			TransformBlock(A_0, A_1, A_2, array, 0);
			return array;
		}

		public int TransformBlock(byte[] A_0, int A_1, int A_2, byte[] A_3, int A_4)
		{
			// The copy comes first so the cascade can work in place on the output. The returned
			// count is always the input length.
			Buffer.BlockCopy(A_0, A_1, A_3, A_4, A_2);
			EnsureTransforms();
			if (encrypting)
			{
				EncryptBlocks(A_3, A_4, A_2);
			}
			else
			{
				DecryptBlocks(A_3, A_4, A_2);
			}
			return A_2;
		}
	}
}
