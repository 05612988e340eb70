/*
 * Encrypts a byte range with a new AES-based block cipher on each call, keyed from the checked
 * group parameters and the factory's random source; padding failures are rethrown as
 * ShortCodeException.
 */
using System;

internal sealed class CipherTransform3 : CipherProcessor
{
	private readonly CryptoFactory2 cryptoFactory;

	private readonly PrimeGroupParameters parameters;

	internal CipherTransform3(CryptoFactory2 A_0, PrimeGroupParameters A_1)
	{
		cryptoFactory = A_0;
		parameters = ValidateParameters(A_1);
	}

	/// <summary>
	/// Null or invalid parameters are rejected with ArgumentException at construction, so Transform
	/// never receives them.
	/// </summary>
	private static PrimeGroupParameters ValidateParameters(PrimeGroupParameters A_0)
	{
		if (A_0 == null || A_0.IsInvalid())
		{
			throw new ArgumentException(StringTable.GetString(-301651028), StringTable.GetString(-301651069));
		}
		return A_0;
	}

	public byte[] Transform(byte[] buffer, int offset, int length)
	{
		try
		{
			BlockCipher cipher = new BlockCipher(new AesEngine());
			cipher.Initialize(forEncryption: true, new CipherAlgorithm(parameters, cryptoFactory.RandomSource()));
			return cipher.ProcessBlock(buffer, offset, length);
		}
		catch (PaddingException exception)
		{
			throw new ShortCodeException(80, exception);
		}
	}
}
