internal sealed partial class IncDecNode : UnaryExpression2
{
    /// <summary>
    /// True only for Increment and Decrement; every other operator gives false.
    /// </summary>
    internal static bool IsIncrementOrDecrement(UnaryOperator op)
    {
        return (op == UnaryOperator.Increment) || (op == UnaryOperator.Decrement);
    }

    /// <summary>
    /// Rebuilds the node over the given host, keeping this node's operator and prefix flag.
    /// </summary>
    protected override UnaryExpression2 __n3ed3defbd685fc718b5ce79d(ListBackedPropertyHost host)
    {
        UnaryOperator op = Operator();
        return new IncDecNode(op, host, IsPrefix());
    }
}
