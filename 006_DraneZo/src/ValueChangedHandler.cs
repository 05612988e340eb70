#pragma warning disable 1591
/// <summary>
/// Event delegate receiving a sender and value-changed arguments, returning nothing.
/// </summary>
internal delegate void ValueChangedHandler(object sender, ValueChangedEventArgs args);
