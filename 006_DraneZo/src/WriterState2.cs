/// <summary>
/// Holds a stream position and a target resource entry, with plain getters and setters, no checks,
/// and default values until set.
/// </summary>
internal sealed class WriterState2
{
    private long _position;
    private ResourceEntry2 _target;

    public long GetPosition()
    {
        return _position;
    }

    public void SetPosition(long value)
    {
        _position = value;
    }

    public ResourceEntry2 GetTarget()
    {
        return _target;
    }

    public void SetTarget(ResourceEntry2 value)
    {
        _target = value;
    }
}
