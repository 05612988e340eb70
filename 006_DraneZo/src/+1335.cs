/// <summary>
/// Delegate type for a function that takes one T1 argument and returns a T0, so the result type is
/// listed first among the type arguments.
/// </summary>
internal delegate T0 ValueConverter<T0, T1>(T1 p0);
