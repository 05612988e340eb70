/*
 * Wraps a byte array and exposes its length and whole or partial copies into caller-supplied
 * arrays.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class ByteBuffer8 : ByteSequenceBase
	{
		private readonly byte[] data;

		public void CopyRangeTo(byte[] target, int offset, int count)
		{
			ArrayCopier.acrw(data, target, offset, count);
		}

		public void CopyTo(byte[] target, int offset)
		{
			data.CopyTo(target, offset);
		}

		public int GetLength()
		{
			return data.Length;
		}
	}
}
