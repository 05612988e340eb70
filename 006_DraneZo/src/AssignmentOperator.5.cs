/// <summary>
/// Plain assignment, compound arithmetic, bitwise and shift forms, then exponentiation, nullish and
/// logical assignment; Assign is 0.
/// </summary>
enum AssignmentOperator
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
