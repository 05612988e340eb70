/// <summary>
/// A mutable holder that pairs a label and a description with an integer priority and an owning
/// Account. The constructor stores name, value, type and vc into these fields. Each field has a
/// plain getter and setter that perform no checks.
/// </summary>
internal sealed class ListEntry
{
    private Account owner;

    private int priority;

    private string label;

    private string description;

    public ListEntry(string name, string value, int type, Account vc)
    {
        label = name;
        description = value;
        priority = type;
        owner = vc;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public int GetPriority()
    {
        return priority;
    }

    public void SetPriority(int value)
    {
        priority = value;
    }

    public Account GetOwner()
    {
        return owner;
    }

    public void SetOwner(Account value)
    {
        owner = value;
    }
}
