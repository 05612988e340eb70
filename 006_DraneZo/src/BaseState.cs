internal abstract class BaseState : StateBase
{
    /// <summary>
    /// Public fields, so subclasses and callers set owner and context directly.
    /// </summary>
    public StateOwner owner;
    public StateContext context;
}
