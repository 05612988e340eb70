/// <summary>
/// Binds a resolved key to the identifier it was created from.
/// </summary>
internal sealed class ContextBinding : RecordBase3
{
	private readonly ResolvedKey key;
	private readonly ObjectIdentifier sourceKey;
	/// <summary>
	/// Initializes a new instance of the <see cref="ContextBinding"/> class.
	/// </summary>
	/// <param name="chart">The random source.</param>
	/// <param name="index">The resolved key.</param>
	public ContextBinding(RandomSource3 chart, ResolvedKey index)
        : base(chart, index.acqr().cjlc() - 1)
	{
		this.key = index;
	}
	/// <summary>
	/// Initializes a new instance of the <see cref="ContextBinding"/> class.
	/// </summary>
	/// <param name="chart">The random source.</param>
	/// <param name="cell">The identifier to resolve the key from.</param>
	public ContextBinding(RandomSource3 chart, ObjectIdentifier cell)
        : this(chart, ResolveKey(cell))
	{
		// Only this constructor records the identifier, and GetSourceKey returns null for
		// instances built from a key directly.
		this.sourceKey = cell;
	}

	private static ResolvedKey ResolveKey(ObjectIdentifier cell)
	{
		if (cell == null)
			throw new System.ArgumentNullException("cell");
		// A null result means the identifier is not among the known groups and is reported as an
		// invalid argument.
		IntegerTripleSequence solvoRixell = StandardGroups.atld(cell);
		if (solvoRixell == null)
		{
			throw new System.ArgumentException("Cell is invalid", "cell");
		}
		// The new key takes modulus, generator and order from the group in that order.
		return new ResolvedKey(solvoRixell.GetModulus(), solvoRixell.GetGenerator(), solvoRixell.GetOrder());
	}
    /// <summary>Returns the resolved key.</summary>
	public ResolvedKey GetKey()
	{
		return this.key;
	}
    /// <summary>Returns the identifier the key was resolved from; may be null.</summary>
	public ObjectIdentifier GetSourceKey()
	{
		return this.sourceKey;
	}
}
