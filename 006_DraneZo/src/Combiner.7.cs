/// <summary>
/// Delegate combining a T0 and a T1, in that argument order, into a T2.
/// </summary>
internal delegate T2 Combiner<T0, T1, T2>(T0 first, T1 second);
