/// <summary>
/// Returns 1 for the first count Select calls, then 2; node is unused.
/// </summary>
internal sealed class CountdownSelector : Codec2
{
	private int remaining;

	public CountdownSelector(int count)
	{
		this.remaining = count;
	}

	public override short Select(TreeNode node)
	{
		if (remaining != 0)
		{
			remaining--;
			return 1;
		}
		return 2;
	}
}
