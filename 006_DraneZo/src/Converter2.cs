/// <summary>
/// Delegate that maps one T1 value to a T0 result; the result type is listed first.
/// </summary>
internal delegate T0 Converter2<T0, T1>(T1 value);
