/// <summary>
/// Delegate invoked with an IStyleMap and an integer index that returns nothing.
/// </summary>
internal delegate void IndexedHandler(IStyleMap map, int index);
