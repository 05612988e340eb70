/// <summary>
/// Immutable holder for one int, set at construction and read back.
/// </summary>
internal sealed class IntValueBox
{
	private int value;

	public IntValueBox(int value)
	{
		this.value = value;
	}

	public int GetValue()
	{
		return value;
	}
}
