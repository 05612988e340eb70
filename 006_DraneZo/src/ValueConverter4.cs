/// <summary>
/// Converts TIn to TOut, where TOut must be or derive from TIn.
/// </summary>
internal delegate TOut ValueConverter4<TIn, TOut>(TIn value) where TOut : TIn;
