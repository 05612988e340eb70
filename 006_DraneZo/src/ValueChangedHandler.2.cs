/// <summary>
/// Handler signature that receives the sender and an IChangeArgs argument when a value changes.
/// </summary>
internal delegate void ValueChangedHandler(object sender, IChangeArgs e);
