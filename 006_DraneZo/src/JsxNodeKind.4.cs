/// <summary>
/// Thirteen JSX syntax node kinds with implicit values from Attribute at 0 to Text at 12, so
/// inserting a member shifts every later value.
/// </summary>
internal enum JsxNodeKind
{
    Attribute,
    ClosingElement,
    ClosingFragment,
    Element,
    EmptyExpression,
    ExpressionContainer,
    Identifier,
    MemberExpression,
    NamespacedName,
    OpeningElement,
    OpeningFragment,
    SpreadAttribute,
    Text,
}
