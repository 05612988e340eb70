/// <summary>
/// Stores the given name and action in inherited fields; ProcessContext and Finish do nothing.
/// </summary>
internal sealed class SessionHandler : ResourceBase
{
    public SessionHandler(string name, ActionBase3 action)
    {
        ancq = name;
        anco = action;
    }

    public override void ProcessContext(ActionBase3 context)
    { }

    public override void Finish()
    { }
}
