/// <summary>
/// Generic function that combines two inputs of any types into one result.
/// </summary>
internal delegate TResult ValueCombiner<TFirst, TSecond, TResult>(TFirst first, TSecond second);
