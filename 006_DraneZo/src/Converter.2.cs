/// <summary>
/// Generic delegate that turns one TInput value into one TOutput value.
/// </summary>
internal delegate TOutput Converter<TInput, TOutput>(TInput input);
