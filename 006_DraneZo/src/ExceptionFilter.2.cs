/// <summary>
/// Predicate shape that receives an Exception and returns a bool.
/// </summary>
internal delegate bool ExceptionFilter(System.Exception p0);
