/// <summary>
/// Thirteen syntax node kinds valued 0 to 12, covering elements, fragments, attributes,
/// expressions, names and text.
/// </summary>
internal enum NodeKind : int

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
