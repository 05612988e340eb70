/*
 * JSX syntax node kinds, listed alphabetically; Attribute is zero, so it is the default.
 */
#nullable disable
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
  Text,
}
