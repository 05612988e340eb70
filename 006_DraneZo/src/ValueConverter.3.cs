/// <summary>
/// Delegate that converts a Brush2 into an untyped object result.
/// </summary>
internal delegate object ValueConverter(Brush2 brush);
