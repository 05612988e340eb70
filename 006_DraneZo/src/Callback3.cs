/// <summary>
/// Callback taking no arguments and returning nothing, for parameterless notifications.
/// </summary>
internal delegate void Callback3();
