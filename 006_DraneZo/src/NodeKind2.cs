/// <summary>
/// Syntax node kinds for elements, fragments, attributes, expressions and text, numbered 0 through
/// 12 in alphabetical order of their names.
/// </summary>
internal enum NodeKind2 : int
{
    Attribute = 0,
    ClosingElement = 1,
    ClosingFragment = 2,
    Element = 3,
    EmptyExpression = 4,
    ExpressionContainer = 5,
    Identifier = 6,
    MemberExpression = 7,
    NamespacedName = 8,
    OpeningElement = 9,
    OpeningFragment = 10,
    SpreadAttribute = 11,
    Text = 12,
}
