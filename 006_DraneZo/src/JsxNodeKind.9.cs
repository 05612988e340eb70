/// <summary>
/// Thirteen JSX node kinds numbered from zero in alphabetical order, from Attribute 0 to Text 12.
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
