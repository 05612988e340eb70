/// <summary>
/// Delegate for handlers that receive a sender and DataEventArgs on change.
/// </summary>
internal delegate void ChangeHandler(object sender, DataEventArgs e);
