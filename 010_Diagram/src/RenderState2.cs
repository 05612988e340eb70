/// <summary>
/// A mutable holder for a level number and an enabled flag, starting at 0 and false.
/// </summary>
internal sealed class RenderState2
{
    private int level;

    private bool enabled;

    public RenderState2()
    {
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
