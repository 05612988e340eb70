/// <summary>
/// Binary operator kinds, numbered from zero in declaration order: Plus is 0, Exponentiation 23 and
/// NullishCoalescing 24. Reordering the members changes these numbers.
/// </summary>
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
