/// <summary>
/// A predicate that holds only when both of its providers hold, and whose name joins their two
/// names with a decoded separator.
/// </summary>
internal sealed class CombinedMatcher : PredicateNode
{
    private IStringProvider left;
    private IStringProvider right;

    public CombinedMatcher(IStringProvider left, IStringProvider right)
    {
        this.left = left;
        this.right = right;
    }

    public override string Name()
    {
        return left.Name() + StringDecoder2.GetString(1580377327) + right.Name();
    }

    public override bool Evaluate(ValueContext context)
    {
        // Short-circuits: when left is false, right is never evaluated.
        if (left.Evaluate(context))
        {
            return right.Evaluate(context);
        }

        return false;
    }
}
