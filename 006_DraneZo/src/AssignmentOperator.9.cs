/// <summary>
/// Assignment operators, plain and compound, numbered 0 to 15; arithmetic, bitwise, shift,
/// exponent, nullish and logical forms each get one value.
/// </summary>
internal enum AssignmentOperator
{
	Assign = 0,
	PlusAssign = 1,
	MinusAssign = 2,
	TimesAssign = 3,
	DivideAssign = 4,
	ModuloAssign = 5,
	BitwiseAndAssign = 6,
	BitwiseOrAssign = 7,
	BitwiseXorAssign = 8,
	LeftShiftAssign = 9,
	RightShiftAssign = 10,
	UnsignedRightShiftAssign = 11,
	ExponentiationAssign = 12,
	NullishAssign = 13,
	AndAssign = 14,
	OrAssign = 15
}
