/// <summary>
/// Generic delegate that combines two typed arguments into a result.
/// </summary>
internal delegate TResult Transformer2<TFirst, TSecond, TResult>(TFirst first, TSecond second);
