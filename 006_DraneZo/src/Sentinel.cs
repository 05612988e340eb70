internal sealed class Sentinel : ScriptValue2, System.IEquatable<Sentinel>
{
	public override object GetValue()
	{
		return null;
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1580452586);
	}

	/// <summary>
	/// A sentinel counts as the same as both the shared Undefined value and the shared Null value.
	/// </summary>
	protected internal override bool IsSameAs(ScriptValue2 other)
	{
		if ((object)ScriptValue2.Undefined == (object)other)
		{
			return true;
		}
		return (object)ScriptValue2.Null == (object)other;
	}

	public override bool Equals(object other)
	{
		return Equals(other as Sentinel);
	}

	public override bool Equals(ScriptValue2 other)
	{
		return Equals(other as Sentinel);
	}

	/// <summary>
	/// Any two non-null Sentinel instances are equal, and they all share one hash.
	/// </summary>
	public bool Equals(Sentinel other)
	{
		return (object)other != null;
	}

	public override int GetHashCode()
	{
		return typeof(Sentinel).GetHashCode();
	}
}
