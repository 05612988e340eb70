/// <summary>
/// Generic delegate that takes two arguments, possibly of different types, and returns a value of a
/// third type.
/// </summary>
internal delegate TResult CombineHandler<T1, T2, TResult>(T1 first, T2 second);
