/// <summary>
/// Receives a sender object together with an xgv argument.
/// </summary>
internal delegate void NotificationHandler(object p0, xgv p1);
