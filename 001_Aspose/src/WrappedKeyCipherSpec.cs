/*
 * Holds key bytes for a codec whose code is 1800. CreateTransform wraps them, with a
 * CipherAlgorithm built from the domain and the factory's random source, into a SessionContext
 * behind a FillWriter.
 */
using System;

internal sealed class WrappedKeyCipherSpec : FactoryBase
{
	private readonly byte[] wrappedKey;

	[Obsolete("Will be removed")]
	public WrappedKeyCipherSpec(CryptoFactory2 factory, EcDomain domain, byte[] rawBytes)
		: base(factory, domain)
	{
		this.wrappedKey = ArrayCopier.Clone(rawBytes);
	}

	public WrappedKeyCipherSpec(CryptoFactory2 factory, EcDomain domain, int code)
		: base(factory, domain)
	{
		// Only code 1800 is accepted, and its bytes come from decoding a table string with
		// TextCodec2.
		if (1800 != code)
		{
			throw new ArgumentException(CodecHelper.FormatCode(code) + StringTable.Get(-301650988), StringTable.Get(-301651142));
		}
		this.wrappedKey = TextCodec2.Decode(StringTable.Get(-301607908));
	}

	public override IStreamSource CreateTransform(Codec codec)
	{
		if (codec == null || CodecHelper.GetCode(codec) != 1800)
		{
			string message = StringTable.Get(-301378008);
			// For a null codec the text is null, which concatenates as empty, so the message
			// stands alone.
			string text = codec == null ? null : codec.ToString();
			throw new InvalidOperationException(message + text);
		}
		PrefixedBuffer buffer = new PrefixedBuffer(new CipherAlgorithm(this.Domain, this.Factory.RandomSource()), this.wrappedKey);
		SessionContext context = new SessionContext();
		context.Configure(true, buffer);
		return new FillWriter(context);
	}
}
