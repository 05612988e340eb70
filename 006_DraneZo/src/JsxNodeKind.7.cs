/// <summary>
/// JSX syntax node kinds with fixed values, from Attribute at 0 to Text at 12.
/// </summary>
internal enum JsxNodeKind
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
    Text = 12
}
