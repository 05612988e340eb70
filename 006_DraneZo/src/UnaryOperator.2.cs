/// <summary>
/// Unary operators numbered 0 to 8; Plus is zero and the default.
/// </summary>
internal enum UnaryOperator {
	Plus = 0,
	Minus = 1,
	BitwiseNot = 2,
	LogicalNot = 3,
	Delete = 4,
	Void = 5,
	TypeOf = 6,
	Increment = 7,
	Decrement = 8
}
