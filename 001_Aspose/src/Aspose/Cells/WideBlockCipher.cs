/*
 * Wraps and unwraps byte data with half-block registers over an inner block cipher; Init fixes the
 * direction and key, and only Wrap (true) or TransformBlock (false) may follow. Wrap appends a
 * zero block, takes the first half-block as a register and the rest as a list, and runs six steps
 * per list entry, each passing register plus first entry through the cipher and XOR-ing in a step
 * counter. TransformBlock runs the steps backwards with falling counters, then requires the
 * trailing block to be all zero and strips it.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
	internal sealed class WideBlockCipher : IBinaryCodec
	{
		private ByteBuffer9 key;

		private BlockCipher4 cipher;

		/// <summary>
		/// Direction set in Init: true permits only Wrap, false only TransformBlock.
		/// </summary>
		private bool forWrapping;

		private int blockSize;

		public WideBlockCipher(int c)
		{
			cipher = new BlockCipher4(c);
			key = null;
			// The argument is in bits, so 128 gives 16-byte blocks and 8-byte half-blocks.
			blockSize = c / 8;
		}

		[SpecialName]
		public string AlgorithmName()
		{
			return StringTable.Get(-301798477);
		}

		public void Init(bool c, CipherParameters e)
		{
			forWrapping = c;
			if ((object)e is ByteBuffer9)
			{
				key = (ByteBuffer9)(object)e;
				cipher.Init(c, (CipherParameters)key);
				return;
			}
			throw new ArgumentException(StringTable.Get(-301798502));
		}

		public byte[] Wrap(byte[] c, int e, int g)
		{
			if (!forWrapping)
			{
				throw new InvalidOperationException(StringTable.Get(-301798424));
			}
			if (g % blockSize != 0)
			{
				throw new ArgumentException(StringTable.Get(-301798443));
			}
			// Half-block count of the padded buffer, which is the input plus one zero block. With
			// g = 16 and 16-byte blocks this gives 4 halves (one register and three list entries)
			// and (4 - 1) * 6 = 18 steps.
			int num = 2 * (1 + g / blockSize);
			byte[] array = new byte[g + blockSize];
			Array.Copy(c, e, array, 0, g);
			byte[] array2 = new byte[blockSize / 2];
			Array.Copy(array, 0, array2, 0, blockSize / 2);
			List<byte[]> list = new List<byte[]>();
			int num2 = array.Length - blockSize / 2;
			int num3 = blockSize / 2;
			while (num2 != 0)
			{
				byte[] array3 = new byte[blockSize / 2];
				Array.Copy(array, num3, array3, 0, blockSize / 2);
				list.Add(array3);
				num2 -= blockSize / 2;
				num3 += blockSize / 2;
			}
			int num4 = (num - 1) * 6;
			for (int i = 0; i < num4; i++)
			{
				Array.Copy(array2, 0, array, 0, blockSize / 2);
				Array.Copy(list[0], 0, array, blockSize / 2, blockSize / 2);
				// Each step runs register plus first list entry through the cipher and XORs the
				// 1-based step counter into the right half. That right half becomes the new
				// register, the list shifts left, and the left half goes last.
				cipher.ProcessBlock(array, 0, array, 0);
				byte[] array4 = ByteConverter2.ToBytes((uint)(i + 1));
				for (int j = 0; j < array4.Length; j++)
				{
					int num5 = j + blockSize / 2;
					array[num5] ^= array4[j];
				}
				Array.Copy(array, blockSize / 2, array2, 0, blockSize / 2);
				for (int k = 2; k < num; k++)
				{
					Array.Copy(list[k - 1], 0, list[k - 2], 0, blockSize / 2);
				}
				Array.Copy(array, 0, list[num - 2], 0, blockSize / 2);
			}
			Array.Copy(array2, 0, array, 0, blockSize / 2);
			num3 = blockSize / 2;
			for (int l = 0; l < num - 1; l++)
			{
				Array.Copy(list[l], 0, array, num3, blockSize / 2);
				num3 += blockSize / 2;
			}
			return array;
		}

		public byte[] TransformBlock(byte[] c, int e, int g)
		{
			if (forWrapping)
			{
				throw new InvalidOperationException(StringTable.Get(-301798607));
			}
			if (g % blockSize != 0)
			{
				throw new ProcessingBaseException(StringTable.Get(-301798628) + blockSize + StringTable.Get(-301790749));
			}
			if (g < blockSize)
			{
				throw new PaddingException(StringTable.Get(-301820531));
			}
			// The input holds num half-blocks; counters run from num4 down to 1 so each step
			// undoes one Wrap step in reverse order.
			int num = 2 * g / blockSize;
			byte[] array = new byte[g];
			Array.Copy(c, e, array, 0, g);
			byte[] array2 = new byte[blockSize / 2];
			Array.Copy(array, 0, array2, 0, blockSize / 2);
			List<byte[]> list = new List<byte[]>();
			int num2 = array.Length - blockSize / 2;
			int num3 = blockSize / 2;
			while (num2 != 0)
			{
				byte[] array3 = new byte[blockSize / 2];
				Array.Copy(array, num3, array3, 0, blockSize / 2);
				list.Add(array3);
				num2 -= blockSize / 2;
				num3 += blockSize / 2;
			}
			int num4 = (num - 1) * 6;
			for (int i = 0; i < num4; i++)
			{
				Array.Copy(list[num - 2], 0, array, 0, blockSize / 2);
				Array.Copy(array2, 0, array, blockSize / 2, blockSize / 2);
				byte[] array4 = ByteConverter2.ToBytes((uint)(num4 - i));
				for (int j = 0; j < array4.Length; j++)
				{
					int num5 = j + blockSize / 2;
					array[num5] ^= array4[j];
				}
				cipher.ProcessBlock(array, 0, array, 0);
				Array.Copy(array, 0, array2, 0, blockSize / 2);
				for (int k = 2; k < num; k++)
				{
					Array.Copy(list[num - k - 1], 0, list[num - k], 0, blockSize / 2);
				}
				Array.Copy(array, blockSize / 2, list[0], 0, blockSize / 2);
			}
			Array.Copy(array2, 0, array, 0, blockSize / 2);
			num3 = blockSize / 2;
			for (int l = 0; l < num - 1; l++)
			{
				Array.Copy(list[l], 0, array, num3, blockSize / 2);
				num3 += blockSize / 2;
			}
			byte b = 0;
			// The trailing block must come back all zero, matching the zero block Wrap appended,
			// and it is dropped from the result.
			for (int m = array.Length - blockSize; m < array.Length; m++)
			{
				b |= array[m];
			}
			if (b != 0)
			{
				throw new PaddingException(StringTable.Get(-301798549));
			}
			return ArrayCopier.CopyRange(array, 0, array.Length - blockSize);
		}
	}
}
