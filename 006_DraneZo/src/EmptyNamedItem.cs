/// <summary>
/// Resource that stores its name and action in ancq and anco; Attach and ResolveName do nothing.
/// </summary>
internal sealed class EmptyNamedItem : ResourceBase
{
    public EmptyNamedItem(string name, ActionBase3 action)
    {
        ancq = name;
        anco = action;
    }

    public override void Attach(ActionBase3 action)
    {
    }

    public override void ResolveName()
    {
    }
}
