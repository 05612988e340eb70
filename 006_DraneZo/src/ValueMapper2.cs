/// <summary>
/// Maps an input to an output whose type must be TInput or derive from it.
/// </summary>
internal delegate TOutput ValueMapper2<TInput, TOutput>(TInput input) where TOutput : TInput;
