/// <summary>
/// Sixteen assignment operator kinds stored as int, numbered 0 to 15 in declaration order, so
/// Assign is 0 and is also the default value.
/// </summary>
internal enum AssignmentOperator : int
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
