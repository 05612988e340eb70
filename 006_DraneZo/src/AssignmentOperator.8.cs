/// <summary>
/// Sixteen assignment operator kinds, numbered implicitly from zero: Assign is 0 and OrAssign is
/// 15, so inserting a member shifts every later value.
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
