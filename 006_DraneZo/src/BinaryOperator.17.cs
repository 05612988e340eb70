/// <summary>
/// Operator kinds for binary expressions: logical, comparison, arithmetic, bitwise, shift and
/// membership forms, plus an Unknown member.
/// </summary>
internal enum BinaryOperator
{
    And,
    Or,
    NotEqual,
    LesserOrEqual,
    GreaterOrEqual,
    Lesser,
    Greater,
    Equal,
    Minus,
    Plus,
    Modulo,
    Div,
    Times,
    Pow,
    BitwiseAnd,
    BitwiseOr,
    BitwiseXOr,
    Same,
    NotSame,
    LeftShift,
    RightShift,
    UnsignedRightShift,
    InstanceOf,
    In,
    Unknown
}
