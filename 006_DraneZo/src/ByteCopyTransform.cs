/*
 * Returns a new array holding the same bytes as the input; any extra arguments are ignored.
 */
using System;

internal sealed class ByteCopyTransform : ByteCodec2
{
		public byte[] CopyBytes(byte[] data, params object[] args)
		{
				byte[] array = new byte[data.Length];
				Array.Copy(data, array, data.Length);
				return array;
		}
}
