/*
 * Wraps a single ZesInner, registers it through bdaf in the constructor, and forwards Visit and
 * VisitNode calls to it. Its override of the operator hook never passes an operator on. Instead it
 * throws the exception from elk.bgti when bdac already holds entries.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Complex operator which may contain sub-operators inside.
/// </summary>
[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Simple)]
internal sealed class ZesAdapter : NodeVisitor2
{
    /// <summary>
    /// Set once in the constructor and exposed through GetInner.
    /// </summary>
    private readonly ZesInner subOperator;
    private ZesAdapter(ZesContext astack, ZesInner subOperator) : base(astack)
    {
        bdaf(subOperator);
        this.subOperator = subOperator;
    }

    [SpecialName]
    internal override string __n3d15a1e3adff59dc358b9525()
    {
        return ResourceStrings.gjzz(1336468806);
    }

    internal static ZesAdapter Create(ZesContext astack, ZesInner subOperator)
    {
        return new ZesAdapter(astack, subOperator);
    }

    protected override void __ncbbace9b6c6fbaaf830a4ac4(ZesInner op)
    {
        //Suppress next operators. Sub-operator is main operator for this case.
        if (bdac().Count != 0)
        {
            throw elk.bgti();
        }
    }

    public ZesInner GetInner()
    {
        return subOperator;
    }

    public override void Visit(eem value)
    {
        subOperator.Visit(value);
    }

    public override void VisitNode(wwq value)
    {
        subOperator.VisitNode(value);
    }
}
