/// <summary>
/// Function that takes one argument and returns it rounded down.
/// </summary>
internal sealed class FloorFunction : FunctionDefinition
{

    public override int ArgumentCount() => 1;

    public override Node Evaluate(Node[] arguments, EvalContext context)
    {
        Node argument = arguments[0];
        // Floors toward negative infinity, so -2.3 gives -3, not -2.
        return NumericNode.fcih(System.Math.Floor((double)argument.__ne1cc7e55f5c48ded4289d24f()));
    }
}
