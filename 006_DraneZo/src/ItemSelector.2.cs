/// <summary>
/// Picks a single value of type T from a Sample of T.
/// </summary>
internal delegate T ItemSelector<T>(Sample<T> sample);
