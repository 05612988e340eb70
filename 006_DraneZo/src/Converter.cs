/// <summary>
/// Delegate mapping a T to a T1, where T1 must be T itself or derive from it.
/// </summary>
internal delegate T1 Converter<T, T1>(T p0) where T1 : T;
