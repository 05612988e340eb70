/// <summary>
/// Immutable pairing of a HashKind with a CipherAlgorithm2, set once in the constructor and exposed
/// through two getters.
/// </summary>
internal sealed class ResourcePair
{
	public ResourcePair(HashKind hashKind, CipherAlgorithm2 algorithm)
	{
		this.primary = hashKind;
		this.secondary = algorithm;
	}

	public HashKind GetPrimary()
	{
		return this.primary;
	}

	public CipherAlgorithm2 GetSecondary()
	{
		return this.secondary;
	}

	private readonly HashKind primary;

	private readonly CipherAlgorithm2 secondary;
}
