/*
 * Wraps a source stream so that reads pass through a block transform. The key value is the given
 * prefix bytes followed by the Base64-decoded tail, with exponent 65537.
 */
using System;
using System.IO;

internal static class StreamDecryptor
{
	private static readonly BigNumber publicExponent = BigNumber.mnl(65537uL);
	private static readonly PaddingScheme padding = new PaddingScheme();
	public static Stream DecryptStream(Stream source, byte[] keyPrefix, String encodedKey)
	{
		// Invalid Base64 throws FormatException before any stream is built.
		byte[] keyTail = System.Convert.FromBase64String(encodedKey);
		byte[] keyBytes = new byte[keyPrefix.Length + keyTail.Length];
		System.Buffer.BlockCopy(keyPrefix, 0, keyBytes, 0, keyPrefix.Length);
		System.Buffer.BlockCopy(keyTail, 0, keyBytes, keyPrefix.Length, keyTail.Length);
		// Sign 1 makes the joined bytes a non-negative number.
		FlaggedPair keyParameters = new FlaggedPair(false, new BigNumber(1, keyBytes), publicExponent);
		FallbackTransform transform = new FallbackTransform(false, keyParameters, false);
		BlockPadRemover padRemover = new BlockPadRemover(transform);
		int blockSize = padRemover.GetBlockSize();
		SpacingSettings settings = new SpacingSettings();
		// The pad remover's block size goes into the settings handed to the returned stream.
		settings.TopMargin(blockSize);
		SpacingSettings streamSettings = settings;
		return new CryptoStream(new StreamWrapper(source, padRemover), streamSettings, padding, false);
	}
}
