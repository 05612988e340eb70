/// <summary>
/// Lists the binary operators an expression can use: logical, comparison, arithmetic, bitwise,
/// shift, identity and membership operators, with Unknown as the last member.
/// </summary>
internal enum BinaryOperator2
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
  Unknown,
}
