/// <summary>
/// Holds a numeric timestamp and a string identifier together, each read and written through a
/// plain get and set method pair with no checks or defaults.
/// </summary>
internal sealed class CacheStamp {
    private long timestamp;
    private string identifier;

    public long GetTimestamp()
    {
        {
            return timestamp;
        }
    }

    public void SetTimestamp(long value)
    {
        timestamp = value;
    }

    public string GetIdentifier()
    {
        {
            return identifier;
        }
    }

    public void SetIdentifier(string value)
    {
        identifier = value;
    }
}
