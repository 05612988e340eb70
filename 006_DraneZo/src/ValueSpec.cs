/// <summary>
/// Holds a label, description, enabled flag and priority that are set once by a constructor and
/// exposed only through getters, so an instance does not change after it is created. The
/// three-argument constructor sets priority to 0, and the four-argument one takes it from the
/// caller.
/// </summary>
internal sealed class ValueSpec
{
    private string label;
    private string description;
    private bool enabled;
    private int priority;

    public string GetLabel()
    {
        return this.label;
    }

    public string GetDescription()
    {
        return this.description;
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public int GetPriority()
    {
        return this.priority;
    }

    public ValueSpec(string label, string description, bool enabled)
    {
        // save values;
        this.label = label;
        this.description = description;
        this.enabled = enabled;
        this.priority = 0;
    }

    public ValueSpec(string label, string description, bool enabled, int priority)
    {
        // save values;
        this.label = label;
        this.description = description;
        this.enabled = enabled;
        this.priority = priority;
    }
}
