/// <summary>
/// Visitor over CSS rules and xfc nodes that exposes the root, owner, context and parent rule.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Internal)]
internal interface IDomVisitor
{
    dfg GetRoot();

    xxs GetOwner();

    cdt GetContext();

    aba GetParentRule();

    void Visit(AbstractCssRule rule);

    void Visit(xfc node);
}
