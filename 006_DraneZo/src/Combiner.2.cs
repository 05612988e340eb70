/// <summary>
/// It has the same shape as Func&lt;TFirst, TSecond, TResult&gt; but is a distinct type that does
/// not convert to it.
/// </summary>
internal delegate TResult Combiner<TFirst, TSecond, TResult>(TFirst first, TSecond second);
