/*
 * Opens a cipher payload into a disposable key bundle. It sizes a key buffer and a key-material
 * buffer from the payload's suite, and passes both buffers, the payload bytes and the random
 * source to the context's bzuz. It then wraps the acrq result for the block size in bytes (16 for
 * 128 bits) together with the material.
 */
using System;
using System.Diagnostics;

internal sealed class KeyDeriver : IBufferOpener
{
	public KeyDeriver(RandomSource3 random)
	{
		this.random = random;
	}

	public IDisposableBuffer Open(FlagOperand operand)
	{
		BinaryPayload5 payload = (BinaryPayload5)operand;
		CipherSuite suite = payload.agns();
		CipherContext3 context = suite.GetContext();
		byte[] key = new byte[suite.GetKeyBytes()];
		byte[] material = new byte[suite.GetMagicByteLength() + suite.GetKeyBytes()];
		byte[] payloadBytes = payload.PayloadBytes;
		context.bzuz(material, key, payloadBytes, this.random);
		return new KeyDeriver.DerivedKeyBundle(ArrayCopier.acrq(key, 0, suite.GetBlockBits() / 8), material);
	}

	private readonly RandomSource3 random;

	private sealed class DerivedKeyBundle : IDisposableBuffer, IDisposable
	{
		public DerivedKeyBundle(byte[] key, byte[] material)
		{
			this.key = key;
			this.material = material;
		}

		public void Dispose()
		{
			// The flag makes clearing run once; later Dispose calls only suppress finalization.
			if (!this.disposed)
			{
				ArrayCopier.acrr(this.key);
				ArrayCopier.acrr(this.material);
				this.disposed = true;
			}
			GC.SuppressFinalize(this);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private volatile bool disposed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] key;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] material;
	}
}
