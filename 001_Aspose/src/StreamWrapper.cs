/// <summary>
/// Holds one non-null EncodedSource. ReadValue parses that source's encoded content into a
/// FlagOperand. The Try and Write pairs build a ContentSource from the source's parameters plus a
/// FlagOperand or a factory, then pass it with the source's content and signature to
/// ConversionHelper2.Check.
/// </summary>
internal sealed class StreamWrapper
{
	private readonly EncodedSource source;
	public StreamWrapper(byte[] pk)
		: this(EncodedSource.FromObject(pk))
	{
	}
	public StreamWrapper(EncodedSource pk)
	{
		source = ((pk != null) ? pk : throw new System.ArgumentNullException(StringTable.GetString(-301833697)));
	}
	public FlagOperand ReadValue()
	{
		return KeyParser.Parse(source.GetContent().GetEncoded());
	}
	public bool TryWriteFlq(FlagOperand pk)
	{
		return TryWrite(new SourceReader(source.GetParameters(), pk));
	}
	public bool TryWriteCvw(ContentFactory pk)
	{
		return TryWrite(pk.Create(source.GetParameters()));
	}
	public EncodedSource GetSource()
	{
		return source;
	}
	public void WriteFlq(FlagOperand pk)
	{
		WriteOrThrow(new SourceReader(source.GetParameters(), pk));
	}
	public void WriteCvw(ContentFactory pk)
	{
		WriteOrThrow(pk.Create(source.GetParameters()));
	}
	/// <summary>
	/// The Write variants turn a false result from Check into a CustomException, while the Try
	/// variants return that result.
	/// </summary>
	private void WriteOrThrow(ContentSource pk)
	{
		if (!TryWrite(pk))
		{
			throw new CustomException(StringTable.GetString(-301833708));
		}
	}
	private bool TryWrite(ContentSource pk)
	{
		return ConversionHelper2.Check(pk, source.GetContent(), source.GetSignature());
	}
}
