/*
 * Names 25 binary operators numbered 0 to 24 by position, so reordering members changes their
 * numeric values.
 */
#pragma warning disable CS1591

internal enum BinaryOperator
{
	Plus,
	Minus,
	Times,
	Divide,
	Modulo,
	Equal,
	NotEqual,
	Greater,
	GreaterOrEqual,
	Less,
	LessOrEqual,
	StrictlyEqual,
	StrictlyNotEqual,
	BitwiseAnd,
	BitwiseOr,
	BitwiseXor,
	LeftShift,
	RightShift,
	UnsignedRightShift,
	InstanceOf,
	In,
	LogicalAnd,
	LogicalOr,
	Exponentiation,
	NullishCoalescing
}
#pragma warning restore CS1591
