/// <summary>
/// Callback signature for an action that takes no arguments and returns nothing.
/// </summary>
internal delegate void ActionHandler();
