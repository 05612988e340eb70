/*
 * Thirteen JSX syntax node kinds, numbered 0 to 12 in declaration order.
 */
using DraneZo;
using System;


#pragma warning disable CS1591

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

#pragma warning restore CS1591
