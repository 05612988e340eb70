/// <summary>
/// Delegate that maps a T0 to a T1, where T1 must derive from T0.
/// </summary>
internal delegate T1 Transformer2<T0, T1>(T0 p0) where T1 : T0;
