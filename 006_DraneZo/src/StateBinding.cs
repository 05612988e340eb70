/// <summary>
/// Stores a path and action; Refresh copies the stored path into ancr.
/// </summary>
internal sealed class StateBinding : ResourceBase
{
    public StateBinding(string filePath, ActionBase3 action)
    {
        ancq = filePath;
        anco = action;
    }


    public override void Attach(ActionBase3 action)
    {
    }

    public override void Refresh()
    {
        ancr = ancq;
    }
}
