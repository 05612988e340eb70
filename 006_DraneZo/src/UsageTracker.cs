/// <summary>
/// Wraps one RequestTraceInfo list; the getter returns the stored reference, so callers share and
/// can modify it.
/// </summary>
internal sealed class UsageTracker
{
    private System.Collections.Generic.List<RequestTraceInfo> usages;

    public System.Collections.Generic.List<RequestTraceInfo> Usages
    {
        get
        {
            UsageTracker tracker = this;
            return tracker.usages;
        }
        set
        {
            usages = value;
        }
    }
}
