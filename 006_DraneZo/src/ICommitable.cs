/// <summary>
/// Single Commit method that takes no arguments and returns nothing.
/// </summary>
internal interface ICommitable { void Commit(); }
