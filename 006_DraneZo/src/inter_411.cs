/// <summary>
/// A generic predicate that returns true or false for one argument.
/// </summary>
internal delegate bool Condition<T>(T t);
