/*
 * Names binary operators from logical and comparison through arithmetic, bitwise, identity, shift
 * and membership, plus Unknown. Values follow declaration order, so reordering members changes
 * their numbers.
 */
#pragma warning disable
internal enum BinaryOperator2
{
	And,
	Or,
	NotEqual,
	LesserOrEqual,
	GreaterOrEqual,
	Lesser,
	Greater,
	Equal,
	Minus,
	Plus,
	Modulo,
	Div,
	Times,
	Pow,
	BitwiseAnd,
	BitwiseOr,
	BitwiseXOr,
	Same,
	NotSame,
	LeftShift,
	RightShift,
	UnsignedRightShift,
	InstanceOf,
	In,
	Unknown
}
