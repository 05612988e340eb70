/// <summary>
/// Function from T0 to a T1 that must be T0 itself or derive from it.
/// </summary>
internal delegate T1 NarrowingFunc<T0, T1>(T0 arg) where T1 : T0;
