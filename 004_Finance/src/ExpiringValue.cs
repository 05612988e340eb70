/// <summary>
/// Holds an entry together with a tick count for its expiry, through plain getters and setters that
/// check neither value.
/// </summary>
internal sealed class ExpiringValue
{
    private long expiryTicks;
    private EntryInfo2 entry;

    public long GetExpiryTicks()
        {
            return expiryTicks;
        }

    public void SetExpiryTicks(long value)
        {
            expiryTicks = value;
        }

    public EntryInfo2 GetEntry()
        {
            return entry;
        }

    public void SetEntry(EntryInfo2 value)
        {
            entry = value;
        }
}
