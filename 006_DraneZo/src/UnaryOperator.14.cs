/// <summary>
/// Nine operators numbered implicitly, from Plus as 0 through Decrement as 8.
/// </summary>
internal enum UnaryOperator
{
	Plus,
	Minus,
	BitwiseNot,
	LogicalNot,
	Delete,
	Void,
	TypeOf,
	Increment,
	Decrement,
}
