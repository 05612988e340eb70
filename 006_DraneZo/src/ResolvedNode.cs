/// <summary>
/// Abstract CSS element that resolves its operand once, through CssLength2.FromValue, and keeps the
/// resulting PenStyle for subclasses.
/// </summary>
internal abstract class ResolvedNode : CssElementBase

{

    private PenStyle resolver;

    protected ResolvedNode(string name, CssValue3 oper)

        : base(name, oper)

    {

        resolver = CssLength2.FromValue(oper);

    }

    protected PenStyle GetResolver()

    {

        return resolver;

    }

}
