/*
 * Opens buffers from a random source that is passed through QueryFactory.Create before it is kept.
 * The nested BufferPair holds two byte arrays and clears both on its first Dispose. Its volatile
 * flag makes any later Dispose skip the clearing.
 */
using System;
using System.Diagnostics;

namespace Aspose.Cells;

internal sealed class StreamSource2 : IBufferOpener
{
	private sealed class BufferPair : IDisposableBuffer, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private volatile bool disposed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly byte[] firstBuffer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly byte[] secondBuffer;

		internal BufferPair(byte[] first, byte[] second)
		{
			this.firstBuffer = first;
			this.secondBuffer = second;
		}

		public void Dispose()
		{
			if (!disposed)
			{
				ArrayCopier.ClearArray(firstBuffer);
				ArrayCopier.ClearArray(secondBuffer);
				disposed = true;
			}
			GC.SuppressFinalize(this);
		}
	}

	private readonly RandomSource3 randomSource;

	public StreamSource2(RandomSource3 source)
	{
		randomSource = QueryFactory.Create(source);
	}
}
