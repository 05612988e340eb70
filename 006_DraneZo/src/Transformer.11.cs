/// <summary>
/// Generic delegate that turns a TInput into a TOutput.
/// </summary>
internal delegate TOutput Transformer<TInput, TOutput>(TInput input);
