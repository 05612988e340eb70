/// <summary>
/// Delegate that takes no arguments and returns nothing.
/// </summary>
delegate void VoidCallback();
