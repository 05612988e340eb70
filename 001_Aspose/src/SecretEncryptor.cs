/*
 * Opens a key by encapsulation: buffers of the lengths the key parameters define are filled from
 * the key's payload and the random source given at construction, then returned together in a
 * disposable CipherResult.
 */
using System;
using System.Diagnostics;

internal sealed class SecretEncryptor : IBufferOpener
{
	private RandomSource3 engine;

	public SecretEncryptor(RandomSource3 cipher)
	{
		this.engine = cipher;
	}

	public IDisposableBuffer Open(FlagOperand key)
	{
		// Casting through object means any FlagOperand that is not a BinaryPayload4 throws
		// InvalidCastException.
		BinaryPayload4 input = (BinaryPayload4)(object)key;
		KeyParameters parameters = input.GetParameters().GetKeyParameters();
		byte[] encapsulation = new byte[parameters.GetEncapsulationLength()];
		byte[] secret = new byte[parameters.GetSecretLength()];
		parameters.Encapsulate(encapsulation, secret, input.payload, this.engine);
		// The secret is stored as sShare and the encapsulation as cShare.
		return new SecretEncryptor.CipherResult(secret, encapsulation);
	}

	public sealed partial class CipherResult : IDisposableBuffer, IDisposable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private volatile bool _disposed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] sShare;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] cShare;

		public CipherResult(byte[] sShare, byte[] cShare)
		{
			this.sShare = sShare;
			this.cShare = cShare;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
