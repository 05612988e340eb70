/// <summary>
/// Delegate that maps an ISize to an arbitrary object.
/// </summary>
internal delegate object ItemConverter(ISize size);
