/// <summary>
/// Enumerates JSX syntax node kinds, with Attribute as zero, so a default value reads as Attribute.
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
