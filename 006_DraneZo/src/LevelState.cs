/// <summary>
/// Holds a mutable level, starting at 1, and an owner reference; the setters accept any value
/// without checks.
/// </summary>
internal sealed class LevelState
{
	private LevelOwner owner;

	private int level = 1;

	public int GetLevel()
	{
		return level;
	}

	public void SetLevel(int value)
	{
		level = value;
	}

	public LevelOwner GetOwner()
	{
		return owner;
	}

	public void SetOwner(LevelOwner value)
	{
		owner = value;
	}
}
