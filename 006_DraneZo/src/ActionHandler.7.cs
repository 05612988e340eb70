/// <summary>
/// Callback that takes no arguments and returns nothing, run only for its side effects.
/// </summary>
internal delegate void ActionHandler();
