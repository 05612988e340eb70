/// <summary>
/// Builds a decoding result from one of two sources: a byte stream, either opened from a DataSource
/// token or passed in, or an in-memory reader over a byte array. If a stream is set, it is the one
/// used. Handle takes the options from the parent context's cipher and gets the data bytes by
/// passing the key through the parent context. It then wraps the decoder, options and data in the
/// result. Subclasses may override both lookups.
/// </summary>
internal class ReaderFactory : FactoryBase2
{
	private readonly FormulaContext2 parentStorage;

	private ByteStreamSource stream = null;

	private ByteReader reader = null;

	public ReaderFactory(DataSource path, FormulaContext2 parentStorage)
		: this(new ByteStreamSource(path.Token()), parentStorage)
	{
	}

	public ReaderFactory(ByteStreamSource stream, FormulaContext2 parentStorage)
	{
		this.stream = stream;
		this.parentStorage = parentStorage;
	}

	public ReaderFactory(byte[] data, FormulaContext2 parentStorage)
	{
		reader = new ByteReader(data);
		this.parentStorage = parentStorage;
	}

	public EncryptionResult Handle(ByteBuffer9 key, RandomSource3 random)
	{
		FunctionWrapper options = ResolveOptions();
		byte[] data = ResolveData(key);
		Decoder2 decoder;
		if (stream != null)
		{
			decoder = new Decoder2(stream);
		}
		else
		{
			decoder = new Decoder2(reader);
		}
		return new EncryptionResult(new DecoderCore(decoder, options, new BigIntegerValue(data)));
	}

	protected virtual FunctionWrapper ResolveOptions()
	{
		return (FunctionWrapper)parentStorage.GetCipher();
	}

	protected virtual byte[] ResolveData(ByteBuffer9 key)
	{
		return parentStorage.Create(key.ToArray()).ToBytes();
	}
}
