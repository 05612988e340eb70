/// <summary>
/// Delegate mapping a T0 to a T1, where T1 must be T0 or derive from it.
/// </summary>
internal delegate T1 Mapper<T0, T1>(T0 p0) where T1 : T0;
