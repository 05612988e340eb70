/// <summary>
/// Callback shape taking the sender object and an alw argument, returning nothing.
/// </summary>
internal delegate void ChangeHandler(object obj, alw args);
