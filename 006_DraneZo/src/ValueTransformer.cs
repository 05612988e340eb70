/// <summary>
/// A generic delegate that maps one T0 value to a T1 result.
/// </summary>
internal delegate T1 ValueTransformer<T0, T1>(T0 p0);
