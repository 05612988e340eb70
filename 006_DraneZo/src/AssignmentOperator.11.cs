/*
 * Lists the assignment forms: plain Assign, then compound arithmetic, bitwise, shift, exponent,
 * nullish and logical forms.
 */
#pragma warning disable CS1591
internal enum AssignmentOperator
{
	Assign,
	PlusAssign,
	MinusAssign,
	TimesAssign,
	DivideAssign,
	ModuloAssign,
	BitwiseAndAssign,
	BitwiseOrAssign,
	BitwiseXorAssign,
	LeftShiftAssign,
	RightShiftAssign,
	UnsignedRightShiftAssign,
	ExponentiationAssign,
	NullishAssign,
	AndAssign,
	OrAssign
}
#pragma warning restore CS1591
