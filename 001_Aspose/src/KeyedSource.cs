/// <summary>
/// Pairs a FlagOperand flag with DsaParameters and an ObjectIdentifier key, which the two-argument
/// constructor sets to ChartRecordKeys.ChartKey019. Equality requires equal parameters, compared
/// with object.Equals so two nulls match, and FlagEquals, but ignores the key. The hash XORs the
/// parameters' hash into the base hash when parameters are non-null.
/// </summary>
internal class KeyedSource : FlagOperand
{
	private readonly DsaParameters parameters;

	private readonly ObjectIdentifier key;

	protected KeyedSource(bool flag, DsaParameters parameters)
		: this(flag, parameters, ChartRecordKeys.ChartKey019)
	{
	}

	protected KeyedSource(bool flag, DsaParameters parameters, ObjectIdentifier key)
		: base(flag)
	{
		this.parameters = parameters;
		this.key = key;
	}

	public DsaParameters GetSource()
	{
		return parameters;
	}

	public ObjectIdentifier GetKey()
	{
		return key;
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		KeyedSource other = obj as KeyedSource;
		if (other == null)
		{
			return false;
		}
		return MatchesSource(other);
	}

	protected bool MatchesSource(KeyedSource other)
	{
		if (object.Equals(parameters, other.parameters))
		{
			return FlagEquals(other);
		}
		return false;
	}

	public override int GetHashCode()
	{
		int hash = base.GetHashCode();
		if (parameters != null)
		{
			hash ^= parameters.GetHashCode();
		}
		return hash;
	}
}
