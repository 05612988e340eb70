/// <summary>
/// Holds one CommandData, exposed read-only, and passes 3 and 6 to NameBase3.
/// </summary>
internal sealed class DataCommand : NameBase3
{
	private CommandData data;

	public DataCommand(CommandData data) : base(3, 6)
	{
		this.data = data;
	}

	public CommandData GetData()
	{
		return data;
	}
}
