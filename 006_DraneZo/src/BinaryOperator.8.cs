/// <summary>
/// Binary operators numbered implicitly from 0 (And) to 24 (Unknown), covering comparison,
/// arithmetic, bitwise, shifts, identity and membership.
/// </summary>
enum BinaryOperator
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
