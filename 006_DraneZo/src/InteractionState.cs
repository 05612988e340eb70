/// <summary>
/// A plain mutable holder for an enabled flag, a vhg target and a prinolor context. The flag starts
/// false, and nothing here links or checks the three values.
/// </summary>
internal sealed class InteractionState
{
    private bool enabled;
    private vhg target;
    private prinolor context;

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool a)
    {
        enabled = a;
    }

    public vhg GetTarget()
    {
        return this.target;
    }

    public void SetTarget(vhg a)
    {
        target = a;
    }

    public prinolor GetContext()
    {
        return this.context;
    }

    public void SetContext(prinolor a)
    {
        context = a;
    }
}
