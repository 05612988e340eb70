/// <summary>
/// Holds an EcPointBase2 array that stays null until SetEntries; GetEntries returns the stored
/// array, not a copy.
/// </summary>
internal sealed class EntryArrayHolder : StateBase
{
    protected EcPointBase2[] entries;

    public EntryArrayHolder()
    {
    }

    public EcPointBase2[] GetEntries()
    {
        return entries;
    }

    public void SetEntries(EcPointBase2[] value)
    {
        entries = value;
    }
}
