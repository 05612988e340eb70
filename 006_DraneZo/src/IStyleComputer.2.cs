/// <summary>
/// Computes style results and layout egv results from the given node options.
/// </summary>
internal interface IStyleComputer
{
    egv ComputeStyle(INodeOptions options);
    egv ComputeLayout(INodeOptions options);
}
