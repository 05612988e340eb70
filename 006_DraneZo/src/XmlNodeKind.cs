/// <summary>
/// Thirteen node kinds, from Attribute at 0 through Text at 12.
/// </summary>
internal enum XmlNodeKind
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
