using System.Collections.Generic;

/// <summary>
/// Holds bound items plus a SignalBank and a RunContext, each created on first request so no getter
/// returns null. AddItem binds an item to this holder before appending it, and it does not check
/// for duplicates.
/// </summary>
internal sealed class ContextHolder14
{
    private List<ComponentHost3> items;
    private RunContext lookupService;
    private SignalBank configCache;

    public void AddItem(ComponentHost3 item)
    {
        item.Bind(this);
        GetItems().Add(item);
    }

    public SignalBank GetConfigCache()
    {
        if (configCache == null)
        {
            configCache = new SignalBank();
        }

        return configCache;
    }

    public RunContext GetLookupService()
    {
        if (lookupService == null)
        {
            lookupService = new RunContext();
        }

        return lookupService;
    }

    public List<ComponentHost3> GetItems()
    {
        if (items == null)
        {
            items = new List<ComponentHost3>();
        }

        return items;
    }
}
