/// <summary>
/// Wraps a SourceObject value for equality checks. Two wrappers are equal if they are the same
/// instance, or if their btla values match and the wrapped values are equal. The hash adds the
/// value's byte form to 391, and Clone makes a new wrapper around the same value.
/// </summary>
internal sealed class EquatableWrapper : EquatableBase
{
	private SourceObject source;

	public EquatableWrapper(SourceObject value)
		: base(EquatableBase.ValueKind.Source)
	{
		source = value;
	}

	public SourceObject GetSource()
	{
		return source;
	}

	public void SetSource(SourceObject value)
	{
		source = value;
	}

	public override EquatableBase Clone()
	{
		return new EquatableWrapper(source);
	}

	public override int GetHashCode()
	{
		return 391 + (byte)source;
	}

	public override bool Equals(EquatableBase other)
	{
		if (other == null)
		{
			return false;
		}
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		if (btla() != other.btla())
		{
			return false;
		}
		return source == ((EquatableWrapper)other).source;
	}
}
