/// <summary>
/// Event delegate receiving the sender and a wss argument.
/// </summary>
internal delegate void StateChangedHandler(object sender, wss args);
