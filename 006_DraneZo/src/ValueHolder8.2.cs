/// <summary>
/// Wraps one IBlock, fixed at construction in a readonly field, and returns it unchanged.
/// </summary>
internal sealed class ValueHolder8 : ServiceBase
{
	public ValueHolder8(IBlock item)
	{
		this.item = item;
	}

	internal IBlock GetItem()
	{
		return this.item;
	}

	private readonly IBlock item;
}
