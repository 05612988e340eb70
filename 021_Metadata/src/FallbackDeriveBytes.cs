/*
 * Derives key bytes from a password, salt and iteration count with the platform's
 * Rfc2898DeriveBytes, and moves to ManagedDeriveBytes when its construction or GetBytes throws.
 * The failure flag is static, so one failure sends every later instance straight to the managed
 * class.
 */
using System;
using System.Security.Cryptography;

internal sealed class FallbackDeriveBytes : DeriveBytes
{
	/// <summary>
	/// Volatile, so a failure seen on one thread also stops other threads from trying the platform
	/// class.
	/// </summary>
	private static volatile bool systemDeriveFailed;

	private DeriveBytes inner;

	private readonly byte[] password;

	private readonly byte[] salt;

	private readonly int iterations;

	public FallbackDeriveBytes(byte[] password, byte[] salt, int iterations)
	{
		this.password = password;
		this.salt = salt;
		this.iterations = iterations;
		if (!systemDeriveFailed)
		{
			try
			{
				inner = new Rfc2898DeriveBytes(password, salt, iterations);
			}
			catch
			{
				systemDeriveFailed = true;
			}
		}
		if (inner == null)
		{
			inner = new ManagedDeriveBytes(password, salt, iterations);
		}
	}

	public override byte[] GetBytes(int count)
	{
		byte[] array = null;
		if (!systemDeriveFailed)
		{
			try
			{
				array = inner.GetBytes(count);
			}
			catch
			{
				systemDeriveFailed = true;
			}
		}
		if (array == null)
		{
			if (!(inner is ManagedDeriveBytes))
			{
				inner = new ManagedDeriveBytes(password, salt, iterations);
			}
			array = inner.GetBytes(count);
		}
		return array;
	}

	public override void Reset()
	{
		// Reset is not supported, so each instance can only be read forward.
		throw new NotSupportedException();
	}
}
