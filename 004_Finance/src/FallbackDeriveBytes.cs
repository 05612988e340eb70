/*
 * Derives key bytes from a password and salt, using Rfc2898DeriveBytes unless it fails and
 * otherwise PasswordDeriveBytes with SHA1 and the same inputs. The failure flag is static, so
 * after one failure in any instance, every later construction and GetBytes call in the process
 * goes straight to PasswordDeriveBytes.
 */
using System;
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
			catch
			{
				FallbackDeriveBytes.useFallback = true;
			}
		}
		if (this.inner == null)
		{
			this.inner = new PasswordDeriveBytes(password, salt, "SHA1", iterations);
		}
	}

	public override byte[] GetBytes(int cb)
	{
		byte[] result = null;
		if (!FallbackDeriveBytes.useFallback)
		{
			try
			{
				result = this.inner.GetBytes(cb);
			}
			catch
			{
				FallbackDeriveBytes.useFallback = true;
			}
		}
		if (result == null)
		{
			// A failed Rfc2898 instance is replaced by a new PasswordDeriveBytes, whose output
			// starts again from its first byte.
			if (!(this.inner is PasswordDeriveBytes))
			{
				this.inner = new PasswordDeriveBytes(this.password, this.salt, "SHA1", this.iterations);
			}
			result = this.inner.GetBytes(cb);
		}
		return result;
	}

	public override void Reset()
	{
		throw new NotSupportedException();
	}

	private static volatile bool useFallback;

	private DeriveBytes inner;

	private readonly byte[] password;

	private readonly byte[] salt;

	private readonly int iterations;
}
