/// <summary>
/// Event delegate that receives the sender object and a ChangeEventArgs payload, and returns
/// nothing.
/// </summary>
internal delegate void ChangeHandler(object sender, ChangeEventArgs e);
