/// <summary>
/// Debug logging contract. It provides a timestamp and a context object, nesting through Enter,
/// EnterLevel and Exit, and Clear. Plain or detailed log and warning calls each take a source
/// object and a message.
/// </summary>
internal interface IDebugContext
{
    long GetTimestamp();
    object GetContext();
    void Enter();
    void EnterLevel(int level);
    void Exit();
    void Clear();
    void Log(object source, string message);
    void LogDetailed(object source, string message, string details);
    void Warn(object source, string message);
    void WarnDetailed(object source, string message, string details);
}

/// <summary>
/// Binary operator kinds of a script expression: arithmetic, comparison, strict equality, bitwise
/// and shift, instanceof and in, logical, exponentiation and nullish coalescing.
/// </summary>
internal enum BinaryOperator3 { Plus, Minus, Times, Divide, Modulo, Equal, NotEqual, Greater, GreaterOrEqual, Less, LessOrEqual, StrictlyEqual, StrictlyNotEqual, BitwiseAnd, BitwiseOr, BitwiseXor, LeftShift, RightShift, UnsignedRightShift, InstanceOf, In, LogicalAnd, LogicalOr, Exponentiation, NullishCoalescing }
