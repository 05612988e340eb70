/// <summary>
/// Delegate that maps a kae value to an object result.
/// </summary>
delegate object ValueMapper(kae value);
