/// <summary>
/// Predicate that receives an exception and returns a bool decision about it.
/// </summary>
internal delegate bool ExceptionFilter(System.Exception exception);
