/// <summary>
/// Base for a scope that is entered with Enter and left with Leave.
/// </summary>
internal abstract class ScopeBase
{
    public abstract void Enter();
    public abstract void Leave();
}
