/// <summary>
/// A mutable holder for a LevelState, an IPathSegments and an enabled flag. The setters store
/// values as given, nulls included, and the flag starts out false.
/// </summary>
class ValueHolder27
{
    private LevelState primarySlot;
    private IPathSegments secondarySlot;
    private bool isEnabled;
    public LevelState GetPrimarySlot()
    {
        return primarySlot;
    }

    public void SetPrimarySlot(LevelState primarySlot)
    {
        this.primarySlot = primarySlot;
    }

    public IPathSegments GetSecondarySlot()
    {
        return secondarySlot;
    }

    public void SetSecondarySlot(IPathSegments secondarySlot)
    {
        this.secondarySlot = secondarySlot;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool isEnabled)
    {
        this.isEnabled = isEnabled;
    }
}
