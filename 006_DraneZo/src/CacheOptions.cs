/// <summary>
/// Holds three settings, a count, an on/off flag and a time span, in private fields that paired
/// getters and setters copy in and out without checks, so zero or negative values are kept as
/// given.
/// </summary>
internal sealed class CacheOptions : Base, ICacheOptions, ITimeSource
{
    private int capacity;

    private bool isEnabled;

    private System.TimeSpan duration;

    public CacheOptions()
    {
        // The defaults are a capacity of 10 and a duration of 60 seconds, and the enabled flag
        // stays false until SetIsEnabled is called.
        SetCapacity(10);
        SetDuration(System.TimeSpan.FromSeconds(60d));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetCapacity()
    {
        return capacity;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetCapacity(int value)
    {
        capacity = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.TimeSpan GetDuration()
    {
        return duration;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetDuration(System.TimeSpan value)
    {
        duration = value;
    }
}
