/// <summary>
/// Delegate that takes one argument of type T0 and returns nothing.
/// </summary>
internal delegate void ActionHandler2<T0>(T0 p0);
