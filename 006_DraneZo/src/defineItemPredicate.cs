/// <summary>
/// Tests one item of type T and returns true or false.
/// </summary>
internal delegate bool ItemPredicate<T>(T item);
