/// <summary>
/// Binder for assignment operators.
/// </summary>
internal enum AssignmentOperator : int
{
    /// <summary>
    /// =
    /// </summary>
    Assign = 0,

    /// <summary>
    /// +=
    /// </summary>
    PlusAssign = 1,

    /// <summary>
    /// -=
    /// </summary>
    MinusAssign = 2,

    /// <summary>
    /// *=
    /// </summary>
    TimesAssign = 3,

    /// <summary>
    /// /=
    /// </summary>
    DivideAssign = 4,

    /// <summary>
    /// %=
    /// </summary>
    ModuloAssign = 5,

    /// <summary>
    /// &amp;=
    /// </summary>
    BitwiseAndAssign = 6,

    /// <summary>
    /// |=
    /// </summary>
    BitwiseOrAssign = 7,

    /// <summary>
    /// ^=
    /// </summary>
    BitwiseXorAssign = 8,

    /// <summary>
    /// &lt;&lt;=
    /// </summary>
    LeftShiftAssign = 9,

    /// <summary>
    /// >>=
    /// </summary>
    RightShiftAssign = 10,

    /// <summary>
    /// >>>=
    /// </summary>
    UnsignedRightShiftAssign = 11,

    /// <summary>
    /// **=
    /// </summary>
    ExponentiationAssign = 12,

    /// <summary>
    /// ??=
    /// </summary>
    NullishAssign = 13,

    /// <summary>
    /// &amp;&amp;=
    /// </summary>
    AndAssign = 14,

    /// <summary>
    /// ||=
    /// </summary>
    OrAssign = 15,
}
