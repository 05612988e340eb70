/// <summary>
/// Delegate that maps one argument of type T0 to a result of type T1.
/// </summary>
internal delegate T1 Converter2<T0, T1>(T0 arg);
