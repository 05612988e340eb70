/// <summary>
/// Generic delegate that maps a left and a right operand, of independent types, to one result.
/// </summary>
internal delegate TResult BinaryOperation3<TLeft, TRight, TResult>(TLeft left, TRight right);
