/// <summary>
/// Holds a single integer value
/// </summary>
internal sealed class IntegerBox
{
    /// <summary>
    /// A plain mutable holder with no range checks.
    /// </summary>
    private int _dcpNotes;

    public int GetValue()
    {
        return this._dcpNotes;
    }

    public void SetValue(int state)
    {
        this._dcpNotes = state;
    }
}
