/// <summary>
/// Abstract FlagOperand that passes the flag to its base and keeps an eda source, returned by
/// GetSource.
/// </summary>
internal abstract class SourceHolderBase : FlagOperand
{
	private readonly eda source;

	internal SourceHolderBase(bool flag, eda source)
		: base(flag)
	{
		this.source = source;
	}

	public eda GetSource()
	{
		return source;
	}
}
