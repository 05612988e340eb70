/// <summary>
/// Event-style delegate with an object sender and an nkc argument.
/// </summary>
internal delegate void ResultEventHandler(object arg0, nkc arg1);
