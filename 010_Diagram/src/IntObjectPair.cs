/// <summary>
/// Mutable pair of an int and an object; the constructor sets both through the setters, and either
/// can be replaced later.
/// </summary>
internal sealed class IntObjectPair
{
	private int number;

	private object value;

	public IntObjectPair(int index, object entity)
	{
		SetNumber(index);
		SetValue(entity);
	}

	public int Number()
	{
		return number;
	}

	public void SetNumber(int value)
	{
		number = value;
	}

	public object Value()
	{
		return value;
	}

	public void SetValue(object value)
	{
		this.value = value;
	}
}
