/// <summary>
/// Takes x and y doubles, an argument array and a state object, and returns tuh.
/// </summary>
internal delegate tuh ScriptCallback(double x, double y, object[] args, object state);
