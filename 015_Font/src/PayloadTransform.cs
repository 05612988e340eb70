using System;
using System.Security.Cryptography;

/// Transforms data either with the internal compressor or with a SHA-256 hash.
internal sealed class PayloadTransform
{
	/// Applies the transform selected by the mode.
	/// <param name="mode">The transform mode.</param>
	/// <param name="data">The data to transform.</param>
	/// <returns>The transformed data.</returns>
	internal static byte[] ApplyTransform(CryptoMode mode, byte[] data)
	{
		// Only two modes are handled; any other CryptoMode value falls through to the
		// ArgumentException.
		if (mode == CryptoMode.Compress)
		{
			return new Compressor().Compress(data);
		}
		if (mode == CryptoMode.Sha256)
		{
			// The hash is always 32 bytes, whatever the input length.
			using (SHA256 sha = SHA256.Create())
			{
				return sha.ComputeHash(data);
			}
		}
		throw new ArgumentException("algorithm");
	}
}
