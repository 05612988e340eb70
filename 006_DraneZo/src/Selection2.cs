/// <summary>
/// Holds a Direction2 set once at construction and passes the fixed values 5 and 17 to its base.
/// </summary>
internal sealed class Selection2 : NameBase3
{
	public Selection2(Direction2 direction) : base(5, 17)
	{
		this.direction = direction;
	}

	public Direction2 GetInnerValue()
	{
		return this.direction;
	}

	private Direction2 direction;
}
