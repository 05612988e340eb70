/// <summary>
/// Stores the integer given at construction and returns it unchanged from GetLevel.
/// </summary>
internal sealed class LevelHolder : AlignmentBase
{
    private int level;

    internal LevelHolder(int i)
    {
        level = i;
    }

    public int GetLevel()
    {
        return level;
    }
}
