/// <summary>
/// Holds a dirty flag and a label with plain getters and setters; until set, the flag is false and
/// the label is null.
/// </summary>
internal sealed class FlagState2
{
    private bool isDirty;

    private string label;

    internal bool IsDirty()
    {
        FlagState2 state = this;
        return state.isDirty;
    }

    internal void SetDirty(bool value)
    {
        isDirty = value;
    }

    internal string GetLabel()
    {
        FlagState2 state = this;
        return state.label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }
}
