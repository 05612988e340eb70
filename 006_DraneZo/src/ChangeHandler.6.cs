/// <summary>
/// Event callback that takes the sender object and a ChangeEventArgs payload.
/// </summary>
internal delegate void ChangeHandler(object sender, ChangeEventArgs e);
