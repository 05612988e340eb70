/// <summary>
/// Maps a value equal to the stored reference to 0, a smaller one to 1 and a larger one to -1.
/// </summary>
internal sealed class ResourceId : IndexMapper
{
	private readonly int reference;

	public ResourceId(int value)
	{
		reference = value;
	}

	public override int Map(int value)
	{
		if (value == reference)
		{
			return 0;
		}
		if (value < reference)
		{
			return 1;
		}
		return -1;
	}
}
