/// <summary>
/// Generic callback that takes one value of each of two types and returns a single result.
/// </summary>
delegate TResult Combiner<TFirst, TSecond, TResult>(TFirst first, TSecond second);
