/// <summary>
/// Lists sixteen assignment operator kinds: plain assignment plus arithmetic, bitwise, shift,
/// exponentiation, nullish and logical compound forms.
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
OrAssign,
}
