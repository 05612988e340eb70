using DraneZo;
/// <summary>
/// Delegate for item change events, carrying a sender object and ItemChangedEventArgs.
/// </summary>
internal delegate void ItemChangedHandler(object p0, ItemChangedEventArgs p1);
