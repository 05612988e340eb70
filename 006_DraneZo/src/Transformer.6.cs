/// <summary>
/// Generic delegate that turns one TInput into a TOutput.
/// </summary>
internal delegate TOutput Transformer<TInput, TOutput>(TInput input);
