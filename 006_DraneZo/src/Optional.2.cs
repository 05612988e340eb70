/// <summary>
/// A mutable holder for a value type, with a flag set only by SetValue or the value constructor.
/// GetValue, ToString and the implicit conversion to T never check the flag, so an empty holder
/// yields default(T).
/// </summary>
internal sealed class Optional<T> where T : struct
{
	private T value;

	private bool hasValue;

	public Optional()
	{
		hasValue = false;
	}

	public Optional(T value)
	{
		SetValue(value);
	}

	public T GetValue()
	{
		return value;
	}

	public void SetValue(T value)
	{
		this.value = value;
		hasValue = true;
	}

	public bool HasValue()
	{
		return hasValue;
	}

	public static implicit operator T(Optional<T> optional)
	{
		return optional.GetValue();
	}

	public static implicit operator Optional<T>(T value)
	{
		return new Optional<T>(value);
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
