internal abstract class CloneableNode
{
    public abstract void Apply(kjz context);

    /// <summary>
    /// Clone returns the base type, so callers must cast to get the concrete subclass back.
    /// </summary>
    public abstract CloneableNode Clone();
}
