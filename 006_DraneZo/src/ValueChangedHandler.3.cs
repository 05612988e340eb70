/// <summary>
/// Event handler signature that takes a sender and ValueChangedEventArgs.
/// </summary>
internal delegate void ValueChangedHandler(object sender, ValueChangedEventArgs e);
