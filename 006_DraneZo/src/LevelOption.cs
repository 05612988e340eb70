/// <summary>
/// Wraps an integer level, with shared instances for levels 1, 2 and 3; other levels can be built
/// through the public constructor.
/// </summary>
internal sealed class LevelOption
{
    public static readonly LevelOption First = new LevelOption(1);

    public static readonly LevelOption Second = new LevelOption(2);

    public static readonly LevelOption Third = new LevelOption(3);

    private int level;

    public LevelOption(int level)
    {
        this.level = level;
    }

    public int GetLevel()
    {
        return level;
    }
}
