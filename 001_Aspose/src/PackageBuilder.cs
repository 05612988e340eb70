/// <summary>
/// Makes a Key32 from the random source taken from the scope and returns its scalar with the key,
/// so SetScope must run before Scope.
/// </summary>
internal sealed class PackageBuilder : IScopeHolder
{
	private RandomSource3 randomSource;

	public PackageBuilder()
	{
	}

	public void SetScope(RecordBase3 scope)
	{
		randomSource = scope.bymx();
	}

	public OperandPair Scope()
	{
		Key32 key = new Key32(randomSource);
		return new OperandPair(key.ToScalar(), key);
	}
}
