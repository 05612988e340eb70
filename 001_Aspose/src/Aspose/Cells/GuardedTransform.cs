/*
 * Runs each block through the adapter's engine when that engine is an IDecompressor. Any other
 * engine throws InvalidOperationException. A PaddingException is rethrown as ShortCodeException
 * built from 20 and the caught exception.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class GuardedTransform : CryptoTransformAdapter
	{
		internal GuardedTransform(IDecompressor decompressor, bool mode)
			: base(decompressor, mode)
		{
		}

		public override int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
		{
			IDecompressor decompressor = ((!(base.engine is IDecompressor)) ? null : ((IDecompressor)base.engine));
			if (decompressor == null)
			{
				throw new InvalidOperationException();
			}
			try
			{
				return decompressor.bpmu(input, inputOffset, inputCount, output, outputOffset);
			}
			catch (PaddingException ex)
			{
				throw new ShortCodeException(20, ex);
			}
		}
	}
}
