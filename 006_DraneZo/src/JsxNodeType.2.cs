/// <summary>
/// Lists the kinds of JSX syntax node, from attributes and elements to text.
/// </summary>
internal enum JsxNodeType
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
