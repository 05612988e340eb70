/// <summary>
/// Delegate that maps an ItemType to an untyped object result.
/// </summary>
internal delegate object Callback(ItemType item);
