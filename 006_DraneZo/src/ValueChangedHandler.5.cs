/// <summary>
/// Delegate for value change events, carrying sender and ValueChangedEventArgs.
/// </summary>
internal delegate void ValueChangedHandler(object m, ValueChangedEventArgs e);
