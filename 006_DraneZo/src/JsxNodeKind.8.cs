/// <summary>
/// JSX syntax node kinds, from attributes and elements to fragments, expressions and text, valued 0
/// to 12.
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

	Text
}
