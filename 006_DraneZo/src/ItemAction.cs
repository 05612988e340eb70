/// <summary>
/// Generic delegate taking one T0 argument and returning nothing.
/// </summary>
internal delegate void ItemAction<T0>(T0 p0);
