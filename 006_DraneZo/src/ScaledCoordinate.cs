/// <summary>
/// The ScaledCoordinate keeps a point-coordinate multiplied by a factor 10^5.
/// </summary>
internal sealed class ScaledCoordinate
{
	private readonly double _value;

	public ScaledCoordinate(double value)
	{
		_value = value;
	}

	/// <summary>
	/// FromValue scales the point by 100000, so 1.5 becomes 150000. The constructor stores its
	/// argument unchanged, so it expects an already scaled value.
	/// </summary>
	public static ScaledCoordinate FromValue(double point)
	{
		return new ScaledCoordinate(point * 100000);
	}

	public bool IsEqualTo(ScaledCoordinate other)
	{
		if (other is null)
			return false;

		if (ReferenceEquals(this, other))
			return true;
		// Equality is an exact comparison of the stored doubles, with no tolerance.
		return other._value.Equals(_value);
	}

	public override bool Equals(object other)
	{
		if (other is null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		// Only the exact type is accepted, not derived or other types.
		if (other.GetType() != typeof(ScaledCoordinate))
			return false;
		return IsEqualTo((ScaledCoordinate)other);
	}

	public override int GetHashCode()
	{
		var eValueHash = _value.GetHashCode();
		return eValueHash;
	}

	public double GetRawValue()
	{
		var value = _value;
		return value;
	}

	public double GetValue()
	{
		// This reverses the scaling, so a raw 150000 gives 1.5.
		var pointValue = _value / 100000;
		return pointValue;
	}
}
