/// <summary>
/// Tests a single value of type T and returns whether it passes.
/// </summary>
delegate bool Condition<T>(T value);
