/// <summary>
/// Generic two-argument function delegate that returns a T2 from a T0 and a T1.
/// </summary>
internal delegate T2 TransformFunc<T0, T1, T2>(T0 first, T1 second);
