/*
 * Produces transformed output for a key of one fixed size code, which the constructor checks and
 * each call checks again. Each call builds a fresh channel chain over a cipher sized from that
 * code, configures it with the domain and a random source, writes the whole input and returns the
 * buffered result.
 */
using System;

internal sealed class DeflateFilter : FactoryBase
{
	private readonly int keySizeBits;

	public DeflateFilter(CryptoFactory2 factory, EcDomain domain, int keySizeBits) : base(factory, domain)
	{
		if (!CodecHelper.IsDataCode(keySizeBits))
		{
			throw new ArgumentException(CodecHelper.FormatCode(keySizeBits) + " is an invalid key size.", "keySizeBits");
		}
		this.keySizeBits = keySizeBits;
	}

	public override byte[] ApplyTransform(Codec key, byte[] input)
	{
		if (key == null || CodecHelper.GetCode(key) != keySizeBits)
		{
			string message = "Invalid key.  Expected a 128-bit key, got: ";
			Codec actual = key;
			string description;
			if (key == null)
			{
				description = null;
			}
			else
			{
				description = actual.ToString();
			}
			throw new InvalidOperationException(message + description);
		}
		int size = CodecHelper.GetRecordSize(keySizeBits);
		IBinaryChannel channel = new DeflateCompressor(new Deflater(new ArrayBuffer(Factory.CreateCipher(size))), new ChecksumImpl());
		channel.Configure(true, new CipherAlgorithm(Domain, Factory.RandomSource()));
		channel.WriteBytes(input, 0, input.Length);
		try
		{
			return channel.Buffer();
		}
		catch (BinaryFormatException ex)
		{
			throw new ShortCodeException(80, ex);
		}
	}
}
