/// <summary>
/// Generic callback that takes one argument of type T and returns nothing.
/// </summary>
internal delegate void ActionHandler<T>(T arg);
