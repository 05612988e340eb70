/// <summary>
/// Callback that takes no arguments and returns nothing, so it is run only for its side effects.
/// </summary>
internal delegate void ActionHandler();
