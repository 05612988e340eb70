/// <summary>
/// Builds a ReaderFactory from three kinds of input: a DataSource becomes a ByteStreamSource over
/// source.xlf(), while a ByteStreamSource or byte array passes straight to the base.
/// </summary>
internal sealed class ByteStreamWrapper : ReaderFactory
{
	public ByteStreamWrapper(DataSource source, FormulaContext2 context)
		: base(new ByteStreamSource(source.xlf()), context)
	{
	}

	public ByteStreamWrapper(ByteStreamSource source, FormulaContext2 context)
		: base(source, context)
	{
	}

	public ByteStreamWrapper(byte[] data, FormulaContext2 context)
		: base(data, context)
	{
	}
}
