/// <summary>
/// Generic delegate that converts one input value into an output value.
/// </summary>
internal delegate TOutput Transformer2<TInput, TOutput>(TInput input);
