/// <summary>
/// Merges two NodeFlagSource rules into one. Combine returns the non-null argument when either one
/// is null, which is null if both are, and otherwise wraps the pair. ResolveKind evaluates both
/// rules, first then second. A result of 2 from either rule wins over 3, and anything else gives 1:
/// (3,2) gives 2, (3,0) gives 3, and (0,1) gives 1.
/// </summary>
internal sealed class CompositeRule : NodeFlagSource
{
    private NodeFlagSource pgsFormula1;
    private NodeFlagSource pgsFormula2;

    public CompositeRule(NodeFlagSource formula1, NodeFlagSource formula2)
    {
        pgsFormula1 = formula1;
        pgsFormula2 = formula2;
    }

    public static NodeFlagSource Combine(NodeFlagSource xcFormula, NodeFlagSource xcEmptyFormula)
    {
        if (xcFormula == null || xcEmptyFormula == null)
        {
            if (xcFormula != null)
            {
                return xcFormula;
            }
            return xcEmptyFormula;
        }
        NodeFlagSource formula1 = xcFormula;
        NodeFlagSource formula2 = xcEmptyFormula;
        CompositeRule merged = new CompositeRule(formula1, formula2);
        return merged;
    }

    public override short ResolveKind(Node4 pgsNode)
    {
        short formula1Result = pgsFormula1.ResolveKind(pgsNode);
        short formula2Result = pgsFormula2.ResolveKind(pgsNode);
        if (formula1Result == 2 || formula2Result == 2)
        {
            return 2;
        }
        if (formula1Result == 3 || formula2Result == 3)
        {
            return 3;
        }
        return 1;
    }
}
