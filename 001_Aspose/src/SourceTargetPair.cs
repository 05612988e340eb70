/// <summary>
/// Immutable pairing of a FormatPreset with an AlgorithmId, set once by the constructor.
/// </summary>
internal sealed class SourceTargetPair
{
	private readonly FormatPreset _source;

	private readonly AlgorithmId _target;

	public SourceTargetPair(FormatPreset source, AlgorithmId target)
	{
		_source = source;
		_target = target;
	}

	public FormatPreset GetSource()
	{
		return _source;
	}

	public AlgorithmId GetTarget()
	{
		return _target;
	}
}
