/// <summary>
/// Single Initialize method that takes no arguments and returns nothing.
/// </summary>
internal interface IInitializable3 { void Initialize(); }
