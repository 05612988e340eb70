/*
 * Checks data for a compressed image using a key size fixed at construction, which CodecHelper
 * must accept. Check passes the data through a signer built on a cipher sized by
 * CodecHelper.GetRecordSize. It returns what TryWrite reports for the image's data.
 */
using System;

internal sealed class BlockCipherEncryptor : StreamWriterBase
{
	private readonly int keySize;

	public BlockCipherEncryptor(CryptoFactory2 factory, PrimeGroupParameters mode, int keySizeInBits)
		: base(factory, mode)
	{
		if (!CodecHelper.IsStyleCode(keySizeInBits))
		{
			throw new ArgumentException(CodecHelper.FormatCode(keySizeInBits) + " is not a valid AES key length", "keySizeInBits");
		}
		keySize = keySizeInBits;
	}

	public override bool Check(CompressedImage image, byte[] data)
	{
		Codec codec = image.GetEncoder();
		// A missing encoder, or one whose code differs from the key size, throws before any data
		// is processed.
		if (codec == null || CodecHelper.GetCode(codec) != keySize)
		{
			string text = "Invalid AES key: ";
			Codec keyCodec = codec;
			throw new InvalidOperationException(text + ((keyCodec != null) ? keyCodec.ToString() : null));
		}
		int num = CodecHelper.GetRecordSize(keySize);
		IByteStream stream = KeyInfo.CreateCipher(num);
		Iso9796Signer signer = Iso9796Signer.Create(new CipherWrapper(), stream);
		signer.Configure(false, DocumentInfo);
		signer.WriteBytes(data, 0, data.Length);
		return signer.TryWrite(image.GetData());
	}
}
