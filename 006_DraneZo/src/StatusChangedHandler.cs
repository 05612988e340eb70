/// <summary>
/// Delegate for handlers taking a sender and an fvp argument.
/// </summary>
internal delegate void StatusChangedHandler(object sender, fvp e);
