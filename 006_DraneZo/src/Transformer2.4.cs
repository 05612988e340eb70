/// <summary>
/// Maps an input to a result whose type is the input type or one derived from it.
/// </summary>
internal delegate TResult Transformer2<TInput, TResult>(TInput input) where TResult : TInput;
