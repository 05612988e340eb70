/// <summary>
/// Void delegate with no parameters, used for callbacks that carry no data.
/// </summary>
internal delegate void Callback();
