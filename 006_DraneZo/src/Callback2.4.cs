/// <summary>
/// Takes no arguments and returns nothing; any needed state must be captured.
/// </summary>
internal delegate void Callback2();
