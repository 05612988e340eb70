/*
 * Holds a list of request log entries. The second constructor keeps the caller's list itself, so
 * later changes to that list show through.
 */
using System.Collections.Generic;

internal sealed class UsageHolder
{
    private IList<RequestLogEntry> _usages;
    public UsageHolder()
    {
        Usages = new List<RequestLogEntry>();
    }

    public UsageHolder(List<RequestLogEntry> usages)
    {
        Usages = usages;
    }

    public IList<RequestLogEntry> Usages
    {
        get { return _usages; }
        set { _usages = value; }
    }
}
