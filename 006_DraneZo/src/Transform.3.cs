/// <summary>
/// Generic delegate mapping a TIn to a TOut, where TOut must be TIn itself or derive from it.
/// </summary>
internal delegate TOut Transform<TIn, TOut>(TIn input) where TOut : TIn;
