/// <summary>
/// Options holder for a mutable integer limit that starts at 300. SetLimit stores any value without
/// range checks.
/// </summary>
internal sealed class LimitSettings : RenderOptions5, IRtfOptions
{
    private int _limit = 300;

    public LimitSettings()
    {
    }

    public int GetLimit()
    {
        int result = _limit;
        return result;
    }

    public void SetLimit(int value)
    {
        _limit = value;
    }
}
