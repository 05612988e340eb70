/// <summary>
/// Delegate taking a T1 and then a T0 and returning a T2, where T2 must be T1 or derive from it.
/// </summary>
internal delegate	T2 Converter<T0, T1, T2>(T1 p0, T0 p1) where T2 : T1;
