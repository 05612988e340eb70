/// <summary>
/// Single Complete method that takes no arguments and returns nothing.
/// </summary>
internal interface ICompletable2 { void Complete(); }
