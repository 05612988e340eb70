/// <summary>
/// Generic predicate that returns true or false for a single T0 argument.
/// </summary>
delegate bool Matcher<T0>(T0 p0);
