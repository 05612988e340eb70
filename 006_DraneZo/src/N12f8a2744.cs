/// <summary>
/// Delegate that combines a T1 and a T2 into a TResult2.
/// </summary>
internal delegate TResult2 Combiner<T1, T2, TResult2>(T1 value1, T2 value2);
