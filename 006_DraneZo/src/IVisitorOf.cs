/// <summary>
/// Visitor with one Visit overload for each of five node kinds; the overload is chosen at compile
/// time from the argument's static type.
/// </summary>
internal interface IVisitorOf {
    void Visit(RuleNode node);
    void Visit(DeclarationNode node);
    void Visit(SelectorNode node);
    void Visit(ValueNode node);
    void Visit(FunctionNode node);
}
