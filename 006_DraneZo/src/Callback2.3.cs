/// <summary>
/// Callback that takes no arguments and returns nothing, so any result has to travel through
/// captured state.
/// </summary>
internal delegate void Callback2();
