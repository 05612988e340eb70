/// <summary>
/// Yields one fixed value once: MoveNext succeeds only on its first call after construction or
/// Reset, and the indexer ignores its index.
/// </summary>
internal sealed class SingleItemSource : Enumerable
{
	private readonly int value;

	private bool consumed;

	internal SingleItemSource(int value)
	{
		this.value = value;
	}

	public override int Count()
	{
		return 1;
	}

	public override int this[int index] => value;

	public override bool MoveNext()
	{
		if (consumed)
		{
			return false;
		}
		consumed = true;
		return true;
	}

	public override void Reset()
	{
		consumed = false;
	}

	public override int Current()
	{
		return value;
	}
}
