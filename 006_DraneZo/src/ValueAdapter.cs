/// <summary>
/// Abstract wrapper over a SourceNode. Wrap rejects null through ErrorHelper, then returns hjt when
/// exqx() is null and eke otherwise.
/// </summary>
internal abstract class ValueAdapter
{
    internal static ValueAdapter Wrap(SourceNode node)
    {
        if (node == null)
            ErrorHelper.ThrowErrorCode12();
        if (node.exqx() == null)
            return new hjt(node);
        return new eke(node);
    }

    internal abstract INode GetTarget();

    internal abstract bool IsResolved();

    internal abstract void Resolve();
}
