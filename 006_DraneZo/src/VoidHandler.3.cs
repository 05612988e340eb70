/// <summary>
/// Delegate for a callback that takes no arguments and returns nothing.
/// </summary>
internal delegate void VoidHandler();
