using System.Collections.Generic;

internal sealed class UsageCollection
{
    public UsageCollection()
    {
        Usages = new List<RequestLogEntry>();
    }

    /// <summary>
    /// Stores the caller's list itself, so later changes to that list show up in Usages.
    /// </summary>
    public UsageCollection(List<RequestLogEntry> usages)
    {
        Usages = usages;
    }

    public IList<RequestLogEntry> Usages { get; set; }
}
