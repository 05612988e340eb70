/// <summary>
/// Callback that returns a ColorRef for an x, y point, given an argument array and caller state.
/// </summary>
internal delegate ColorRef DrawCallback(double x, double y, object[] args, object state);
