/// <summary>
/// Unary operators numbered from 0 in order: Plus, Minus, BitwiseNot, LogicalNot, Delete, Void,
/// TypeOf, Increment, Decrement.
/// </summary>
internal enum UnaryOperator : int {
Plus,
Minus,
BitwiseNot,
LogicalNot,
Delete,
Void,
TypeOf,
Increment,
Decrement
}
