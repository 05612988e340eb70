/// <summary>
/// Thirteen node kinds numbered 0 to 12, from Attribute 0 to Text 12.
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
