/// <summary>
/// Exposes a node's kind, name, base list, entries, members and expression context.
/// </summary>
internal interface IResourceProvider4 {
    NodeKind5 GetKind();
    IdentifierExpression2 Name();
    ListBackedPropertyHost BaseList();
    EntryList4 Entries();
    ReadOnlyArray<DecoratorNode> Members();
    ExpressionContext Context();
}
