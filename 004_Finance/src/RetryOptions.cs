/// <summary>
/// A plain holder for a retry count and an enabled flag, which default to 0 and false; the setters
/// accept any value.
/// </summary>
internal class RetryOptions
{
    private int retryCount;
    private bool enabled;

    public RetryOptions()
    {
    }

    public int GetRetryCount()
    {
        return this.retryCount;
    }

    public void SetRetryCount(int value)
    {
        this.retryCount = value;
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }
}
