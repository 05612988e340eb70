/// <summary>
/// Holds a boolean that is true only when the constructor receives 1.
/// </summary>
internal sealed class FlagState : NameBase3
{
    private bool m_isEnabled;

    public FlagState(int value)
        : base(0, 1)
    {
        m_isEnabled = value == 1;
    }

    public bool IsEnabled()
    {
        return m_isEnabled;
    }
}
