/// <summary>
/// Delegate type for handlers that take an object sender and an avp argument.
/// </summary>
internal delegate void ElementEventHandler2(object sender, avp e);
