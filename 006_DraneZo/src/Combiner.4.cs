/// <summary>
/// Delegate that combines a T1 and a T0, in that order, into a T2, which must be T1 or derive from
/// it.
/// </summary>
internal delegate T2 Combiner<T0, T1, T2>(T1 p0, T0 p1) where T2 : T1;
