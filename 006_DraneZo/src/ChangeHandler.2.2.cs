/// <summary>
/// Callback taking a sender object and an mkh argument and returning nothing.
/// </summary>
internal delegate void ChangeHandler(object sender, mkh args);
