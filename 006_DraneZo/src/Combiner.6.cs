/// <summary>
/// Delegate for any function that combines two inputs of possibly different types into one result.
/// </summary>
internal delegate TResult Combiner<TFirst, TSecond, TResult>(TFirst first, TSecond second);
