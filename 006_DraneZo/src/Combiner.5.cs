/// <summary>
/// Generic delegate that takes two arguments of possibly different types and returns one result of
/// a third type.
/// </summary>
internal delegate TResult Combiner<T1, T2, TResult>(T1 first, T2 second);
