/// <summary>
/// Event handler delegate taking a sender and a cwm argument.
/// </summary>
internal delegate void ObjectEventHandler(object sender, cwm e);
