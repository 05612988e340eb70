/// <summary>
/// Delegate for callbacks that receive a sender object and an ActionEventArgs and return nothing.
/// </summary>
internal delegate void ActionHandler(object sender, ActionEventArgs args);
