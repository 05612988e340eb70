/*
 * Derives key bytes from a password, salt and iteration count through Rfc2898DeriveBytes, and
 * switches to KeyDeriver when that class throws. The static useFallback flag is shared by every
 * instance. Once any construction or GetBytes call fails, all later instances and calls skip
 * Rfc2898DeriveBytes. Reset is not supported.
 */
using System;
using System.Diagnostics;
using System.Security.Authentication;
using System.Security.Cryptography;

internal sealed class FallbackDeriveBytes : DeriveBytes
{
	public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations)
	{
		this.password = password;
		this.salt = salt;
		this.iterations = iterations;
		if (!FallbackDeriveBytes.useFallback)
		{
			try
			{
				this.inner = new Rfc2898DeriveBytes(password, salt, iterations);
			}
			catch (Exception)
			{
				FallbackDeriveBytes.useFallback = true;
			}
		}
		if (this.inner == null)
		{
			this.inner = new KeyDeriver(password, salt, iterations);
		}
	}

	public override byte[] GetBytes(int count)
	{
		byte[] result = null;
		if (!FallbackDeriveBytes.useFallback)
		{
			try
			{
				result = this.inner.GetBytes(count);
			}
			catch (Exception)
			{
				FallbackDeriveBytes.useFallback = true;
			}
		}
		// This branch runs when the flag was already set or the call above failed. Each such call
		// builds a new KeyDeriver from the stored password, salt and iterations before reading
		// count bytes.
		if (result == null)
		{
			this.inner = new KeyDeriver(this.password, this.salt, this.iterations);
			result = this.inner.GetBytes(count);
		}
		return result;
	}

	public override void Reset()
	{
		throw new NotSupportedException();
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static volatile bool useFallback;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DeriveBytes inner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly byte[] password;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly byte[] salt;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int iterations;
}
