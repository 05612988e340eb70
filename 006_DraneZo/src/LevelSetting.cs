/// <summary>
/// Passes the fixed arguments 5 and 26 to its base and returns the given level from GetLevel.
/// </summary>
internal sealed class LevelSetting : NameBase3
{
	public LevelSetting(int level) : base(5, 26)
	{
		this.level = level;
	}

	public int GetLevel()
	{
		return this.level;
	}

	private int level;
}
