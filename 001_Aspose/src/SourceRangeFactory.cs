/// <summary>
/// Stores an identifier, an optional RandomSource3 (null when omitted) and an int option (-1 when
/// omitted), and CreateCursor builds a new OperandFactory from those three values on every call.
/// </summary>
internal sealed class SourceRangeFactory
{
	readonly RandomSource3 random;
	readonly ObjectIdentifier identifier;
	readonly int option;

	public SourceRangeFactory(ObjectIdentifier id) : this (null, id)
	{
	}

	public SourceRangeFactory(ObjectIdentifier id, int d) : this (null, id, d)
	{
	}

	public SourceRangeFactory(RandomSource3 source, ObjectIdentifier id)
	{
		this.random = source;
		identifier = id;
		option = -1;
	}

	public SourceRangeFactory(RandomSource3 source, ObjectIdentifier id, int value)
	{
		this.random = source;
		identifier = id;
		option = value;
	}

	public IEncodingAware CreateCursor()
	{
		return new OperandFactory(identifier, option, random);
	}
}
