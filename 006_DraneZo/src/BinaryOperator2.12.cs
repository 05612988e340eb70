/// <summary>
/// Binary operators valued 0 to 24 in declared order, so Plus is the default value 0.
/// </summary>
internal enum BinaryOperator2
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
