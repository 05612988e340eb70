/// <summary>
/// Callback taking a Canvas, untyped state and a name, and returning a ProcessResult.
/// </summary>
internal delegate ProcessResult ProcessHandler(Canvas canvas, object state, string name);
