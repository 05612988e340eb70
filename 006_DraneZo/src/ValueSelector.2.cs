/// <summary>
/// Generic delegate mapping one T1 argument to a T0 result; the result type is listed first.
/// </summary>
internal delegate T0 ValueSelector<T0, T1>(T1 p0);
