/// <summary>
/// Sixteen assignment operator kinds with implicit int values zero through fifteen in declaration
/// order; Assign is zero, so default(AssignmentOperator) equals Assign.
/// </summary>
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
