/// <summary>
/// Parameterless delegate that returns nothing; any void method with no arguments matches it.
/// </summary>
internal delegate void WorkItem();
