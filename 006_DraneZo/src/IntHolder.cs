/// <summary>
/// Holds one fixed integer and passes 1 and 9 to its base.
/// </summary>
internal sealed class IntHolder : NameBase3
{
	private int value;

	public IntHolder(int a) : base(1, 9)
	{
		this.value = a;
	}

	public int Value()
	{
		return this.value;
	}
}
